using System;

namespace ScoutLib
{
    /// <summary>
    /// Land's H statistic for confidence limits on the lognormal mean. With y the logs, ybar their
    /// mean and s their standard deviation, the limit at level p for mu + sigma^2/2 is
    /// ybar + s^2/2 + s H / sqrt(n - 1), and H depends only on n, s and p.
    /// Source: Land C.E. (1971), Confidence intervals for linear functions of the normal mean and
    /// variance, Ann. Math. Statist. 42, 1187-1205; Land C.E. (1975), Tables of confidence limits
    /// for linear functions of the normal mean and variance, Selected Tables in Mathematical
    /// Statistics III, 385-419.
    /// </summary>
    public class H_Stat
    {
        /// <summary>
        /// H is computed from Land's exact (uniformly most powerful unbiased) test. For a trial
        /// limit theta, put z = y - theta, r = |z| and u = sum(z) / sqrt(n). Given r, u has density
        /// proportional to (r^2 - u^2)^((n-3)/2) exp(-sqrt(n) u / 2) on [-r, r], free of sigma.
        /// The limit is the theta at which P(U &lt;= u observed | r) = 1 - p; H follows from it.
        /// p above 0.5 gives an upper limit, below 0.5 a lower one. NaN unless n &gt;= 2, s &gt; 0 and
        /// 0 &lt; p &lt; 1.
        /// </summary>
        /// <param name="n">number of values</param>
        /// <param name="p">probability level, e.g. 0.95 for a 95% upper limit</param>
        /// <param name="sd">standard deviation of the log-transformed values</param>
        public static double calc_H_Value(int n, double p, double sd)
        {
            if (n < 2)
                return Double.NaN;
            if (Double.IsNaN(p) || p <= 0.0 || p >= 1.0)
                return Double.NaN;
            if (Double.IsNaN(sd) || Double.IsInfinity(sd) || sd <= 0.0)
                return Double.NaN;

            double target = 1.0 - p;
            double lo = -4.0, hi = 4.0;

            // The conditional probability falls as H (and the trial limit) rises, so widen the
            // bracket until it holds the target.
            while (get_Lower_Tail(n, sd, lo) < target)
            {
                hi = lo;
                lo *= 2.0;
                if (lo < -1.0e8)
                    return Double.NaN;
            }
            while (get_Lower_Tail(n, sd, hi) > target)
            {
                lo = hi;
                hi *= 2.0;
                if (hi > 1.0e8)
                    return Double.NaN;
            }

            for (int iter = 0; iter < 200 && (hi - lo) > 1.0e-10 * Math.Max(1.0, Math.Abs(lo)); iter++)
            {
                double mid = 0.5 * (lo + hi);
                if (get_Lower_Tail(n, sd, mid) > target)
                    lo = mid;
                else
                    hi = mid;
            }
            return 0.5 * (lo + hi);
        }

        /// <summary>
        /// P(U &lt;= u observed | r) for the trial limit given by H, with ybar = 0 and the sum of
        /// squares (n - 1) s^2. On the sphere |z| = r write u = r cos(phi); the density of phi on
        /// (0, pi) is proportional to sin(phi)^(n-2) exp(-a cos(phi)) with a = sqrt(n) r / 2, and
        /// u &lt;= u observed is phi &gt;= phi observed.
        /// </summary>
        private static double get_Lower_Tail(int n, double sd, double H)
        {
            double d = sd * sd / 2.0 + sd * H / Math.Sqrt(n - 1.0);
            double r = Math.Sqrt((n - 1.0) * sd * sd + n * d * d);
            double a = Math.Sqrt((double)n) * r / 2.0;
            double cosObs = -Math.Sqrt((double)n) * d / r;
            if (cosObs > 1.0) cosObs = 1.0;
            if (cosObs < -1.0) cosObs = -1.0;
            double phiObs = Math.Acos(cosObs);

            // The log density is unimodal with its mode in [pi/2, pi]; integrate where it is within
            // 60 of the mode, which holds all but a negligible part of the mass.
            double mode = Math.PI;
            if (n > 2)
            {
                double left = Math.PI / 2.0, right = Math.PI;
                for (int i = 0; i < 200; i++)
                {
                    double mid = 0.5 * (left + right);
                    if ((n - 2.0) / Math.Tan(mid) + a * Math.Sin(mid) > 0.0)
                        left = mid;
                    else
                        right = mid;
                }
                mode = 0.5 * (left + right);
            }
            double top = get_Log_Density(n, a, mode);
            double lower = get_Edge(n, a, mode, 0.0, top - 60.0);
            double upper = get_Edge(n, a, mode, Math.PI, top - 60.0);

            double total = get_Simpson(n, a, top, lower, upper);
            if (phiObs >= upper)
                return 0.0;
            if (phiObs <= lower)
                return 1.0;
            return get_Simpson(n, a, top, phiObs, upper) / total;
        }

        private static double get_Log_Density(int n, double a, double phi)
        {
            double s = Math.Sin(phi);
            if (n > 2)
            {
                if (s <= 0.0)
                    return Double.NegativeInfinity;
                return (n - 2.0) * Math.Log(s) - a * Math.Cos(phi);
            }
            return -a * Math.Cos(phi);
        }

        /// <summary>
        /// Point between the mode and the end at which the log density falls to level, or the
        /// end itself when it stays above.
        /// </summary>
        private static double get_Edge(int n, double a, double mode, double end, double level)
        {
            if (get_Log_Density(n, a, end) >= level)
                return end;
            double inside = mode, outside = end;
            for (int i = 0; i < 200; i++)
            {
                double mid = 0.5 * (inside + outside);
                if (get_Log_Density(n, a, mid) >= level)
                    inside = mid;
                else
                    outside = mid;
            }
            return 0.5 * (inside + outside);
        }

        private static double get_Simpson(int n, double a, double top, double from, double to)
        {
            const int steps = 2000;
            double h = (to - from) / steps;
            double sum = 0.0;
            for (int i = 0; i <= steps; i++)
            {
                double w = (i == 0 || i == steps) ? 1.0 : ((i % 2 == 1) ? 4.0 : 2.0);
                sum += w * Math.Exp(get_Log_Density(n, a, from + i * h) - top);
            }
            return sum * h / 3.0;
        }
    }
}
