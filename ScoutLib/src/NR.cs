namespace ScoutLib
{
    /// <summary>
    /// Ordinary least-squares line y = intercept + slope * x, as OLS.OLS_Slope_Intercept fits it.
    /// </summary>
    public class NR
    {
        public static void Narains_Slope_Intercept(int n, double[] x, double[] y, out double Slope, out double Intercept)
        {
            OLS.OLS_Slope_Intercept(n, x, y, out Slope, out Intercept);
        }

        /// <summary>
        /// The same fit, as y = a + b * x.
        /// </summary>
        public static void bobfit(int n, double[] x, double[] y, out double a, out double b)
        {
            OLS.OLS_Slope_Intercept(n, x, y, out b, out a);
        }
    }
}
