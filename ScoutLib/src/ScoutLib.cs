/*
 * Prepares numeric columns for statistical routines. The DC class screens raw data, detect flags
 * and group labels, and Derive turns cleaned data into normal or gamma quantiles, plotting
 * positions for data with nondetects, and detection limits. The ScoutFix overloads drop each value
 * that is NaN, infinite or at least 1.0e+31, and keep the parallel detect flags, group labels and
 * 1-based observation labels aligned with the values that remain, so Extract can then pull one
 * group's rows from their output. The TimeSeriesFix overloads keep every position instead: they
 * turn bad values into NaN, check group balance or event order depending on the overload, and,
 * where events are given, mark the event of each missing value as NaN. The Clean and Build_Clean
 * methods then drop the NaN rows or generate evenly stepped events. Several methods write into the
 * caller's arrays rather than into copies, as noted where it happens.
 */
using System;
using NMath = CenterSpace.NMath.Core;
using NMathStats = CenterSpace.NMath.Stats;
using NMathFn = CenterSpace.NMath.Core.NMathFunctions;

namespace ScoutLib
{
    /// <summary>
    /// Holds two shared double defaults. They are public static and not readonly, so any caller can
    /// reassign them for the whole process.
    /// </summary>
    public class CONSTANT
    {
        public static double Default_Low_Gamma_ROS = 0.000001;
        public static double Default_ProUCL_Gamma_ROS = 0.0001;
    }
    /// <summary>
    /// Stateless static helpers that work only on their arguments. Output arrays are newly
    /// allocated, but some methods also change the input arrays they are given.
    /// </summary>
    public class DC
    {

        /// <summary>
        /// Casts objData to double[], so any other type throws InvalidCastException. The first pass
        /// counts the usable values and labels every position with its 1-based index, and the
        /// second copies the usable values in order. Example: {4, NaN, 2e31, 7} gives n = 2,
        /// DataArray {4, 7} and ObsString {"1", "4"}.
        /// </summary>
        public static void ScoutFix(object objData,
                                     out Int32 n,
                                     out double[] DataArray,
                                     out String[] ObsString)
        {
            double[] rawData = (double[])objData;
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = rawData.Length;
            String[] tmpobs = new String[nTotal];
            n = 0;
            for (i = 0; i < nTotal; i++)
            {
                // A value is usable when it is finite and below 1.0e+31, so negative values pass.
                // Every ScoutFix overload uses this same test in both of its passes.
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    n++;
                }
                // Every position gets a label, whether it is dropped or not, so the values that
                // remain keep their original row numbers.
                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                // This must repeat the counting test exactly, or nGood would run past the n slots
                // allocated above.
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    DataArray[nGood] = rawData[i];
                    ObsString[nGood] = tmpobs[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Filters the same way as the single-column overload and carries the group label of each
        /// kept row. raw_Group_Vector is indexed by data position, so it needs at least as many
        /// entries as the data.
        /// </summary>
        public static void ScoutFix(object objData,
                                     String[] raw_Group_Vector,
                                     out Int32 n,
                                     out double[] DataArray,
                                     out String[] GrpVector,
                                     out String[] ObsString)
        {
            double[] rawData = (double[])objData;
            Int32 i;
            String[] tmpobs;
            Int32 nGood = 0;
            Int32 nTotal = rawData.Length;

            tmpobs = new String[nTotal];
            n = 0;
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                    n++;
                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            ObsString = new String[n];
            GrpVector = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    DataArray[nGood] = rawData[i];
                    ObsString[nGood] = tmpobs[i];
                    GrpVector[nGood] = raw_Group_Vector[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Filters as above and carries a detect flag for each kept row. A detect array shorter
        /// than the data makes every output null, with n = 0. The cast only converts the reference,
        /// so the flag normalisation below rewrites the caller's own array.
        /// </summary>
        public static void ScoutFix(object objData,
                                     object objDetect,
                                     out Int32 n,
                                     out double[] DataArray,
                                     out double[] DetectArray,
                                     out String[] ObsString)
        {
            double[] rawData = (double[])objData;
            double[] rawDetects = (double[])objDetect;
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = rawData.Length;
            String[] tmpobs = new String[nTotal];
            n = 0;

            if (rawDetects.Length < nTotal)
            {
                n = 0;
                DataArray = null;
                DetectArray = null;
                ObsString = null;
                return;
            }
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    n++;
                }
                // Every flag that is not exactly 1.0 becomes 0.0. This includes NaN and the flags
                // of rows dropped later; for example, {1, 2, NaN} becomes {1, 0, 0}.
                if (rawDetects[i] != 1.0)
                    rawDetects[i] = 0.0;
                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            DetectArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    DataArray[nGood] = rawData[i];
                    DetectArray[nGood] = rawDetects[i];
                    ObsString[nGood] = tmpobs[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Combines the detect and group variants. It uses the same length check and null outputs,
        /// the same in-place normalisation of the caller's flag array, and copies group labels by
        /// data position.
        /// </summary>
        public static void ScoutFix(object objData,
                                     object objDetect,
                                     String[] raw_Group_Vector,
                                     out Int32 n,
                                     out double[] DataArray,
                                     out double[] DetectArray,
                                     out String[] GrpVector,
                                     out String[] ObsString)
        {
            double[] rawData = (double[])objData;
            double[] rawDetects = (double[])objDetect;
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = rawData.Length;
            String[] tmpobs = new String[nTotal];
            n = 0;

            if (rawDetects.Length < nTotal)
            {
                n = 0;
                DataArray = null;
                DetectArray = null;
                GrpVector = null;
                ObsString = null;
                return;
            }
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    n++;
                }
                if (rawDetects[i] != 1.0)
                    rawDetects[i] = 0.0;
                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            DetectArray = new Double[n];
            ObsString = new String[n];
            GrpVector = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(rawData[i])) &&
                    (!Double.IsInfinity(rawData[i])) &&
                    (rawData[i] < 1.0e+31))
                {
                    DataArray[nGood] = rawData[i];
                    DetectArray[nGood] = rawDetects[i];
                    ObsString[nGood] = tmpobs[i];
                    GrpVector[nGood] = raw_Group_Vector[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Works like the object overload but takes the array directly, so no cast can fail.
        /// </summary>
        public static void ScoutFix(double[] raw_data,
                                     out Int32 n,
                                     out double[] DataArray,
                                     out String[] ObsString)
        {
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = raw_data.Length;
            String[] tmpobs = new String[nTotal];
            n = 0;
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    n++;
                }
                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    DataArray[nGood] = raw_data[i];
                    ObsString[nGood] = tmpobs[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Group variant for a typed array. A null raw_Group_Vector is accepted here: GrpVector
        /// becomes null as soon as any value passes, but stays an empty array when none does.
        /// </summary>
        public static void ScoutFix(double[] raw_data,
                                     String[] raw_Group_Vector,
                                     out Int32 n,
                                     out double[] DataArray,
                                     out String[] GrpVector,
                                     out String[] ObsString)
        {
            Int32 i;
            String[] tmpobs;
            Int32 nGood = 0;
            Int32 nTotal = raw_data.Length;

            tmpobs = new String[nTotal];
            n = 0;
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                    n++;
                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            ObsString = new String[n];
            GrpVector = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    DataArray[nGood] = raw_data[i];
                    ObsString[nGood] = tmpobs[i];
                    if (raw_Group_Vector != null)
                        GrpVector[nGood] = raw_Group_Vector[i];
                    else
                        GrpVector = null;
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Unlike the object overloads, this one normalises flags into the local tmpDetects, so the
        /// caller's raw_detects is left unchanged.
        /// </summary>
        public static void ScoutFix(double[] raw_data,
                                 double[] raw_detects,
                                 out Int32 n,
                                 out double[] DataArray,
                                 out double[] DetectArray,
                                 out String[] ObsString)
        {
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = raw_data.Length;
            String[] tmpobs = new String[nTotal];
            double[] tmpDetects = new double[nTotal];
            n = 0;

            // Only a shorter detect array is rejected. A longer one is accepted, and its extra
            // entries are ignored.
            if (raw_detects.Length < nTotal)
            {
                n = 0;
                DataArray = null;
                DetectArray = null;
                ObsString = null;
                return;
            }
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    n++;
                }
                // Any flag other than exactly 1.0, NaN included, is stored as 0.0.
                if (raw_detects[i] == 1.0)
                    tmpDetects[i] = 1.0;
                else
                    tmpDetects[i] = 0.0;

                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            DetectArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    DataArray[nGood] = raw_data[i];
                    DetectArray[nGood] = tmpDetects[i];
                    ObsString[nGood] = tmpobs[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Typed variant with detects and groups. Like the overload above, it normalises flags into
        /// a copy. Like the other group overloads, it needs raw_Group_Vector to be non-null and at
        /// least as long as the data.
        /// </summary>
        public static void ScoutFix(double[] raw_data,
                                      double[] raw_detects,
                                      String[] raw_Group_Vector,
                                      out Int32 n,
                                      out double[] DataArray,
                                      out double[] DetectArray,
                                      out String[] GrpVector,
                                      out String[] ObsString)
        {
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = raw_data.Length;
            double[] tmpDetects = new double[nTotal];
            String[] tmpobs = new String[nTotal];

            n = 0;

            if (raw_detects.Length < nTotal)
            {
                n = 0;
                DataArray = null;
                DetectArray = null;
                GrpVector = null;
                ObsString = null;
                return;
            }
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    n++;
                }
                if (raw_detects[i] == 1.0)
                    tmpDetects[i] = 1.0;
                else
                    tmpDetects[i] = 0.0;

                tmpobs[i] = (i + 1).ToString();
            }

            DataArray = new Double[n];
            DetectArray = new Double[n];
            ObsString = new String[n];
            GrpVector = new String[n];
            for (i = 0; i < nTotal; i++)
            {
                if ((!Double.IsNaN(raw_data[i])) &&
                    (!Double.IsInfinity(raw_data[i])) &&
                    (raw_data[i] < 1.0e+31))
                {
                    DataArray[nGood] = raw_data[i];
                    DetectArray[nGood] = tmpDetects[i];
                    ObsString[nGood] = tmpobs[i];
                    GrpVector[nGood] = raw_Group_Vector[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Selects the rows whose label equals Group, using C# string equality, which is ordinal
        /// and case-sensitive. It counts first and then copies, so GroupData and GroupObs keep the
        /// input order. GrpVector and ObsString must be at least as long as DataArray. A Group that
        /// matches nothing gives ng = 0 and empty arrays. Example: labels {A, B, A} with Group A
        /// pick rows 0 and 2.
        /// </summary>
        public static void Extract(double[] DataArray,
                                    String Group,
                                    String[] GrpVector,
                                    String[] ObsString,
                                    out Int32 ng,
                                    out double[] GroupData,
                                    out String[] GroupObs)
        {
            Int32 nGood = 0;
            Int32 i;
            Int32 n = DataArray.Length;

            ng = 0;

            for (i = 0; i < n; i++)
            {
                if (GrpVector[i] == Group)
                {
                    ng++;
                }
            }

            GroupData = new Double[ng];
            GroupObs = new String[ng];
            for (i = 0; i < n; i++)
            {
                if (GrpVector[i] == Group)
                {
                    GroupData[nGood] = DataArray[i];
                    GroupObs[nGood] = ObsString[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Makes the same selection and also carries the detect flag of each chosen row, so
        /// DetectArray must be aligned with DataArray.
        /// </summary>
        public static void Extract(double[] DataArray,
                                   double[] DetectArray,
                                   String Group,
                                   String[] GrpVector,
                                   String[] ObsString,
                                   out Int32 ng,
                                   out double[] GroupData,
                                   out double[] GroupDetects,
                                   out String[] GroupObs)
        {
            Int32 nGood = 0;
            Int32 i;
            Int32 n = DataArray.Length;

            ng = 0;

            for (i = 0; i < n; i++)
            {
                if (GrpVector[i] == Group)
                {
                    ng++;
                }
            }

            GroupData = new Double[ng];
            GroupDetects = new Double[ng];
            GroupObs = new String[ng];
            for (i = 0; i < n; i++)
            {
                if (GrpVector[i] == Group)
                {
                    GroupData[nGood] = DataArray[i];
                    GroupDetects[nGood] = DetectArray[i];
                    GroupObs[nGood] = ObsString[i];
                    nGood++;
                }
            }
        }

        /// <summary>
        /// Reads only the first element of objDataArray, which must be a double[]. The result
        /// length is the total minus the count from PStat.get_No_Observation_Count, while the loop
        /// copies every entry below 1.0e+31, so the number of such entries must not exceed
        /// nUseData. Returns null when no slots remain.
        /// </summary>
        public static double[] Extract_ScoutFixed_Data_Vector(object[] objDataArray)
        {
            double[] rawData = (double[])objDataArray[0];
            Int32 i;
            Int32 nGood = 0;
            Int32 nTotal = rawData.Length;
            Int32 nUseData = nTotal - PStat.get_No_Observation_Count(nTotal, rawData);
            double[] data;

            if (nUseData <= 0)
                return null;
            data = new double[nUseData];

            for (i = 0; i < nTotal; i++)
            {
                // A NaN anywhere rejects the whole vector, even after some values have been
                // copied.
                if (Double.IsNaN(rawData[i]))
                    return null;
                if (rawData[i] < 1.0e+31)
                    data[nGood++] = rawData[i];
            }
            return data;
        }

        /// <summary>
        /// Returns true when each distinct label occurs exactly n / ngh times, where ngh is the
        /// number of headings MatVec returns. The division is integer, and ngh must be nonzero.
        /// Example: {A, B, A, B, A, B} has ngh = 2 and iterate = 3, and each label appears 3 times,
        /// so the result is true. {A, A, B} gives iterate = 1 with A appearing twice, so the result
        /// is false.
        /// </summary>
        private static Boolean Verify_Time_Series_Group(String[] GroupVector)
        {
            Int32 i, j;
            Int32 n = GroupVector.Length;
            String[] GroupHeadings = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
            Int32 ngh;
            Int32 iterate;
            Int32 tempsum;

            ngh = GroupHeadings.Length;
            iterate = n / ngh;
            for (i = 0; i < ngh; i++)
            {
                tempsum = 0;
                for (j = 0; j < n; j++)
                {
                    if (GroupHeadings[i] == GroupVector[j])
                        tempsum++;
                }

                if (tempsum != iterate)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Cuts the array into consecutive blocks of ngh entries, one entry per group, and checks
        /// that each block holds a single event value, ignoring NaN entries. Example with two
        /// groups: {1, 1, 2, 2} passes, and {1, 2, 2, 2} fails at index 1. NaN compares unequal to
        /// everything, so if a block starts with NaN, any later non-NaN entry in it fails.
        /// </summary>
        private static Boolean Verify_Time_Series_Event_Data(String[] GroupVector,
                                                                    double[] EventData)
        {
            Int32 i;
            Int32 n = GroupVector.Length;
            String[] GroupHeadings = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
            double current_group_event_value;
            Int32 ngh;
            Int32 iterate;

            ngh = GroupHeadings.Length;
            iterate = n / ngh;
            // Reading EventData[0] here needs a nonempty array. The loop resets the value at i = 0
            // anyway.
            current_group_event_value = EventData[0];
            for (i = 0; i < n; i++)
            {
                //New group so set the current group event value
                if (((i % ngh) == 0))
                    current_group_event_value = EventData[i];
                //Next event datum in the current group should be the same as the group head
                //or missing
                if ((EventData[i] != current_group_event_value) &&
                    (!Double.IsNaN(EventData[i])))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the non-NaN values are not strictly increasing, that is, when some
        /// value is less than or equal to the largest earlier one. NaN entries are skipped.
        /// Example: {1, NaN, 3} gives false, and {1, 2, 2} gives true. Because the start value is
        /// Double.MinValue, an entry equal to it is also reported.
        /// </summary>
        private static Boolean Test_Time_Series_Event_Data_For_Duplicates(double[] EventData)
        {
            Int32 i;
            Int32 n = EventData.Length;
            double test_event_val = Double.MinValue;

            for (i = 0; i < n; i++)
            {
                if (!Double.IsNaN(EventData[i]))
                {
                    if (test_event_val < EventData[i])
                        test_event_val = EventData[i];
                    else
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Grouped single-column series that keeps every position instead of dropping bad ones. An
        /// unbalanced group vector sets BadData and returns null arrays without touching the
        /// values. Otherwise each invalid value is replaced by NaN in the caller's own array,
        /// because Value refers to tmpValue, and the values are then copied with 1-based labels.
        /// </summary>
        public static void TimeSeriesFix(double[] tmpValue,
                                          String[] GroupVector,
                                          out Boolean GoodGroup,
                                          out Boolean BadData,
                                          out Int32 n,
                                          out double[] ValueArray,
                                          out String[] ObsString)
        {
            double[] Value = tmpValue;
            Int32 i;

            n = Value.Length;
            GoodGroup = Verify_Time_Series_Group(GroupVector);
            BadData = false;

            if (!GoodGroup)
            {
                BadData = true;
                ValueArray = null;
                ObsString = null;
                return;
            }

            for (i = 0; i < n; i++)
            {
                if ((Double.IsNaN(Value[i])) ||
                    (Double.IsInfinity(Value[i])) ||
                    (Value[i] >= 1.0e+31))
                {
                    Value[i] = Double.NaN;
                }
            }
            ValueArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < n; i++)
            {
                ValueArray[i] = Value[i];
                ObsString[i] = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Grouped event/value series. It sets BadData and returns null arrays when the lengths
        /// differ, the groups are unbalanced, or any event is NaN, infinite or at least 1.0e+31.
        /// Invalid values become NaN in the caller's tmpValue before the event check, so the
        /// caller's array changes even when BadData ends up true. On success the copies are sorted
        /// by event, GoodGroup is recomputed from the sorted events, and the event of each missing
        /// value is set to NaN.
        /// </summary>
        public static void TimeSeriesFix(double[] tmpEvent,
                                          double[] tmpValue,
                                          String[] GroupVector,
                                          out Boolean GoodGroup,
                                          out Boolean BadData,
                                          out Int32 n,
                                          out Int32 m,
                                          out double[] EventArray,
                                          out double[] ValueArray,
                                          out String[] ObsString)
        {
            double[] Event = tmpEvent;
            double[] Value = tmpValue;
            Int32 i;
            Int32 val_good = 0;

            n = Value.Length;
            m = Event.Length;
            GoodGroup = Verify_Time_Series_Group(GroupVector);
            BadData = false;

            if ((n != m) || (!GoodGroup))
            {
                BadData = true;
                EventArray = null;
                ValueArray = null;
                ObsString = null;
                return;
            }
            for (i = 0; i < n; i++)
            {
                if ((Double.IsNaN(Value[i])) ||
                   (Double.IsInfinity(Value[i])) ||
                   (Value[i] >= 1.0e+31))
                {
                    Value[i] = Double.NaN;
                }
                if ((Double.IsNaN(Event[i])) ||
                     (Double.IsInfinity(Event[i])) ||
                     (Event[i] >= 1.0e+31))
                {
                    // The loop does not stop here, so every value is NaN-marked before the exit
                    // below.
                    BadData = true;
                }
            }
            if (BadData)
            {
                EventArray = null;
                ValueArray = null;
                ObsString = null;
                return;
            }
            EventArray = new Double[n];
            ValueArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < n; i++)
            {
                EventArray[i] = Event[i];
                ValueArray[i] = Value[i];
                ObsString[i] = (i + 1).ToString();
                val_good++;
            }

            //Sort events values and observation strings by Event
            Sort.DataDetectObsStrGroupSort(0, n - 1, EventArray, ValueArray, ObsString, GroupVector);
            //Are group element ordered conisstent with event values
            GoodGroup = Verify_Time_Series_Event_Data(GroupVector, EventArray);

            // This runs after the event check, so a NaN value cannot hide a mismatched event from
            // that check. From here on a NaN event marks a row with no usable value. A false
            // GoodGroup at this stage neither nulls the outputs nor sets BadData.
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(ValueArray[i]))
                    EventArray[i] = Double.NaN;
            }
        }

        /// <summary>
        /// Ungrouped single-column variant. It never fails, so BadData is always false. It
        /// NaN-marks invalid values in the caller's array and copies them with 1-based labels.
        /// </summary>
        public static void TimeSeriesFix(double[] tmpValue,
                                          out Boolean BadData,
                                          out Int32 n,
                                          out double[] ValueArray,
                                          out String[] ObsString)
        {
            double[] Value = tmpValue;
            Int32 i;

            n = Value.Length;
            BadData = false;

            for (i = 0; i < n; i++)
            {
                if ((Double.IsNaN(Value[i])) ||
                    (Double.IsInfinity(Value[i])) ||
                    (Value[i] >= 1.0e+31))
                {
                    Value[i] = Double.NaN;
                }
            }
            ValueArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < n; i++)
            {
                ValueArray[i] = Value[i];
                ObsString[i] = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Copies event/value pairs and shares NaN between them: a NaN on either side turns both
        /// into NaN. Only NaN is checked here, not infinity or large values. tmpValue's length sets
        /// the output size, so tmpEvent must be at least as long. Example: events {1, NaN, 3} with
        /// values {5, 6, NaN} give events {1, NaN, NaN} and values {5, NaN, NaN}.
        /// </summary>
        public static void TimeSeriesFix(double[] tmpEvent,
                                         double[] tmpValue,
                                         out double[] EventArray,
                                         out double[] ValueArray)
        {
            double[] Event = tmpEvent;
            double[] Value = tmpValue;
            Int32 i;
            Int32 n = Value.Length;
            Int32 m = Event.Length;

            EventArray = new Double[n];
            ValueArray = new Double[n];
            for (i = 0; i < n; i++)
            {
                EventArray[i] = Event[i];
                ValueArray[i] = Value[i];
                if (Double.IsNaN(ValueArray[i]))
                    EventArray[i] = Double.NaN;
                if (Double.IsNaN(EventArray[i]))
                    ValueArray[i] = Double.NaN;
            }
        }

        /// <summary>
        /// Ungrouped event/value series with an order check. Mismatched lengths or any invalid
        /// event set both BadData and BadEventOrder and return null arrays. Invalid values become
        /// NaN in the caller's tmpValue first. Otherwise the copies are sorted by event, the events
        /// of missing values are set to NaN, and BadEventOrder reports whether the remaining events
        /// repeat.
        /// </summary>
        public static void TimeSeriesFix(double[] tmpEvent,
                                         double[] tmpValue,
                                         out Boolean BadEventOrder,
                                         out Boolean BadData,
                                         out Int32 n,
                                         out Int32 m,
                                         out double[] EventArray,
                                         out double[] ValueArray,
                                         out String[] ObsString)
        {
            double[] Event = tmpEvent;
            double[] Value = tmpValue;
            Int32 i;
            Int32 val_good = 0;

            n = Value.Length;
            m = Event.Length;
            BadData = false;

            if (n != m)
            {
                BadData = true;
                BadEventOrder = true;
                EventArray = null;
                ValueArray = null;
                ObsString = null;
                return;
            }
            for (i = 0; i < n; i++)
            {
                if ((Double.IsNaN(Value[i])) ||
                                     (Double.IsInfinity(Value[i])) ||
                                     (Value[i] >= 1.0e+31))
                {
                    Value[i] = Double.NaN;
                }
                if ((Double.IsNaN(Event[i])) ||
                     (Double.IsInfinity(Event[i])) ||
                     (Event[i] >= 1.0e+31))
                {
                    BadData = true;
                }
            }
            if (BadData)
            {
                BadEventOrder = true;
                EventArray = null;
                ValueArray = null;
                ObsString = null;
                return;
            }
            EventArray = new Double[n];
            ValueArray = new Double[n];
            ObsString = new String[n];
            for (i = 0; i < n; i++)
            {
                EventArray[i] = Event[i];
                ValueArray[i] = Value[i];
                ObsString[i] = (i + 1).ToString();
                val_good++;
            }
            //Sort events values and observation strings by Event
            Sort.DataDetectObservation(0, n - 1, EventArray, ValueArray, ObsString);
            // Setting these events to NaN before the duplicate test means events whose values were
            // missing are ignored by it. Example: sorted events {1, 2, 2} with values {4, NaN, 6}
            // become {1, NaN, 2}, which counts as strictly increasing.
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(ValueArray[i]))
                    EventArray[i] = Double.NaN;
            }
            BadEventOrder = Test_Time_Series_Event_Data_For_Duplicates(EventArray);

        }

        /// <summary>
        /// Drops every row whose event is NaN and keeps the values aligned. After TimeSeriesFix has
        /// set the events of missing values to NaN, this removes those rows. Only the first N
        /// entries are read, so both arrays need at least N entries. Values are not checked, so a
        /// NaN value with a real event is kept.
        /// </summary>
        public static void Clean_Time_Series_Data(Int32 N,
                                                   double[] Events,
                                                   double[] Values,
                                                   out Int32 n,
                                                   out double[] EventVec,
                                                   out double[] ValueVec)
        {
            Int32 i;
            Int32 j = 0;

            n = 0;
            for (i = 0; i < N; i++)
            {
                if (!Double.IsNaN(Events[i]))
                    n++;
            }
            EventVec = new double[n];
            ValueVec = new double[n];
            for (i = 0; i < N; i++)
            {
                if (!Double.IsNaN(Events[i]))
                {
                    EventVec[j] = Events[i];
                    ValueVec[j] = Values[i];
                    j++;
                }
            }

        }

        /// <summary>
        /// Generates the events StartVal, StartVal + StepVal, and so on by repeated addition. It
        /// then keeps only the rows whose value is not NaN, so gaps in the values show up as gaps
        /// in the events. N must be at least 1, since Event[0] is always written, and Values needs
        /// at least N entries. Example: N = 4, start 10, step 5 and values {1, NaN, 3, 4} give
        /// events {10, 20, 25} and values {1, 3, 4}.
        /// </summary>
        public static void Build_Clean_Time_Series_Data(Int32 N,
                                                         double StartVal,
                                                         double StepVal,
                                                         double[] Values,
                                                         out Int32 n,
                                                         out double[] EventVec,
                                                         out double[] ValueVec)
        {
            Int32 i;
            Int32 j = 0;
            double[] Event = new double[N];

            Event[0] = StartVal;
            // For long series with fractional steps, repeated addition can drift slightly from
            // StartVal + i * StepVal.
            for (i = 1; i < N; i++)
                Event[i] = Event[i - 1] + StepVal;


            n = 0;
            for (i = 0; i < N; i++)
            {
                if (!Double.IsNaN(Values[i]))
                    n++;
            }
            EventVec = new double[n];
            ValueVec = new double[n];
            for (i = 0; i < N; i++)
            {
                if (!Double.IsNaN(Values[i]))
                {
                    EventVec[j] = Event[i];
                    ValueVec[j] = Values[i];
                    j++;
                }
            }

        }

        /// <summary>
        /// Per-group version. Each group gets its own event sequence starting at StartVal, counted
        /// over all of that group's positions. Rows with NaN values are then dropped along with
        /// their labels. Because the numbering counts dropped rows too, a group with values {1,
        /// NaN, 3}, start 0 and step 1 keeps events {0, 2}. GroupVector must have at least N
        /// entries.
        /// </summary>
        public static void Build_Clean_Time_Series_Data(Int32 N,
                                                         double StartVal,
                                                         double StepVal,
                                                         double[] Values,
                                                         String[] GroupVector,
                                                         out Int32 n,
                                                         out double[] EventVec,
                                                         out double[] ValueVec,
                                                         out String[] GrpVector)
        {
            Int32 i;
            Int32 j;

            Int32 ngh = GroupVector.Length;
            // The headings are taken over the whole GroupVector, so every position in the first N
            // has a heading and is given an event.
            String[] GroupHeadings = MatVec.get_Ordered_Group_Items_Vector(ngh, GroupVector);

            Int32 ng = GroupHeadings.Length;
            double[] Event = new double[N];
            Int32 GPcount;

            for (i = 0; i < ng; i++)
            {
                String GH = GroupHeadings[i];

                GPcount = 0;
                for (j = 0; j < N; j++)
                {
                    if (GH == GroupVector[j])
                    {
                        // Each group's first occurrence gets StartVal. Each later member steps on
                        // from the count of that group's earlier members, wherever they sit. For
                        // example, A, B, A, B with start 0 and step 1 gives 0, 0, 1, 1.
                        if (GPcount == 0)
                        {
                            Event[j] = StartVal;
                        }
                        else
                        {
                            Event[j] = StartVal + GPcount * StepVal;
                        }
                        GPcount++;
                    }
                }
            }

            n = 0;
            for (j = 0; j < N; j++)
            {
                if (!Double.IsNaN(Values[j]))
                    n++;
            }

            EventVec = new double[n];
            ValueVec = new double[n];
            GrpVector = new String[n];
            i = 0;
            for (j = 0; j < N; j++)
            {
                if (!Double.IsNaN(Values[j]))
                {
                    EventVec[i] = Event[j];
                    ValueVec[i] = Values[j];
                    GrpVector[i] = GroupVector[j];
                    i++;
                }
            }

        }

        /// <summary>
        /// Keeps the rows where both the event and the value are non-NaN, carrying their group
        /// labels. Infinite or very large numbers are not filtered here. All three arrays need at
        /// least N entries.
        /// </summary>
        public static void Build_Clean_Time_Series_Data(Int32 N,
                                                         double[] Events,
                                                         double[] Values,
                                                         String[] GroupVector,
                                                         out Int32 n,
                                                         out double[] EventVec,
                                                         out double[] ValueVec,
                                                         out String[] GrpVector)
        {
            Int32 i;
            Int32 j = 0;

            n = 0;
            for (i = 0; i < N; i++)
            {
                if ((!Double.IsNaN(Events[i])) &&
                    (!Double.IsNaN(Values[i])))
                    n++;
            }

            EventVec = new double[n];
            ValueVec = new double[n];
            GrpVector = new String[n];
            for (i = 0; i < N; i++)
            {
                if ((!Double.IsNaN(Events[i])) &&
                    (!Double.IsNaN(Values[i])))
                {
                    EventVec[j] = Events[i];
                    ValueVec[j] = Values[i];
                    GrpVector[j] = GroupVector[i];
                    j++;
                }
            }

        }

        /// <summary>
        /// Filters invalid values with the same finite, below-1.0e+31 test as ScoutFix, and gives
        /// each remaining value an event equal to its 1-based original position. Example: {5, NaN,
        /// 7} gives values {5, 7} and events {1, 3}. An all-invalid input gives n = 0 and empty
        /// arrays.
        /// </summary>
        public static void TimeSeriesCleanedDataNewEventVector(double[] ValueVector,
                                                                out Int32 n,
                                                                out double[] CleanValueVector,
                                                                out double[] NewEventVector)
        {
            Int32 i;
            Int32 j = 0;
            Int32 N = ValueVector.Length;

            n = 0;
            for (i = 0; i < N; i++)
            {
                if ((!Double.IsNaN(ValueVector[i])) &&
                    (!Double.IsInfinity(ValueVector[i])) &&
                    (ValueVector[i] < 1.0e+31))
                    n++;
            }

            CleanValueVector = new double[n];
            NewEventVector = new double[n];
            for (i = 0; i < N; i++)
            {
                if ((!Double.IsNaN(ValueVector[i])) &&
                    (!Double.IsInfinity(ValueVector[i])) &&
                    (ValueVector[i] < 1.0e+31))
                {
                    CleanValueVector[j] = ValueVector[i];
                    // i + 1.0 is a double, so the events are 1-based positions in the unfiltered
                    // input.
                    NewEventVector[j] = i + 1.0;
                    j++;
                }
            }
        }
    }

    /// <summary>
    /// Stateless static helpers that turn cleaned data into quantiles, plotting positions and
    /// detection limits. A detect flag of 0.0 marks a nondetect, and any other value marks a
    /// detect.
    /// </summary>
    public class Derive
    {
        /// <summary>
        /// Maps each percentile through Calc.Normal_CDF_Inverse. The output length follows
        /// percentile.Length, not n.
        /// </summary>
        public static double[] get_Normal_Quantiles(int n, double[] percentile)
        {
            int i;
            double[] quantiles = new double[percentile.Length];
            for (i = 0; i < percentile.Length; i++)
                quantiles[i] = Calc.Normal_CDF_Inverse(percentile[i]);
            return quantiles;
        }

        /// <summary>
        /// Plotting positions for data with nondetects at one or more detection limits (Helsel D.R.
        /// and Cohn T.A. (1988), Estimation of descriptive statistics for multiply censored water
        /// quality data, Water Resources Research 24, 1997-2004). For the distinct limits
        /// DL_1 &lt; ... &lt; DL_m, A_j counts the detects in [DL_j, DL_j+1), B_j the values known to
        /// lie below DL_j (detects below it and nondetects at or below it), and the probability of
        /// exceeding DL_j is pe_j = pe_j+1 + A_j / (A_j + B_j) (1 - pe_j+1), with pe_m+1 = 0 and
        /// pe = 1 below DL_1. The r-th detect of interval j gets (1 - pe_j) + (pe_j - pe_j+1) r /
        /// (A_j + 1); the r-th of the C_j nondetects at DL_j gets (1 - pe_j) r / (C_j + 1). Ranks
        /// follow value, then input order, and the result keeps the input order. Null when a value
        /// is NaN.
        /// </summary>
        public static double[] get_Percentiles_With_Non_Detects(int n, double[] raw_data, double[] detect)
        {
            int i, j, k;

            // Only the first n entries are checked and used, so both arrays must hold at least n
            // entries.
            if (n < 1 || raw_data == null || detect == null)
                return null;
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(raw_data[i]) || Double.IsNaN(detect[i]))
                    return null;
            }

            // Distinct nondetect values in ascending order: the detection limits.
            double[] sorted_limits = new double[n];
            int m = 0;
            for (i = 0; i < n; i++)
            {
                if (detect[i] == 0.0)
                    sorted_limits[m++] = raw_data[i];
            }
            // The guard keeps the sort from being called on an empty range when there are no
            // nondetects.
            if (m > 0)
                Sort.bobsort(sorted_limits, 0, m - 1);
            int no_limits = 0;
            // Compacts the sorted list in place. For example, nondetects {5, 1, 5} sort to {1, 5,
            // 5} and leave no_limits = 2 with limits {1, 5}.
            for (i = 0; i < m; i++)
            {
                if (no_limits == 0 || sorted_limits[i] != sorted_limits[no_limits - 1])
                    sorted_limits[no_limits++] = sorted_limits[i];
            }

            // Group j = 0 holds the detects below the lowest limit; group j >= 1 holds the detects
            // in [DL_j, DL_j+1) and the nondetects at DL_j.
            int[] group = new int[n];
            for (i = 0; i < n; i++)
            {
                j = 0;
                // j ends as the number of limits at or below the value. With limits {1, 5}, 0.5
                // gives 0, 2 gives 1 and 5 gives 2. A nondetect always equals some limit, so it
                // never lands in group 0.
                while (j < no_limits && sorted_limits[j] <= raw_data[i])
                    j++;
                group[i] = j;
            }

            // A[j] and C[j] count the detects and nondetects of group j. By the rule above, C[0]
            // stays 0.
            int[] A = new int[no_limits + 1];
            int[] C = new int[no_limits + 1];
            for (i = 0; i < n; i++)
            {
                if (detect[i] == 0.0)
                    C[group[i]]++;
                else
                    A[group[i]]++;
            }

            double[] pe = new double[no_limits + 2];
            pe[no_limits + 1] = 0.0;
            // Works down from the highest limit because pe_j needs pe_j+1. B always includes the
            // nondetects at DL_j itself, so A[j] + B is at least 1 and the division is never by
            // zero.
            for (j = no_limits; j >= 1; j--)
            {
                int B = 0;
                for (i = 0; i < n; i++)
                {
                    if ((detect[i] == 0.0 && raw_data[i] <= sorted_limits[j - 1]) ||
                        (detect[i] != 0.0 && raw_data[i] < sorted_limits[j - 1]))
                        B++;
                }
                // Worked example with detects {0.5, 2, 6} and nondetects {1, 5}. For DL = 5, A = 1
                // (the 6) and B = 4, so pe = 0.2. For DL = 1, A = 1 (the 2) and B = 2, so pe = 0.2
                // + (1/3)(0.8) ≈ 0.467.
                pe[j] = pe[j + 1] + ((double)A[j] / (A[j] + B)) * (1.0 - pe[j + 1]);
            }
            // With pe[0] = 1, the detects in group 0 fall between 0 and 1 - pe[1].
            pe[0] = 1.0;

            double[] percentiles = new double[n];
            for (i = 0; i < n; i++)
            {
                bool is_nd = (detect[i] == 0.0);
                int r = 1;
                // Rank r is one plus the number of same-group, same-kind entries that are smaller,
                // or equal and earlier in the input. This takes time proportional to n squared.
                for (k = 0; k < n; k++)
                {
                    if (k != i && group[k] == group[i] && (detect[k] == 0.0) == is_nd &&
                        (raw_data[k] < raw_data[i] || (raw_data[k] == raw_data[i] && k < i)))
                        r++;
                }
                j = group[i];
                // Continuing the example: the detect 6 gets 0.8 + 0.2 / 2 = 0.9, the detect 2 gets
                // 0.533 + 0.267 / 2 ≈ 0.667 and the detect 0.5 gets 0.533 / 2 ≈ 0.267. The
                // nondetects 1 and 5 get 0.533 / 2 ≈ 0.267 and 0.8 / 2 = 0.4.
                if (is_nd)
                    percentiles[i] = (1.0 - pe[j]) * r / (C[j] + 1.0);
                else
                    percentiles[i] = (1.0 - pe[j]) + (pe[j] - pe[j + 1]) * r / (A[j] + 1.0);
            }
            return percentiles;
        }

        /// <summary>
        /// Returns the detection limits picked out by the same rule get_Number_of_Detect_Limit
        /// uses, in the order Sort.dualsort leaves them. Returns null when any value or flag is
        /// NaN. It works on copies, so the inputs are unchanged, and the result length equals that
        /// count, which may be zero.
        /// </summary>
        public static double[] get_Detect_Limits(int n, double[] raw_data, double[] detect)
        {
            int i, j, k, no_detect_limits;
            double[] fixed_data = new double[n];
            double[] fixed_detect = new double[n];
            no_detect_limits = get_Number_of_Detect_Limit(n, raw_data, detect);
            if (no_detect_limits < 0)
                return null;
            double[] temp_det_limits = new double[n];
            double[] det_limits = new double[no_detect_limits];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(raw_data[i]))
                    return null;
                fixed_data[i] = raw_data[i];
                if (Double.IsNaN(detect[i]))
                    return null;
                fixed_detect[i] = detect[i];
            }
            Sort.dualsort(0, n - 1, fixed_data, fixed_detect);

            // With one limit, the limit is the first nondetect in the sorted order.
            if (no_detect_limits == 1)
            {
                for (i = 0; i < n; i++)
                {
                    if (fixed_detect[i] == 0.0)
                    {
                        det_limits[0] = fixed_data[i];
                        break;
                    }
                }
            }
            // Otherwise each slot of temp_det_limits holds a nonzero value where a nondetect
            // starts a new data value, and 0.0 marks an empty slot. The loop below collects the
            // marked slots in order, each search starting just after the previous hit. Example:
            // sorted (1, nondetect), (1, nondetect), (2, detect), (3, nondetect) marks positions 0
            // and 3 and gives {1, 3}.
            if (no_detect_limits > 1)
            {
                if (fixed_detect[0] == 0.0)
                    temp_det_limits[0] = fixed_data[0];
                for (i = 1; i < n; i++)
                {
                    if ((fixed_detect[i] == 0.0) && (fixed_data[i - 1] != fixed_data[i]))
                        temp_det_limits[i] = fixed_data[i];
                }
                i = -1;
                for (j = 0; j < no_detect_limits; j++)
                {
                    for (k = i + 1; k < n; k++)
                    {
                        if (temp_det_limits[k] != 0.0)
                        {
                            i = k;
                            break;
                        }

                    }
                    det_limits[j] = temp_det_limits[i];

                }
            }
            return det_limits;
        }

        /// <summary>
        /// Counts the nondetects that start a new value in the sorted data. The first entry counts
        /// when it is a nondetect, and a later nondetect counts when its value differs from the
        /// entry just before it. Returns -99 when a value or flag is NaN. It works on copies sorted
        /// together by Sort.dualsort, and n must be at least 1 because fixed_detect[0] is read.
        /// </summary>
        public static int get_Number_of_Detect_Limit(int n, double[] raw_data, double[] detect)
        {
            int i, cntr;
            cntr = 0;
            double[] fixed_data = new double[n];
            double[] fixed_detect = new double[n];
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(raw_data[i]))
                    return -99;
                fixed_data[i] = raw_data[i];
                if (Double.IsNaN(detect[i]))
                    return -99;
                fixed_detect[i] = detect[i];
            }
            Sort.dualsort(0, n - 1, fixed_data, fixed_detect);

            if (fixed_detect[0] == 0.0)
                cntr++;
            for (i = 1; i < n; i++)
            {
                if ((fixed_detect[i] == 0.0) && (fixed_data[i - 1] != fixed_data[i]))
                    cntr++;
            }
            return cntr;
        }

        /// <summary>
        /// Returns n gamma quantiles, one for each of the first n entries of percentile, which
        /// therefore needs at least n entries. An n below 1 gives null.
        /// </summary>
        public static double[] get_Gamma_Quantiles(int n, double kstar, double tstar, double[] percentile)
        {
            if (n < 1)
                return null;
            int i;
            double[] qgam = new double[n];
            for (i = 0; i < n; i++)
            {
                // The 2*kstar and tstar/2 follow the identity that a gamma with shape k and scale
                // t equals t/2 times a chi-square with 2k degrees of freedom.
                qgam[i] = Calc.Ppchi2(percentile[i], 2.0 * kstar) * tstar / 2.0;
            }

            return qgam;
        }
    }
}
