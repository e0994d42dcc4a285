using System;

namespace ScoutLib
{
    /// <summary>
    /// Weight functions of squared Mahalanobis distances. REG holds the same rules for its
    /// leverage work, so each one is handed on there.
    /// </summary>
    public class Mah
    {
        /// <summary>
        /// 1 up to the cutoff, 0 beyond it.
        /// </summary>
        public static double[] get_MD_Classical_Weights(int n, double Max_MD, double[] MD)
        {
            return REG.get_Outlier_Classical_Weights(n, Max_MD, MD);
        }

        /// <summary>
        /// 1 inside d0cut, sqrt(d0cut / MD) beyond it.
        /// </summary>
        public static double[] get_MD_Huber_Weights(int n, double d0cut, double[] MD)
        {
            return REG.get_Outlier_Huber_Weights(n, d0cut, MD);
        }

        /// <summary>
        /// 1 inside d0cut, then exponential decay.
        /// </summary>
        public static double[] get_MD_PROP_Weights(int n, double d0cut, double[] MD)
        {
            return REG.get_Outlier_PROP_Weights(n, d0cut, MD);
        }

        /// <summary>
        /// 1 for the n - trim n smallest distances, 0 for the rest; null when a distance is NaN.
        /// </summary>
        public static double[] get_MD_MVT_Weights(int n, double trim, double[] MD)
        {
            return REG.get_Outlier_MVT_Weights(n, trim, MD);
        }

        /// <summary>
        /// MVT weights, except that a point within MaxMD is never trimmed.
        /// </summary>
        public static double[] get_MD_MVT_Weights_Not_Trimmed_Too_Much(int n, double trim, double MaxMD, double[] MD)
        {
            double[] wts = get_MD_MVT_Weights(n, trim, MD);
            if (wts == null)
                return null;
            for (int i = 0; i < n; i++)
                if (MD[i] <= MaxMD)
                    wts[i] = 1.0;
            return wts;
        }
    }
}
