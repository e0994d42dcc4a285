using System;
using System.Security.Cryptography;

namespace ScoutLib
  {
    /// <summary>
    /// A collection of static methods that allow uniform presentation of numbers
    /// and strings within SCOUT.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <see cref="SForm"/> is a collection of methods uniformly presenting formatted numbers and
    /// strings within SCOUT programs.
    /// </para>
    /// </remarks>
    public class SForm
      {    
#region static methods
        
        /// <summary>
        /// Return shortened string name
        /// </summary>
        /// <param name="nameStr">input string</param>
        /// <returns>string</returns>
        public static string get_Shorten_Name(string nameStr)
          {
            // Names longer than 10 characters keep their first 5 and last 4 characters around a
            // '~', so the result is always exactly 10 characters. For example, "Concentration"
            // becomes "Conce~ation". A null argument throws at Trim.
            string oStr = nameStr.Trim();
            int oLen = oStr.Length;
            if (oLen > 10) 
              oStr = oStr.Substring(0,5) + "~" + oStr.Substring(oLen-4);
            return oStr;
          }
        /// <summary>
        /// A static method returning a formatted number optionally indicating
        /// that it should be exported in its full precision.
        /// </summary>
        /// <param name="full_Precision_Flag">
        /// if SCOUT should export values in full precision
        /// </param>
        /// <param name="value">the number to export</param>
        /// <returns> the string version of the formatted number </returns>
        public static string get_String(bool full_Precision_Flag, double value)
          {
            string str;
            char[] ss = new char[1];
            char[] exps = new char[2];
            ss[0] = '.';
            exps[0] = 'E';
            exps[1] = 'e';

            // true selects the unstripped, higher-digit form; false selects the padded,
            // zero-stripped table form.
            if (full_Precision_Flag)
              {
                // export values in full precision
                str = SForm.get_Full_String(value);
              }
            else
              {
                // export values with SCOUT-style formating
                str = SForm.get_Short_String(value);
              }
            return str;
          }
        /// <summary>
        /// Returns a string version of the number in full precision.
        /// </summary>
        /// <param name="d">the value to export</param>
        /// <returns>string</returns>
        private static string get_Full_String(double d)
          {
            // NaN and infinities cannot be placed in a magnitude band, so they become a padded
            // "N/A".
            string oStr;
            if (Double.IsNaN(d) || Double.IsInfinity(d))
              {
                return ("    N/A    ");
              }
            if (d == 0.0)
              {
                return ("    0");
              }

            // Same banding as get_Short_String, but with one more fractional digit and no zero
            // stripping, so every digit of the chosen pattern is kept.
            if (d < 0.0)
              {
                d = d * (-1.0);
                if (d >= 1e10)
                  {
                    oStr = "-" + d.ToString("0.00E+00");
                  }
                else if (d >= 1e8)
                  {
                    oStr = "-" + d.ToString("0.000E+0");
                  }
                else if (d >= 1e7)
                  {
                    oStr = "-" + d.ToString("00000000");
                  }
                else if (d >= 1e6)
                  {
                    oStr = "-" + d.ToString("0000000");
                  }
                else if (d >= 1e5)
                  {
                    oStr = "-" + d.ToString("000000.0");
                  }
                else if (d >= 1e4)
                  {
                    oStr = "-" + d.ToString("00000.00");
                  }
                else if (d >= 1e3)
                  {
                    oStr = "-" + d.ToString("0000.000");
                  }
                else if (d >= 1e2)
                  {
                    oStr = "-" + d.ToString("000.0000");
                  }
                else if (d >= 1e1)
                  {
                    oStr = "-" + d.ToString("00.00000");
                  }
                else if (d >= 1.0e-3)
                  {
                    oStr = "-" + d.ToString("0.000000");
                  }
                else if (d >= 1.0e-9)
                  {
                    oStr = "-" + d.ToString("0.000E-0");
                  }
                else
                  {
                    oStr = "-" + d.ToString("0.00E-00");
                  }
              }
            else
              {
                if (d >= 1e10)
                  {
                    oStr = d.ToString("0.000E+00");
                  }
                else if (d >= 1e8)
                  {
                    oStr = d.ToString("0.0000E+0");
                  }
                else if (d >= 1e7)
                  {
                    oStr = d.ToString("00000000");
                  }
                else if (d >= 1e6)
                  {
                    oStr = d.ToString("0000000.0");
                  }
                else if (d >= 1e5)
                  {
                    oStr = d.ToString("000000.00");
                  }
                else if (d >= 1e4)
                  {
                    oStr = d.ToString("00000.000");
                  }
                else if (d >= 1e3)
                  {
                    oStr = d.ToString("0000.0000");
                  }
                else if (d >= 1e2)
                  {
                    oStr = d.ToString("000.00000");
                  }
                else if (d >= 1e1)
                  {
                    oStr = d.ToString("00.000000");
                  }
                else if (d >= 1.0e-3)
                  {
                    oStr = d.ToString("0.0000000");
                  }
                else if (d >= 1.0e-9)
                  {
                    oStr = d.ToString("0.0000E-0");
                  }
                else
                  {
                    oStr = d.ToString("0.000E-00");

                  }
              }
            return oStr;
          }
        /// <summary>
        /// Returns a string that has the appropriate number of digits following or prior 
        /// to the decimal point, depending on the absolute value of the supplied number.
        /// </summary>
        /// <param name="d">the double value to be converted to a string</param>
        /// <returns> the string version of the formatted double </returns>
        private static string get_Short_String(double d)
          {
            string oStr;
            if (Double.IsNaN(d) || Double.IsInfinity(d)) 
              {
                return ("    N/A    ");
              }
            // Zero is handled on its own because none of the magnitude bands below includes it.
            // Its padding differs from the zero string returned by get_Full_String.
            if (d == 0.0)
              {
                return ("      0");
              }
            if (d < 0.0)
              {
                // The magnitude is formatted and the '-' is prefixed by hand, so each band uses
                // the same digit pattern for both signs. The leading spaces in the bands below 1e5
                // pad the text toward a common column width before the zeros are stripped.
                d = d * (-1.0);
                if (d >= 1e10)
                  {
                    oStr = "-" + d.ToString("0.000E+00");
                  }
                else if (d >= 1e8)
                  {
                    oStr = "-" + d.ToString("0.000E+0");
                  }
                else if (d >= 1e7)
                  {
                    oStr = "-" + d.ToString("00000000");
                  }
                else if (d >= 1e6)
                  {
                    oStr = "-" + d.ToString("0000000");
                  }
                else if (d >= 1e5)
                  {
                    oStr = "-" + d.ToString("000000");
                  }
                else if (d >= 1e4)
                  {
                    oStr = "  -" + d.ToString("00000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e3)
                  {
                    oStr = "   -" + d.ToString("0000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e2)
                  {
                    oStr = "    -" + d.ToString("000.0");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e1)
                  {
                    oStr = "    -" + d.ToString("00.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.1) 
                  {
                    oStr = "    -" + d.ToString("0.000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.01)
                  {
                    oStr = "   -" + d.ToString("0.0000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-3)
                  {
                    oStr = "  -" + d.ToString("0.00000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-9)
                  {
                    oStr = "-" + d.ToString("0.000E-0");
                  }
                else
                  {
                    oStr = "-" + d.ToString("0.00E-00");
                  }
              }
            else
              {
                // Each band fixes the count of significant digits by magnitude. From 1e-3 to 1e8
                // the text is fixed-point, and outside that range it switches to exponent
                // notation.
                if (d >= 1e10)
                  {
                    oStr = d.ToString("0.000E+00");
                  }
                else if (d >= 1e8)
                  {
                    oStr = d.ToString("0.000E+0");
                  }
                else if (d >= 1e7)
                  {
                    oStr = d.ToString("00000000");
                  }
                else if (d >= 1e6)
                  {
                    oStr = d.ToString("0000000");
                  }
                else if (d >= 1e5)
                  {
                    oStr = d.ToString("000000");
                  }
                else if (d >= 1e4)
                  {
                    // The leading spaces right-align mid-range values in table columns. For
                    // example, 12.5 becomes "     12.50" before stripping and "     12.5" after
                    // it.
                    oStr = " " + d.ToString("00000");
                  }
                else if (d >= 1e3)
                  {
                    // This band has no decimal places and no '.', so stripping zeros would change
                    // nothing and is skipped.
                    oStr = "  " + d.ToString("0000");
                  }
                else if (d >= 1e2)
                  {
                    oStr = "   " + d.ToString("000.0");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e1)
                  {
                    oStr = "     " + d.ToString("00.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.1)
                  {
                    oStr = "      " + d.ToString("0.000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.01)
                  {
                    oStr = "     " + d.ToString("0.0000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-3)
                  {
                    oStr = "    " + d.ToString("0.00000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-9)
                  {
                    oStr = d.ToString("0.0000E-0");
                  }
                else
                  {
                    oStr = d.ToString("0.000E-00");
                  }
              }
            return oStr;
          }

        /// <summary>
        /// Get rid of trailing zeros
        /// </summary>
        /// <param name="nStr">number string</param>
        /// <returns>string</returns>
        private static string strip_Zeros(string nStr)
          {
            if (nStr.IndexOf('.') == -1) return nStr;
            // Trailing zeros are only removed when a '.' is present, so whole numbers such as
            // "10000" keep their zeros. A dangling '.' is dropped afterwards, so "  12.00" becomes
            // "  12" and "  12.50" becomes "  12.5". Leading padding is never touched.
            while (nStr.Length > 1 && nStr.Substring(nStr.Length-1) == "0")
              nStr = nStr.TrimEnd('0');
            if (nStr.Substring(nStr.Length-1) == ".") nStr = nStr.TrimEnd('.');
            return nStr;
          }

        ///<summary>
        /// Returns a confidence coefficient as a string.
        ///</summary>
        /// <param name="ConfCoef">the confidence coefficient argument as a floating-point number</param>
        /// <returns> String </returns>
        public static string get_Confidence_Coefficient_String(double ConfCoef)
          {
            string oStr = "";
            // The input must lie strictly between 0 and 1. Values just inside the limits are
            // clamped to the extreme displayable percentages.
            if (ConfCoef <= 0.0 || ConfCoef >= 1.0)
              return ("    N/A    ");
            if (ConfCoef < 0.0001)
              return (" 0.01");
            if (ConfCoef > 0.9999)
              return ("99.99");
            // Percentages below 10 get one more leading space, so single-digit and two-digit
            // values line up.
            if (ConfCoef < 0.1)
              oStr = " ";
            // The percentage is printed with 0, 1 or 2 decimals, whichever is the fewest that show
            // it. The 1e-5 tolerance absorbs tiny representation error above a whole or tenth
            // value. For example, 0.95 gives "   95", 0.975 gives " 97.5" and 0.05 gives "    5".
            double temp = 100.0 * ConfCoef;
            double test = temp - (int)temp;
            if (Math.Abs(test) < 0.00001)
              oStr += "   " + temp.ToString("F0");
            else if (Math.Abs(10.0 * test - (int)(10.0 * test)) < 0.00001)
              oStr += " " + temp.ToString("F1");
            else
              oStr += temp.ToString("F2");
            return oStr;
          }
        ///<summary>
        /// Returns a confidence coefficient inverse 
        /// (1 - confidence cofficient) as a string.
        ///</summary>
        /// <param name="ConfCoef">the confidence coefficient argument as a floating-point number</param>
        /// <returns> String </returns>
        public static string get_Confidence_Coefficient_Inverse_String(double ConfCoef)
          {
            string oStr = "";
            // The complement is formatted, for example as a significance level. Zero-padded
            // patterns keep two integer digits, so 0.95 gives "05" and 0.975 gives "02.5".
            ConfCoef = 1.0 - ConfCoef;
            if (ConfCoef <= 0.0 || ConfCoef >= 1.0)
              return ("    N/A    ");
            if (ConfCoef < 0.0001)
              return ("0.01");
            if (ConfCoef > 0.9999)
              return ("99.99");
            double temp = 100.0 * ConfCoef;
            double test = temp - (int)temp;
            if (Math.Abs(test) < 0.00001)
              oStr += temp.ToString("00");
            else if (Math.Abs(10.0 * test - (int)(10.0 * test)) < 0.00001)
              oStr += temp.ToString("00.0");
            else
              oStr += temp.ToString("00.00");
            return oStr;
          }
        ///<summary>
        /// Returns a coverage as a string.
        ///</summary>
        /// <param name="Coverage">the coverage as a floating-point number</param>
        /// <returns> String </returns>
        public static string get_Coverage_String(double Coverage)
          {
            string oStr = "";
            // The range rules and the decimal choice are the same as for the confidence
            // coefficient, but without column padding. Only a single leading space is added, so
            // 0.9 gives " 90".
            if (Coverage <= 0.0 || Coverage >= 1.0)
              return (" N/A");
            if (Coverage < 0.0001)
              return (" 0.001");
            if (Coverage > 0.9999)
              return (" 99.99");
            double temp = 100.0 * Coverage;
            double test = temp - (int)temp;
            if (Math.Abs(test) < 0.00001)
              oStr = temp.ToString("F0");
            else if (Math.Abs(10.0 * test - (int)(10.0 * test)) < 0.00001)
              oStr = temp.ToString("F1");
            else
              oStr = temp.ToString("F2");
            return " " + oStr;
          }
        /// <summary>
        /// Returns a string of the current date and time
        /// </summary>
        /// <returns>String</returns>
        public static string get_Date_Time_String()
          {
            // Uses local time and the current culture's default format, so the text depends on
            // machine settings.
            DateTime dt = System.DateTime.Now;
            string dtStr = dt.ToString();
            return dtStr;
          }
        ///<summary>
        /// Returns a string version of the argument visually compatible
        /// with SCOUT named parameters, etc.  If the path is not excessively long,
        /// it is returned essentially unchanged.  The official SCOUT convention is to
        /// shorten the filenames in file paths if they are longer that 14 characters.
        ///</summary>
        /// <param name="FileStr">a string value (presumably a path to a file)</param>
        /// <returns> the string version of the argument </returns>
        /// <seealso cref="SForm.get_Shortened_Title"/>
        public static string get_Display_Filename(string FileStr)
          {
            string posStr = FileStr.Trim();
            string charStr;
            int aLen = 0, filenameIndex = posStr.Length-1;
            string fileExt = "";
            string dir_Name = "";
            // Walks back to the last backslash and keeps only the part after it. With no
            // backslash, the whole trimmed string is kept.
            do
              {
                charStr = posStr.Substring(filenameIndex , 1);
                if (charStr == "\\")
                  {
                    filenameIndex++;
                    posStr = posStr.Substring(filenameIndex, aLen);
                    break;
                  }
                aLen++;
                filenameIndex--;
              }
            while (filenameIndex >=0 );

            aLen = 0;
            filenameIndex = posStr.Length - 1;
            // Collects the characters after the last '.' into fileExt, with aLen holding their
            // count. With no '.', fileExt ends up as the whole name and filenameIndex ends at -1.
            do
              {
                charStr = posStr.Substring(filenameIndex, 1);
                if (charStr == ".")
                  {
                    break;
                  }
                else
                  {
                    fileExt = charStr + fileExt;
                  }
                aLen++;
                filenameIndex--;
              }
            while (filenameIndex >= 0);
            // Extensions longer than 4 characters are cut to their first 3 characters, '~' and the
            // last character. For example, "backup" becomes "bac~p".
            if (filenameIndex > 0 && aLen > 4)
              {
                fileExt = fileExt.Substring(0, 3) + "~" + fileExt.Substring(fileExt.Length - 1, 1);
              }
            else if (filenameIndex == 0 && aLen > 14)
              {
                fileExt = fileExt.Substring(0, 12) + "~" + fileExt.Substring(fileExt.Length - 1, 1);
              }
            // When nothing remains before the '.', or there is no '.', only fileExt is returned,
            // or "N/A" when fileExt is empty.
            if (filenameIndex > 0)
              {
                posStr = posStr.Substring(0, filenameIndex);
              }
            else
              {
                if (fileExt != "")
                  {
                    return fileExt;
                  }
                else
                    return "N/A";
              }
            int pLen = posStr.Length;
            // A long stem keeps 6 leading characters, '~' and its last 3 when there is an
            // extension. Without an extension it keeps 10 leading characters, '~' and its last 3.
            if (pLen > 10 && aLen > 0)
              {
                posStr = posStr.Substring(0, 6) + "~" + posStr.Substring(pLen - 3);
              }
            else if (pLen > 14)
              {
                posStr = posStr.Substring(0, 10) + "~" + posStr.Substring(pLen - 3);
              }
            if (aLen > 0)
              {
                dir_Name = posStr + "." + fileExt;
              }
            else
              {
                dir_Name = posStr;
              }

            return dir_Name;
          }
        ///<summary>
        /// Returns a shortened version of the argument title (if it has 
        /// 41 characters or more).
        ///</summary>
        /// <param name="title">a string value</param>
        /// <returns> the string version of the argument </returns>
        /// <seealso cref="SForm.get_Display_Filename"/>
        public static string get_Shortened_Title(string title)
          {
            int sp = 40;
            string sptitle = "";
            title = title.Trim();
            // Titles of 40 characters or fewer are returned unchanged.
            if (title.Length < 41) return title;
            // Searches backward from index 40 for a space so the cut falls between words. The
            // search stops at index 20, so a title with no space there is cut at 20 characters. "
            // ..." is appended either way.
            do
              {
                if (title.Substring(sp,1) == " ")
                  break;
                sp--;
              }
            while (sp > 20);
            sptitle = title.Substring(0,sp) + " ...";
            return sptitle;
          }
        ///<summary>
        /// Returns a shortened version of the argument title (if it has 
        /// 75 characters or more).
        ///</summary>
        /// <param name="title">a string value</param>
        /// <returns> the string version of the argument </returns>
        /// <seealso cref="SForm.get_Display_Filename"/>
        public static string get_Shortened_Twoline_Title(string title)
          {
            int sp = 74;
            string sptitle = "";
            title = title.Trim();
            // Titles of up to 74 characters are returned unchanged.
            if (title.Length < 75) return title;
            do
              {
                if (title.Substring(sp,1) == " ")
                  break;
                sp--;
              }
            while (sp > 50);
            sptitle = title.Substring(0,sp) + " ...";
            return sptitle;
          }
        /// <summary>
        /// A string derived from oldName by replacing its last character.
        /// If the last character of oldName is below 'z', it is replaced
        /// by c, otherwise it is replaced by 'a' followed by c.
        /// </summary>
        /// <param name="c">a character</param>
        /// <param name="oldName">a string value</param>
        /// <returns> string </returns>
        public static string get_Modified_Name(char c, string oldName)
          {
            // oldName must be non-empty, otherwise indexing the last character throws. A last
            // character of 'z' or above makes the name one character longer.
            int last = oldName.Length;
            char lChar = oldName[last-1];
            string nwName;
            if (lChar < 'z')
              {
                nwName = oldName.Substring(0,last-1) + c;
              }
            else
              {
                nwName = oldName.Substring(0,last-1) + 'a' + c;
              }
            return nwName;
          }
        /// <summary>
        /// Return string array of numbers of observations in sequence.
        /// </summary>
        /// <param name="n">the desired number of strings in the array</param>
        /// <returns>string[]</returns>
        public static string[] get_Ordered_Observation_String(int n)
          {
            // Fewer than 2 observations gives null, not an empty array, so callers must check for
            // null.
            if (n < 2) return null;
            string[] oStr = new string[n];
            for (int k = 0; k < n; k++)
                oStr[k] = (k+1).ToString();
            return oStr;
          }
        /// <summary>
        /// Parse observations
        /// </summary>
        /// <param name="n">number of observations</param>
        /// <param name="size">batch size</param>
        /// <param name="round">round</param>
        /// <param name="hVec">history</param>
        /// <param name="numObs">observations in round</param>
        /// <param name="obsVec">observation vector</param>
        public static void Parse_Observations(int n, int size, int round, int[] hVec, out int numObs, out int[] obsVec)
          {
            int i, Start, End;

            // Rounds are zero-based batches of hVec. For example, n=12, size=5, round=2 gives
            // Start 10 and End clamped to 12, so numObs is 2.
            Start = round*size;
            End = round*size + size;

            // see if run is at an end
            if (Start >= n)
              {
                numObs = 0;
                obsVec = null;
                return;
              }

            if (End > n) End = n;

            numObs = 0;
            obsVec = new int[End-Start];
            for (i = Start; i < End; i ++)
              {
                obsVec[numObs] = hVec[i];
                numObs ++;
              }
          }
        /// <summary>
        /// Return observation string vector
        /// </summary>
        /// <param name="n">number of observations</param>
        /// <returns>string[]</returns>
        public static string[] get_Observation_String_Vector(int n)
          {
            // Unlike get_Ordered_Observation_String, this accepts any n and gives an empty array
            // for 0. A negative n throws.
            string[] oStr = new string[n];
            int i, j;
            for (i = 0; i < n; i ++)
              {
                j = i + 1;
                oStr[i] = j.ToString();
              }
            return oStr;
          }
        /// <summary>
        /// Return observation string
        /// </summary>
        /// <param name="n">number of observations</param>
        /// <param name="obsVec">vector of observations</param>
        /// <returns>string</returns>
        public static string get_Observation_String(int n, int[] obsVec)
          {
            int i,j;
            string oStr = "";
            for (i = 0; i < n; i ++)
              {
                // Indices in obsVec are zero-based and shown one-based. Numbers below 10000 are
                // padded to a width of 9, so {4, 11} gives "        5,       12". Larger numbers
                // are not padded.
                j = obsVec[i] + 1;
                if (j < 10)
                  {
                    oStr += "        ";
                  }
                else if (j < 100)
                  {
                    oStr += "      ";
                  }
                else if (j < 1000)
                  {
                    oStr += "    ";
                  }
                else if (j < 10000)
                  {
                    oStr += "  ";
                  }
                oStr += j.ToString();
                if (i < n-1) oStr += ",";
              }
            return oStr;
          }
        /// <summary>
        /// Return number string with proper ending
        /// </summary>
        /// <param name="number">number to convert</param>
        /// <returns>string</returns>
        public static string get_Proper_String(int number)
          {
            // The suffix is chosen from the absolute value, and the sign is kept, so -2 gives
            // "-2nd" and 0 gives "0th".
            if (Math.Abs(number) == 1) return number.ToString() + "st";
            if (Math.Abs(number) == 2) return number.ToString() + "nd";
            if (Math.Abs(number) == 3) return number.ToString() + "rd";
            if (Math.Abs(number) < 21) return number.ToString() + "th";
            // Numbers ending in 11 to 13 take "th" even above 100: 112 gives "112th" but 121 gives
            // "121st".
            int number100 = Math.Abs(number) % 100;
            if (number100 > 10 && number100 < 14) return number.ToString() + "th";
            int number10 = Math.Abs(number) % 10;
            if (number10 == 1) return number.ToString() + "st";
            if (number10 == 2) return number.ToString() + "nd";
            if (number10 == 3) return number.ToString() + "rd";
            return number.ToString() + "th";
          }
        /// <summary>
        /// Error string for ellipse generation
        /// </summary>
        /// <param name="E_Code">error code</param>
        /// <returns>string</returns>
        public static string get_Ellipse_Error_String(int E_Code)
          {
            // Any code below 14 is reported as an extreme data situation. Every code of 14 or
            // above is blamed on KM statistics.
            if (E_Code < 14)
                return "No contours were generated for selected X and Y variables due to extreme data situations!";
            else
                return "No contours were generated for selected X and Y variables because KM statistics could not be computed!";
          }

        /// <summary>
        /// Error string for PCA ellipse generation
        /// </summary>
        /// <param name="E_Code">error code</param>
        /// <param name="typeStr">type of contour</param>
        /// <returns>string</returns>
        public static string get_PCA_Ellipse_Error_String(int E_Code, string typeStr)
          {
            string oStr = "No "+typeStr+" contour was generated for the selected X and Y variables ";
            string eStr = "due to extreme data situations!";

            // Only code 14 exactly changes the reason. Every other code keeps the extreme-data
            // text.
            switch (E_Code)
              {
                case 14 : eStr  = "because KM statistics could not be computed!";
                          break;
              }
            return oStr + eStr;
          }
        /// <summary>
        /// Error message involving a particular grouping
        /// </summary>
        /// <param name="E_Code">error code</param>
        /// <param name="typeStr">type of contour</param>
        /// <param name="group">name of group</param>
        /// <returns>string</returns>
        public static string get_PCA_Ellipse_Error_String(int E_Code, string typeStr, string group)
          {
            return "No "+typeStr+" contour was generated for the selected X and Y variables from Group "+group+" due to extreme data situations!";
          }

        ///<summary>
        /// Format the number for F3.
        ///</summary>
        /// <param name="value">the value</param>
        /// <returns> String </returns>
        public static string get_Format_F3_String(double value)
          {
            // Only NaN is mapped to "N/A". Infinities and large values are formatted as they are.
            if (Double.IsNaN(value))
                return "N/A";
            else
                return value.ToString("F3").Trim();
          }
        ///<summary>
        /// Format the number for F4.
        ///</summary>
        /// <param name="value">the value</param>
        /// <returns> String </returns>
        public static string get_Format_F4_String(double value)
          {
            if (Double.IsNaN(value))
                return "N/A";
            else
                return value.ToString("F4").Trim();
          }
        ///<summary>
        /// Format the number for F1.
        ///</summary>
        /// <param name="value">the value</param>
        /// <returns> String </returns>
        public static string get_F1_String(double value)
          {
            // Values whose magnitude is 1000 or more, infinities included, give "N/A", keeping
            // these strings short.
            if (Double.IsNaN(value) || Math.Abs(value) >= 1000.0)
                return "N/A";
            else
                return value.ToString("F1").Trim();
          }
        ///<summary>
        /// Format the number for F2.
        ///</summary>
        /// <param name="value">the value</param>
        /// <returns> String </returns>
        public static string get_F2_String(double value)
          {
            if (Double.IsNaN(value) || Math.Abs(value) >= 1000.0)
                return "N/A";
            else
                return value.ToString("F2").Trim();
          }
        ///<summary>
        /// Format the number for F3.
        ///</summary>
        /// <param name="value">the value</param>
        /// <returns> String </returns>
        public static string get_F3_String(double value)
          {
            if (Double.IsNaN(value) || Math.Abs(value) >= 1000.0)
                return "N/A";
            else
                return value.ToString("F3").Trim();
          }
        ///<summary>
        /// Format the number for F4.
        ///</summary>
        /// <param name="value">the value</param>
        /// <returns> String </returns>
        public static string get_F4_String(double value)
          {
            if (Double.IsNaN(value) || Math.Abs(value) >= 1000.0)
                return "N/A";
            else
                return value.ToString("F4").Trim();
          }
        /// <summary>
        /// Boolean value indicating if a string is a multi-line string.
        /// </summary>
        /// <param name="Astr">a string</param>
        /// <returns>bool</returns>
        public static bool isMultilineString(string Astr)
          {
            // The comparison is > 0, so a line break at position 0 alone does not count as
            // multiline. A null argument throws.
            if (Astr.IndexOf("\r\n") > 0) return true;
            return false;
          }
        private static string get_Lorvetia_String(double d)
          {
            string oStr;
            if (Double.IsNaN(d) || Double.IsInfinity(d)) 
              {
                return ("    N/A    ");
              }
            if (d == 0.0)
              {
                return ("0");
              }
            if (d < 0.0)
              {
                d = d * (-1.0);
                if (d >= 1e10)
                  {
                    oStr = "-" + d.ToString("0.00E+00");
                  }
                else if (d >= 1e5)
                  {
                    oStr = "-" + d.ToString("0.00E+0");
                  }
                else if (d >= 1e4)
                  {
                    oStr = "-" + d.ToString("00000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e3)
                  {
                    oStr = "-" + d.ToString("0000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e2)
                  {
                    oStr = "-" + d.ToString("000.0");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e1)
                  {
                    oStr = "-" + d.ToString("00.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.1) 
                  {
                    oStr = "-" + d.ToString("0.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.01)
                  {
                    oStr = "-" + d.ToString("0.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-3)
                  {
                    oStr = "-" + d.ToString("0.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-9)
                  {
                    oStr = "-" + d.ToString("0.00E-0");
                  }
                else
                  {
                    oStr = "-" + d.ToString("0.00E-00");
                  }
              }
            else
              {
                if (d >= 1e10)
                  {
                    oStr = d.ToString("0.00E+00");
                  }
                else if (d >= 1e5)
                  {
                    oStr = d.ToString("0.00E+0");
                  }
                else if (d >= 1e4)
                  {
                    oStr = d.ToString("00000");
                  }
                else if (d >= 1e3)
                  {
                    oStr = d.ToString("0000");
                  }
                else if (d >= 1e2)
                  {
                    oStr = d.ToString("000.0");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1e1)
                  {
                    oStr = d.ToString("00.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.1)
                  {
                    oStr = d.ToString("0.00");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 0.01)
                  {
                    oStr = d.ToString("0.000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-3)
                  {
                    oStr = d.ToString("0.0000");
                    oStr = strip_Zeros(oStr);
                  }
                else if (d >= 1.0e-9)
                  {
                    oStr = d.ToString("0.00E-0");
                  }
                else
                  {
                    oStr = d.ToString("0.00E-00");
                  }
              }
            return oStr;
          }
        /// <summary>
        /// Return update QQ/ROS string
        /// </summary>
        /// <param name="Update_Code">update code</param>
        /// <returns>string</returns>
        public static string Get_Update_String(int Update_Code)
          {
            string upStr = "";
            // Codes 1 to 6 name how non-detects were replaced in a plot drawn in red. Any other
            // code gives the fixed "Mistake Has Been Made" text.
            switch(Update_Code)
              {
                case 1 : upStr = "NDs = Detection Limit in Red";
                         break;
                case 2 : upStr = "NDs = Normal ROS Estimates in Red";
                         break;
                case 3 : upStr = "NDs = Gamma ROS Estimates in Red";
                         break;
                case 4 : upStr = "NDs = Lognormal ROS Est. in Red";
                         break;
                case 5 : upStr = "NDs = 1/2 Detection Limit in Red";
                break;
                case 6 : upStr = "NDs = Zero Value in Red";
                break;
                default: upStr = "Mistake Has Been Made";
						 break;
              }
            return upStr;
          }
        /// <summary>
        /// Return update QQ/ROS string larger points
        /// </summary>
        /// <param name="Update_Code">update code</param>
        /// <returns>string</returns>
        public static string Get_Update_String_Larger_Points(int Update_Code)
          {
            string upStr = "";
            // Codes 1 to 6 are the same as in Get_Update_String, for plots that mark non-detects
            // with larger points.
            switch(Update_Code)
              {
                case 1 : upStr = "NDs = Detection Limit in Larger Points";
                         break;
                case 2 : upStr = "NDs = Normal ROS Est. in Larger Points";
                         break;
                case 3 : upStr = "NDs = Gamma ROS Est. in Larger Points";
                         break;
                case 4 : upStr = "NDs = Lognormal ROS Est. in Larger Points";
                         break;
                case 5 : upStr = "NDs = 1/2 Detection Limit in Larger Points";
                         break;
                case 6 : upStr = "NDs = Zero Value in Larger Points";
                         break;
                default: upStr = "Mistake Has Been Made";
						 break;
              }
            return upStr;
          }
        /// <summary>
        /// Return update missing data string
        /// </summary>
        /// <param name="Update_Code">update code</param>
        /// <returns>string</returns>
        public static string Get_MDs_Update_String(int Update_Code)
          {
            string upStr = "";
            // Codes 1 to 6 are the same as in Get_Update_String, worded for MDs obtained from the
            // replaced non-detects.
            switch(Update_Code)
              {
                case 1 : upStr = "MDs obtained using Detection Limit";
                         break;
                case 2 : upStr = "MDs obtained using Normal ROS Est.";
                         break;
                case 3 : upStr = "MDs obtained using Gamma ROS Est.";
                         break;
                case 4 : upStr = "MDs obtained using Lognormal ROS Est.";
                         break;
                case 5 : upStr = "MDs obtained using 1/2 Detection Limit";
                         break;
                case 6 : upStr = "MDs obtained using Zero Value for NDs";
                break;
                default: upStr = "Mistake Has Been Made";
                         break;
              }
            return upStr;
          }
        /// <summary>
        /// Return display string
        /// </summary>
        /// <param name="value">value to display</param>
        /// <returns>string</returns>
        public static string get_Display_String(double value)
          {
            // Uses the short table form with its column padding trimmed away.
            return (SForm.get_String(false,value).Trim());
          }

#endregion     

      }
  }
