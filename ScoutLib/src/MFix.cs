using System;

namespace ScoutLib
{
    public class MFix
    {
        /// <summary>
        /// Rounds away floating-point noise past the tenth decimal place, so that an R-square of
        /// -2e-17 shows as 0 and 0.99999999999998 as 1. NaN stays NaN.
        /// </summary>
        public static double fix_Double(double value)
        {
            return Math.Round(value, 10);
        }
    }
}
