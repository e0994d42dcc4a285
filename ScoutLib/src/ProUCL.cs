/*
 * Removes missing-value markers from data columns before analysis: entries at or above 1e+31 are
 * dropped, and any NaN makes the whole result null. Each output array is sized by
 * PStat.get_No_Observation_Count, so the loops rely on that count matching the entries they skip.
 * Group labels or detects are filtered by the same test applied to the data, keeping them aligned.
 * TitleString builds a title naming one or more variables.
 */
using System;

namespace ScoutLib
{
    public class ProUCL
    {
        /// <summary>
        /// Each element of objDataArray must be a double[], as the cast throws otherwise; a column
        /// that filters to null is stored as null.
        /// </summary>
        public static object[] ScoutFix(object[] objDataArray)
        {
            int col_num = objDataArray.Length;
            object[] temp_col_objArray = new object[col_num];
            double[] temp_col_doubleArray;

            for (int colIDX = 0; colIDX < col_num; colIDX++)
            {
                temp_col_doubleArray = (double[])objDataArray[colIDX];

                temp_col_objArray[colIDX] = ScoutFix(temp_col_doubleArray);
            }
            return temp_col_objArray;
        }

        public static object ScoutFix(object objDataArray)
        {
            double[] doubleArray = (double[])objDataArray;

            object objReturn = ScoutFix(doubleArray);

            return objReturn;
        }

        /// <summary>
        /// Null input, or input with no remaining observations, returns null.
        /// </summary>
        public static double[] ScoutFix(double[] data)
        {
            if (data == null) return null;

            int i, Count1 = 0;
            int n = data.Length;
            int nc = n - PStat.get_No_Observation_Count(n, data);
            if (nc <= 0) return null;
            double[] tempData = new double[nc];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i])) return null;

                if (data[i] < 1e+31)
                    tempData[Count1++] = data[i];
            }
            return tempData;
        }

        /// <summary>
        /// Keeps raw_Group_Vector[i] wherever raw_data[i] is kept, so labels stay paired with the
        /// filtered data; raw_Group_Vector must be at least as long as raw_data.
        /// </summary>
        public static string[] ScoutFix(double[] raw_data, string[] raw_Group_Vector)
        {
            if (raw_data == null) return null;

            int i, Count1 = 0;
            int n = raw_data.Length;
            int nc = n - PStat.get_No_Observation_Count(n, raw_data);
            if (nc <= 0) return null;
            string[] tempData = new string[nc];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(raw_data[i])) return null;

                if (raw_data[i] < 1e+31)
                    tempData[Count1++] = raw_Group_Vector[i];
            }
            return tempData;
        }

        public static double[] Scout_Fix_Data(double[] data, double[] detects)
        {
            int i, Count1 = 0;
            int n = data.Length;

            int nc = 0;
            nc = n - PStat.get_No_Observation_Count(n, data);

            if (nc <= 0) return null;

            double[] tempData = new double[nc];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i])) return null;
                if (Double.IsNaN(detects[i])) return null;

                if (data[i] < 1e+31)
                    tempData[Count1++] = data[i];

            }
            return tempData;
        }

        /// <summary>
        /// Same filter as Scout_Fix_Data, but returns the detects entries at the kept positions;
        /// calling both on the same pair gives aligned arrays.
        /// </summary>
        public static double[] Scout_Fix_Detects(double[] data, double[] detects)
        {
            int i, Count1 = 0;
            int n = data.Length;



            int nc = 0;
            nc = n - PStat.get_No_Observation_Count(n, data);

            if (nc <= 0) return null;

            double[] tempData = new double[nc];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i])) return null;
                if (Double.IsNaN(detects[i])) return null;

                if (data[i] < 1e+31)
                    tempData[Count1++] = detects[i];

            }
            return tempData;
        }

        /// <summary>
        /// One name gives baseStr for the name, such as Mean for X; several add an s and join by
        /// commas, such as Means for X, Y, Z. varNames must hold at least one name.
        /// </summary>
        public static string TitleString(string baseStr, string[] varNames)
        {
            int i;
            int c = varNames.Length;
            string retVal;

            if (c == 1) retVal = baseStr + " for " + varNames[0];
            else
            {
                retVal = baseStr + "s for " + varNames[0];

                for (i = 1; i < c; i++)
                    retVal += ", " + varNames[i];
            }

            return retVal;
        }
    }
}
