/*
 * Filters numeric sample arrays before any statistics run on them. Values at or above 1e31 mark
 * no-observation entries and are dropped, while a NaN makes the whole input fail. The
 * get_Scout_Fix_* methods each rebuild one output from the count returned by
 * get_No_Observation_Count: values, detect flags, group labels or original indexes. Called on the
 * same input, they give arrays whose positions line up. The validity checks work on those filtered
 * arrays, and the Scout_Fix overloads validate and filter in two passes, reporting through out
 * parameters and a reject flag.
 */
namespace ScoutLib
{
  public class PStat
  {
    /// <summary>
    /// Returns the array length minus its trailing NaNs, scanning back from the end. Index 0 is
    /// never dropped, so a non-empty array gives at least 1: [1, NaN, NaN] gives 1, and [NaN, NaN]
    /// also gives 1.
    /// </summary>
    public static int calc_Number_Observations(double[] data)
    {
      if (data == null) return 0;

      int n;
      int nc = data.GetLength(0);

      if (nc < 1) return 0;

      n = nc - 1;
      while (double.IsNaN(data[n]) && n > 0)
      {
        n--;
        nc--;
      }

      return nc;
    }

    /// <summary>
    /// Counts entries at or above 1e31 among the first n elements, so n must not exceed
    /// data.Length. It returns -1 for n below 1, or as soon as a NaN is met, and callers subtract
    /// this result from n.
    /// </summary>
    public static int get_No_Observation_Count(int n, double[] data)
    {
      int i;
      int count = 0;

      if (n < 1) return -1;

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i])) return -1;
        if (data[i] >= 1e31) count++;
      }

      return count;
    }
    /// <summary>
    /// Copies the values below 1e31, keeping their order; for example [3, 1e31, 5] gives [3, 5]. A
    /// NaN makes the count -1, which sizes the array at n+1, but the loop then returns null when it
    /// reaches the NaN. If no values remain, the result is also null.
    /// </summary>
    public static double[] get_Scout_Fix_Data_Array(int n, double[] data)
    {
      int i;
      int k = 0;
      int new_number_of_observations = 0;

      new_number_of_observations = n - get_No_Observation_Count(n, data);

      if (new_number_of_observations <= 0) return null;

      double[] data_fixed = new double[new_number_of_observations];

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i])) return null;
        if (data[i] < 1e31) data_fixed[k++] = data[i];
      }

      return data_fixed;
    }

    /// <summary>
    /// Returns the same values as the single-array overload. It also returns null when the two
    /// arrays differ in length or when either holds a NaN, so its output matches
    /// get_Scout_Fix_Detect_Array position for position.
    /// </summary>
    public static  double[] get_Scout_Fix_Data_Array(int n, double[] data, double[] detects)
    {
      int i;
      int k = 0;
      int new_number_of_observations = 0;

      if (data.Length != detects.Length) return null;

      new_number_of_observations = n - get_No_Observation_Count(n, data);

      if (new_number_of_observations <= 0) return null;

      double[] data_fixed = new double[new_number_of_observations];

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i])) return null;
        if (double.IsNaN(detects[i])) return null;

        if (data[i] < 1e31) data_fixed[k++] = data[i];
      }

      return data_fixed;
    }

    /// <summary>
    /// Keeps the detect entries at the positions where data is below 1e31, so the result stays
    /// aligned with the filtered data. For example, data [3, 1e31, 5] with detects [1, 0, 0] gives
    /// [1, 0].
    /// </summary>
    public static double[] get_Scout_Fix_Detect_Array(int n, double[] data, double[] detects)
    {
      int i;
      int k = 0;
      int new_number_of_observations = 0;

      if (data.Length != detects.Length) return null;

      new_number_of_observations = n - get_No_Observation_Count(n, data);

      if (new_number_of_observations <= 0) return null;

      double[] detect_fixed = new double[new_number_of_observations];

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i])) return null;
        if (double.IsNaN(detects[i])) return null;

        if (data[i] < 1e31) detect_fixed[k++] = detects[i];
      }

      return detect_fixed;
    }


    /// <summary>
    /// Keeps the group labels for the rows whose value is below 1e31. n comes from raw_data, so
    /// raw_Group_Vector must be at least as long as raw_data.
    /// </summary>
    public static string[] get_Scout_Fix_Group_Vector(double[] raw_data, string[] raw_Group_Vector)
    {

      if (raw_data == null) return null;
      if (raw_Group_Vector == null) return null;

      int i;
      int k = 0;

      int n = raw_data.Length;
      int new_number_of_observations = n - get_No_Observation_Count(n, raw_data);

      if (new_number_of_observations <= 0) return null;

      string[] vec_fixed = new string[new_number_of_observations];

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(raw_data[i])) return null;
        if (raw_data[i] < 1e31) vec_fixed[k++] = raw_Group_Vector[i];
      }

      return vec_fixed;
    }

    /// <summary>
    /// Records the zero-based original index of each kept value; for example [3, 1e31, 5] gives [0,
    /// 2]. This lets filtered results be mapped back to the raw rows.
    /// </summary>
    public static int[] get_Scout_Fix_Index_Array(int n, double[] data)
    {
      int i;
      int k = 0;

      int new_number_of_observations = n - get_No_Observation_Count(n, data);

      if (new_number_of_observations <= 0) return null;

      int[] index_fixed = new int[new_number_of_observations];

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i])) return null;
        if (data[i] < 1e31) index_fixed[k++] = i;
      }

      return index_fixed;
    }

    /// <summary>
    /// Works like the single-array index overload, but a NaN in either array returns null.
    /// </summary>
    public static int[] get_Scout_Fix_Index_Array(int n, double[] data, double[] detects)
    {
      int i;
      int k = 0;
      int new_number_of_observations = 0;

      new_number_of_observations = n - get_No_Observation_Count(n, data);

      if (new_number_of_observations <= 0) return null;

      int[] index_fixed = new int[new_number_of_observations];

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i])) return null;
        if (double.IsNaN(detects[i])) return null;

        if (data[i] < 1e31) index_fixed[k++] = i;
      }

      return index_fixed;
    }

    /// <summary>
    /// Returns true when the filtered data is null, holds fewer than 5 values, or
    /// Calc.Distinct_Count returns less than 2 for it.
    /// </summary>
    public static bool is_Not_Valid_No_NDs_Dataset(double[] dataArray)
    {

      // Throws on a null array; a null from get_Scout_Fix_Data_Array (NaN present or no usable
      // values) reports the dataset as not valid.
      int n = dataArray.Length;
      double[] data_Fixed = get_Scout_Fix_Data_Array(n, dataArray);
      if (data_Fixed == null) return true;
      int new_Data_Count = data_Fixed.Length;
      if (new_Data_Count < 5) return true;

      int num = Calc.Distinct_Count(new_Data_Count, data_Fixed);
      if (num < 2) return true;

      return false;
    }

    /// <summary>
    /// Both filtered arrays come from the same inputs, so they share a length, and new_Data_Count
    /// is valid for both.
    /// </summary>
    public static bool is_Not_Valid_Witn_NDS_DataSet(double[] dataArray, double[] detectArray)
    {

      int n = dataArray.Length;
      double[] data_Fixed = get_Scout_Fix_Data_Array(n, dataArray, detectArray);
      double[] detects_Fixed = get_Scout_Fix_Detect_Array(n, dataArray, detectArray);
      if (data_Fixed == null || detects_Fixed == null) return true;

      int new_Data_Count = data_Fixed.Length;

      // Fewer than 5 usable values returns true here, the same as the no-ND check.
      if (new_Data_Count < 5) return true;

      // At least 2 detected rows and at least 1 non-detected row are required before the detected
      // values are checked.
      int detects_Fixed_Count = NDStat.get_Detect_Count(new_Data_Count, detects_Fixed);

      if (detects_Fixed_Count < 2) return true;

      int non_Detects_Fixed_Count = NDStat.get_Nondetect_Count(new_Data_Count, detects_Fixed);

      if (non_Detects_Fixed_Count < 1) return true;

      // The detected values are counted with detects_Fixed_Count as their length. Fewer than 2
      // from Calc.Distinct_Count marks the set as not valid.
      double[] detectedData = NDStat.get_Detection_Array(new_Data_Count, data_Fixed, detects_Fixed);

      int num = Calc.Distinct_Count(detects_Fixed_Count, detectedData);

      if (num < 2) return true;

      return false;
    }

    /// <summary>
    /// Scans every element without stopping early, and returns true for unequal lengths, any NaN,
    /// or any detect outside 0 to 1.
    /// </summary>
    public static bool Bad_Detect_Or_Data_Test(double[] raw_data, double[] raw_detects)
    {
        bool reject = false;

        if (raw_data.Length != raw_detects.Length) reject = true;
        for (int i = 0; i < raw_data.Length; i++)
        {
            if (double.IsNaN(raw_data[i])) reject = true;
            if (double.IsNaN(raw_detects[i])) reject = true;
            // Comparisons with NaN are false, so the range test alone would pass a NaN. That is
            // why a NaN detect is checked separately above.
            if (raw_detects[i] < 0.0 || raw_detects[i] > 1.0) reject = true;
        }

        return reject;
    }
    
        /// <summary>
        /// The first pass validates the input and counts the kept rows into k, which sizes the
        /// outputs. The second pass copies the rows. obsStr holds each kept row's 1-based original
        /// position as text: raw_data [2, 1e31, 4] gives obsStr ["1", "3"] and n = 2.
        /// </summary>
        public static void Scout_Fix(double[] raw_data, double[] raw_detects, out int n, out string[] obsStr, out double[] data, out double[] detects, out bool reject)
    {
     
        int i;
        int j = 0;
        int k = 0;

        reject = false;

        // A length mismatch skips the scan, so unequal arrays are never indexed past the shorter
        // one.
        if (raw_data.Length != raw_detects.Length) reject = true;
        else
        {
            
            for (i = 0; i < raw_data.Length; i++)
             {
              if (double.IsNaN(raw_data[i])) reject = true;
              if (double.IsNaN(raw_detects[i])) reject = true;
              if (raw_detects[i] < 0.0 || raw_detects[i] > 1.0) reject = true;
              if (raw_data[i] < 1e31) k++;
             }
         }
        // On reject, every out parameter is set to zero or null, as C# requires before returning.
        if (reject) 
          { 
            n = 0; 
            data = null;
            detects = null;
            obsStr = null;
            return; 
          }


        // If every value is at or above 1e31, k is 0: empty arrays are returned with reject still
        // false.
        obsStr = new string[k];
        data = new double[k];
        detects = new double[k];

        for (i = 0; i < raw_data.Length; i++)
        {
            if (raw_data[i] < 1e31)
            {
                obsStr[j] = (i + 1).ToString();
                data[j] = raw_data[i];
                detects[j] = raw_detects[i];

                j++;
            }
        }
        n = k;
    }
    
        /// <summary>
        /// Same validation and copying as the overload above, but without the position labels.
        /// </summary>
        public static void Scout_Fix(double[] raw_data, double[] raw_detects, out int n, out double[] data, out double[] detects, out bool reject)
    {
        int i;
        int j = 0;
        int k = 0;

        reject = false;

        if (raw_data.Length != raw_detects.Length) reject = true;
        else
        {

            for (i = 0; i < raw_data.Length; i++)
            {
                if (double.IsNaN(raw_data[i])) reject = true;
                if (double.IsNaN(raw_detects[i])) reject = true;
                if (raw_detects[i] < 0.0 || raw_detects[i] > 1.0) reject = true;
                if (raw_data[i] < 1e31) k++;
            }
        }
        if (reject)
        {
            n = 0;
            data = null;
            detects = null;
            return;
        }

        data = new double[k];
        detects = new double[k];

        for (i = 0; i < raw_data.Length; i++)
        {
            if (raw_data[i] < 1e31)
            {
                data[j] = raw_data[i];
                detects[j] = raw_detects[i];

                j++;
            }
        }
        n = k;
    }

    /// <summary>
    /// Same as the first overload, but without the count. Callers read the length from data
    /// instead.
    /// </summary>
    public static void Scout_Fix(double[] raw_data, double[] raw_detects, out string[] obsStr, out double[] data, out double[] detects, out bool reject)
    {
     
        int i;
        int j = 0;
        int k = 0;

        reject = false;

        if (raw_data.Length != raw_detects.Length) reject = true;
        else
        {
            
            for (i = 0; i < raw_data.Length; i++)
             {
              if (double.IsNaN(raw_data[i])) reject = true;
              if (double.IsNaN(raw_detects[i])) reject = true;
              if (raw_detects[i] < 0.0 || raw_detects[i] > 1.0) reject = true;
              if (raw_data[i] < 1e31) k++;
             }
         }
        if (reject) 
          { 
            data = null;
            detects = null;
            obsStr = null;
            return; 
          }


        obsStr = new string[k];
        data = new double[k];
        detects = new double[k];

        for (i = 0; i < raw_data.Length; i++)
        {
            if (raw_data[i] < 1e31)
            {
                obsStr[j] = (i + 1).ToString();
                data[j] = raw_data[i];
                detects[j] = raw_detects[i];

                j++;
            }
        }
    }

    /// <summary>
    /// Returns only the filtered values and detects. An empty result is possible without reject
    /// being set.
    /// </summary>
    public static void Scout_Fix(double[] raw_data, double[] raw_detects, out double[] data, out double[] detects, out bool reject)
    {
 
        int i;
        int j = 0;
        int k = 0;

        reject = false;

        if (raw_data.Length != raw_detects.Length) reject = true;
        else
        {
            
            for (i = 0; i < raw_data.Length; i++)
             {
              if (double.IsNaN(raw_data[i])) reject = true;
              if (double.IsNaN(raw_detects[i])) reject = true;
              if (raw_detects[i] < 0.0 || raw_detects[i] > 1.0) reject = true;
              if (raw_data[i] < 1e31) k++;
             }
         }
        if (reject) 
          { 
            data = null;
            detects = null;
            return; 
          }


        data = new double[k];
        detects = new double[k];

        for (i = 0; i < raw_data.Length; i++)
        {
            if (raw_data[i] < 1e31)
            {
                data[j] = raw_data[i];
                detects[j] = raw_detects[i];

                j++;
            }
        }
    }

    /// <summary>
    /// Single-array form. An empty input sets reject. When no value is below 1e31, the outputs are
    /// null and n is 0, but reject stays false, so callers must check data for null as well as
    /// checking reject.
    /// </summary>
    public static void Scout_Fix(double[] raw_data, out int n, out string[] obsStr, out double[] data, out bool reject)
    {
     
        int i;
        int j = 0;
        int k = 0;

        reject = false;

        if (raw_data.Length < 1) reject = true;
        else
        {
            
            for (i = 0; i < raw_data.Length; i++)
             {
              // A NaN sets reject but the scan goes on, so k still counts every value below 1e31.
              if (double.IsNaN(raw_data[i])) reject = true;
              if (raw_data[i] < 1e31) k++;
             }
         }
        if (reject || k == 0) 
          { 
            n = 0; 
            data = null;
            obsStr = null;
            return; 
          }


        obsStr = new string[k];
        data = new double[k];

        for (i = 0; i < raw_data.Length; i++)
        {
            if (raw_data[i] < 1e31)
            {
                obsStr[j] = (i + 1).ToString();
                data[j] = raw_data[i];

                j++;
            }
        }
        n = k;
    }

        /// <summary>
        /// The outputs are aligned by row: row i survives only if both aocData[i] and backData[i]
        /// are neither NaN nor at or above 1e31.
        /// </summary>
        public static void StripData(double[] aocData, double[] backData, out int nm, out double[] AOC_Data, out double[] BACK_Data)
    {
       //
       // Strips out any "No Observation" or NaN values from the data arrays
       //

        int nAoc = aocData.Length;
        int nBack = backData.Length;

        // Unequal lengths give a count of 0 and null outputs, without reading either array.
        if (nAoc != nBack)
        {
            nm = 0;
            AOC_Data = null;
            BACK_Data = null;
            return ;
        }


        nm = 0;
        for (int i = 0; i < nAoc; i++)
        {
            if (!(double.IsNaN(aocData[i])) && !(aocData[i] >= 1e31) && !(double.IsNaN(backData[i])) && !(backData[i] >= 1e31)) nm += 1;

        }

        // When no row survives, including for empty inputs, the outputs are null and nm stays 0.
        if (nm < 1)
        {
            AOC_Data = null;
            BACK_Data = null;
            return ;
        }

        AOC_Data  = new double[nm];
        BACK_Data = new double[nm];

        int j = 0;
        for (int i = 0; i < nAoc; i++)
        {
            if (!(double.IsNaN(aocData[i])) && !(aocData[i] >= 1e31) && !(double.IsNaN(backData[i])) && !(backData[i] >= 1e31))
            {
                AOC_Data[j]  = aocData[i];
                BACK_Data[j] = backData[i];

                j += 1;
            }

        }

        return ;
    }
    /// <summary>
    /// Returns true only when the lengths match and every row is valid. Empty inputs of equal
    /// length pass, and give empty arrays.
    /// </summary>
    public static bool TestData(double[] aocData, double[] backData, out int nm, out double[] AOC_Data, out double[] BACK_Data)
    {
       //
       // Copies the data arrays only if they hold no "No Observation" or NaN values
       //

        int nAoc = aocData.Length;
        int nBack = backData.Length;

        if (nAoc != nBack)
        {
            nm = 0;
            AOC_Data = null;
            BACK_Data = null;
            return false;
        }


        nm = 0;
        for (int i = 0; i < nAoc; i++)
        {
            if (!(double.IsNaN(aocData[i])) && !(aocData[i] >= 1e31) && !(double.IsNaN(backData[i])) && !(backData[i] >= 1e31)) nm += 1;

        }

        // On failure, nm keeps the number of valid rows rather than being reset. For example, 4
        // rows with one NaN leave nm = 3, while the method returns false with null arrays.
        if (nm != nAoc)
        {
            AOC_Data = null;
            BACK_Data = null;
            return false;
        }

        AOC_Data  = new double[nm];
        BACK_Data = new double[nm];

        int j = 0;
        for (int i = 0; i < nAoc; i++)
        {
            if (!(double.IsNaN(aocData[i])) && !(aocData[i] >= 1e31) && !(double.IsNaN(backData[i])) && !(backData[i] >= 1e31))
            {
                AOC_Data[j]  = aocData[i];
                BACK_Data[j] = backData[i];

                j += 1;
            }

        }

        return true ;
    }
    

  }

}
