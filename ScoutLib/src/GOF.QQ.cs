using System;

namespace ScoutLib
{
    /// <summary>
    /// Q-Q plot arrays and the straight-line fit through them. X holds the theoretical quantiles
    /// and Y the ordered data; the slope, intercept and correlation coefficient are those of the
    /// least-squares line of Y on X. Normal quantiles use Blom's positions (i - 0.375) / (n + 0.25);
    /// gamma quantiles and the arrays with nondetects are those of GOF_Exclude_NDs.
    /// </summary>
    public partial class GOF
    {
        #region Full data

        /// <summary>
        /// Normal quantiles at Blom's positions, in ascending order.
        /// </summary>
        public static double[] get_Full_QQ_Normal_X_Array(int n)
        {
            if (n < 1)
                return null;
            double[] x = new double[n];
            for (int i = 0; i < n; i++)
                x[i] = -Calc.Normal_Quantile((i + 1 - 0.375) / (n + 0.25));
            return x;
        }

        /// <summary>
        /// The data in ascending order.
        /// </summary>
        public static double[] get_Full_QQ_Normal_Y_Array(int n, double[] data)
        {
            return Transform.get_Ordered_Array(n, data);
        }

        public static double[] get_Full_QQ_X_Array(int n)
        {
            return get_Full_QQ_Normal_X_Array(n);
        }

        public static double[] get_Full_QQ_Y_Array(int n, double[] data)
        {
            return get_Full_QQ_Normal_Y_Array(n, data);
        }

        /// <summary>
        /// Same quantiles as the normal plot; the caller passes log-transformed data to the Y
        /// array.
        /// </summary>
        public static double[] get_Full_QQ_Log_X_Array(int n)
        {
            return get_Full_QQ_Normal_X_Array(n);
        }

        public static double[] get_Full_QQ_Log_Y_Array(int n, double[] log_data)
        {
            return get_Full_QQ_Normal_Y_Array(n, log_data);
        }

        /// <summary>
        /// Gamma quantiles at (i + 0.5) / n for the shape k* and scale mean / k* of the data.
        /// Null for fewer than 4 values, a value that is not positive, or constant data.
        /// </summary>
        public static double[] get_Full_QQ_Gamma_X_Array(int n, double[] data)
        {
            double[] x, y;
            get_Gamma_Plot(n, data, get_All_Detected(n), out x, out y);
            return x;
        }

        public static double[] get_Full_QQ_Gamma_Y_Array(int n, double[] data)
        {
            return Transform.get_Ordered_Array(n, data);
        }

        #endregion

        #region With nondetects

        /// <summary>
        /// Normal quantiles of the detected values at their positions among all n values;
        /// nondetects take up positions but are not plotted. Null for fewer than 4 detects.
        /// </summary>
        public static double[] get_WND_QQ_Normal_X_Array(int n, double[] data, double[] detects)
        {
            double[] x, y;
            get_Normal_Plot(n, data, detects, out x, out y);
            return x;
        }

        public static double[] get_WND_QQ_Normal_Y_Array(int n, double[] data, double[] detects)
        {
            double[] x, y;
            get_Normal_Plot(n, data, detects, out x, out y);
            return y;
        }

        /// <summary>
        /// As the normal arrays; the caller passes log-transformed data.
        /// </summary>
        public static double[] get_WND_QQ_Log_X_Array(int n, double[] log_data, double[] detects)
        {
            return get_WND_QQ_Normal_X_Array(n, log_data, detects);
        }

        public static double[] get_WND_QQ_Log_Y_Array(int n, double[] log_data, double[] detects)
        {
            return get_WND_QQ_Normal_Y_Array(n, log_data, detects);
        }

        /// <summary>
        /// Gamma quantiles of the detected values at their positions among all n values, with k*
        /// estimated from the detects. Null for fewer than 4 detects.
        /// </summary>
        public static double[] get_WND_QQ_Gamma_X_Array(int n, double[] data, double[] detects)
        {
            double[] x, y;
            get_Gamma_Plot(n, data, detects, out x, out y);
            return x;
        }

        public static double[] get_WND_QQ_Gamma_Y_Array(int n, double[] data, double[] detects)
        {
            double[] x, y;
            get_Gamma_Plot(n, data, detects, out x, out y);
            return y;
        }

        #endregion

        #region Slope, intercept and correlation

        public static double calc_Raw_QQ_Slope(int n, double[] data)
        {
            double slope, intercept, r;
            get_Fit(n, get_Full_QQ_Normal_X_Array(n), get_Full_QQ_Normal_Y_Array(n, data), out slope, out intercept, out r);
            return slope;
        }

        public static double calc_Raw_QQ_Intercept(int n, double[] data)
        {
            double slope, intercept, r;
            get_Fit(n, get_Full_QQ_Normal_X_Array(n), get_Full_QQ_Normal_Y_Array(n, data), out slope, out intercept, out r);
            return intercept;
        }

        public static double calc_Raw_QQ_Correlation_Coefficient(int n, double[] data)
        {
            double slope, intercept, r;
            get_Fit(n, get_Full_QQ_Normal_X_Array(n), get_Full_QQ_Normal_Y_Array(n, data), out slope, out intercept, out r);
            return r;
        }

        public static double calc_Gamma_QQ_Slope(int n, double[] data)
        {
            double slope, intercept, r;
            get_Fit(n, get_Full_QQ_Gamma_X_Array(n, data), get_Full_QQ_Gamma_Y_Array(n, data), out slope, out intercept, out r);
            return slope;
        }

        public static double calc_Gamma_QQ_Intercept(int n, double[] data)
        {
            double slope, intercept, r;
            get_Fit(n, get_Full_QQ_Gamma_X_Array(n, data), get_Full_QQ_Gamma_Y_Array(n, data), out slope, out intercept, out r);
            return intercept;
        }

        public static double calc_Gamma_QQ_Correlation_Coefficient(int n, double[] data)
        {
            double slope, intercept, r;
            get_Fit(n, get_Full_QQ_Gamma_X_Array(n, data), get_Full_QQ_Gamma_Y_Array(n, data), out slope, out intercept, out r);
            return r;
        }

        public static double calc_Normal_Correlation_Coefficient(int n, double[] data)
        {
            return calc_Raw_QQ_Correlation_Coefficient(n, data);
        }

        public static double calc_Gamma_Correlation_Coefficient(int n, double[] data)
        {
            return calc_Gamma_QQ_Correlation_Coefficient(n, data);
        }

        /// <summary>
        /// Normal Q-Q correlation of the logs of the data.
        /// </summary>
        public static double calc_Lognormal_Correlation_Coefficient(int n, double[] data)
        {
            double[] log_data = Transform.get_Log_Transformed_Array(n, data);
            if (log_data == null)
                return Double.NaN;
            return calc_Raw_QQ_Correlation_Coefficient(n, log_data);
        }

        // The four treatments of nondetects: left out (No_NDs), kept at their detection limit
        // (With_NDs), replaced by half of it (With_DL2), or replaced by ROS estimates (ROS).

        public static double calc_Normal_Correlation_Coefficient_No_NDs(int n, double[] data, double[] detects)
        {
            double[] detected = NDStat.get_Detection_Array(n, data, detects);
            return (detected == null) ? Double.NaN : calc_Normal_Correlation_Coefficient(detected.Length, detected);
        }

        public static double calc_Normal_Correlation_Coefficient_With_NDs(int n, double[] data, double[] detects)
        {
            return calc_Normal_Correlation_Coefficient(n, data);
        }

        public static double calc_Normal_Correlation_Coefficient_With_DL2(int n, double[] data, double[] detects)
        {
            double[] dl2 = Transform.get_DL_Over_2_Array(n, data, detects);
            return (dl2 == null) ? Double.NaN : calc_Normal_Correlation_Coefficient(n, dl2);
        }

        public static double calc_Normal_Correlation_Coefficient_ROS(int n, double[] data, double[] detects)
        {
            double[] ros = ROS.get_ROS_Normal_Estimated_Array(n, data, detects);
            return (ros == null) ? Double.NaN : calc_Normal_Correlation_Coefficient(n, ros);
        }

        public static double calc_Gamma_Correlation_Coefficient_No_NDs(int n, double[] data, double[] detects)
        {
            double[] detected = NDStat.get_Detection_Array(n, data, detects);
            return (detected == null) ? Double.NaN : calc_Gamma_Correlation_Coefficient(detected.Length, detected);
        }

        public static double calc_Gamma_Correlation_Coefficient_With_NDs(int n, double[] data, double[] detects)
        {
            return calc_Gamma_Correlation_Coefficient(n, data);
        }

        public static double calc_Gamma_Correlation_Coefficient_With_DL2(int n, double[] data, double[] detects)
        {
            double[] dl2 = Transform.get_DL_Over_2_Array(n, data, detects);
            return (dl2 == null) ? Double.NaN : calc_Gamma_Correlation_Coefficient(n, dl2);
        }

        public static double calc_Gamma_Correlation_Coefficient_ROS(int n, double[] data, double[] detects)
        {
            double[] ros = ROS.get_ROS_Gamma_Estimated_Array(n, CONSTANT.Default_Low_Gamma_ROS, data, detects);
            return (ros == null) ? Double.NaN : calc_Gamma_Correlation_Coefficient(n, ros);
        }

        public static double calc_Lognormal_Correlation_Coefficient_No_NDs(int n, double[] data, double[] detects)
        {
            double[] detected = NDStat.get_Detection_Array(n, data, detects);
            return (detected == null) ? Double.NaN : calc_Lognormal_Correlation_Coefficient(detected.Length, detected);
        }

        public static double calc_Lognormal_Correlation_Coefficient_With_NDs(int n, double[] data, double[] detects)
        {
            return calc_Lognormal_Correlation_Coefficient(n, data);
        }

        public static double calc_Lognormal_Correlation_Coefficient_With_DL2(int n, double[] data, double[] detects)
        {
            double[] dl2 = Transform.get_DL_Over_2_Array(n, data, detects);
            return (dl2 == null) ? Double.NaN : calc_Lognormal_Correlation_Coefficient(n, dl2);
        }

        public static double calc_Lognormal_Correlation_Coefficient_ROS(int n, double[] data, double[] detects)
        {
            double[] ros = ROS.get_ROS_Log_Estimated_Array(n, data, detects);
            return (ros == null) ? Double.NaN : calc_Lognormal_Correlation_Coefficient(n, ros);
        }

        #endregion

        #region Supporting routines

        private static double[] get_All_Detected(int n)
        {
            if (n < 1)
                return null;
            double[] detects = new double[n];
            for (int i = 0; i < n; i++)
                detects[i] = 1.0;
            return detects;
        }

        /// <summary>
        /// Sorts copies of the data and flags together (nondetects first among ties), as
        /// GOF_Exclude_NDs expects. False for missing arrays or a NaN.
        /// </summary>
        private static bool get_Ordered(int n, double[] data, double[] detects, out double[] ordered_data, out double[] ordered_detects)
        {
            ordered_data = ordered_detects = null;
            if (n < 1 || data == null || detects == null || data.Length < n || detects.Length < n)
                return false;
            ordered_data = new double[n];
            ordered_detects = new double[n];
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]) || Double.IsNaN(detects[i]))
                    return false;
                ordered_data[i] = data[i];
                ordered_detects[i] = detects[i];
            }
            Sort.dualsort(0, n - 1, ordered_data, ordered_detects);
            return true;
        }

        private static void get_Normal_Plot(int n, double[] data, double[] detects, out double[] x, out double[] y)
        {
            double[] ordered_data, ordered_detects;
            string[] obs;
            int nn;
            x = y = null;
            if (get_Ordered(n, data, detects, out ordered_data, out ordered_detects))
                GOF_Exclude_NDs.Normal(n, ordered_data, ordered_detects, new string[n], out nn, out x, out y, out obs);
        }

        private static void get_Gamma_Plot(int n, double[] data, double[] detects, out double[] x, out double[] y)
        {
            double[] ordered_data, ordered_detects;
            string[] obs;
            int nn;
            x = y = null;
            if (!get_Ordered(n, data, detects, out ordered_data, out ordered_detects))
                return;
            for (int i = 0; i < n; i++)
            {
                if (ordered_detects[i] == 1.0 && ordered_data[i] <= 0.0)
                    return;
            }
            GOF_Exclude_NDs.Gamma(n, ordered_data, ordered_detects, new string[n], out nn, out x, out y, out obs);
        }

        /// <summary>
        /// Least-squares line of y on x (OLS) and the correlation coefficient, slope * sd(x) / sd(y);
        /// NaN when either array is missing, shorter than n, holds a NaN, or n &lt; 2.
        /// </summary>
        private static void get_Fit(int n, double[] x, double[] y, out double slope, out double intercept, out double r)
        {
            slope = intercept = r = Double.NaN;
            if (x == null || y == null || n < 2 || x.Length < n || y.Length < n)
                return;
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(x[i]) || Double.IsNaN(y[i]))
                    return;
            }
            OLS.OLS_Slope_Intercept(n, x, y, out slope, out intercept);
            r = slope * GStat.calc_Standard_Deviation(n, x) / GStat.calc_Standard_Deviation(n, y);
        }

        #endregion
    }
}
