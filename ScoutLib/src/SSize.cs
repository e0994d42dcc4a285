/*
 * Converts test settings (error rates or a confidence level, a difference Delta, and a standard
 * deviation or a base proportion) into a whole-number sample size, mostly from closed-form
 * formulas built on standard normal quantiles from Calc.Normal_Quantile. The t-test, sign, WSR,
 * WMW and WRS-MARSSIM methods come in single-side and double-sided pairs: the double-sided form
 * uses the quantile at 1 - Alpha/2 instead of 1 - Alpha. Each method is static and independent;
 * the only shared state is the constant fudge. The two tolerance methods instead search for, or
 * approximate, the smallest count meeting a confidence level for a given proportion and mm.
 */
using System;

namespace ScoutLib
{
    public class SSize
    {
        /// <summary>
        /// Added before the (int) cast, which truncates, so a positive result becomes floor(x)+1:
        /// 15.37 becomes 16, and an exact 15.0 also becomes 16.
        /// </summary>
        private static double fudge = 1.0;

        public static int calc_Mean_Sample_Size(double ConfCoef, double Delta, double Stdv)
        {
            double alpha, z_alpha, n;

            // Converts a confidence coefficient to a two-sided quantile. For example, ConfCoef
            // 0.95 gives alpha 0.05 and the quantile at 0.975, about 1.96. With Stdv/Delta = 2, n
            // = 3.84*4 + 1.92 + 1 = 18.29, so the method returns 18.
            alpha = 1.0 - ConfCoef;
            z_alpha = Calc.Normal_Quantile(1 - alpha / 2.0);
            n = Math.Pow(z_alpha, 2.0) * Math.Pow((Stdv / Delta), 2.0) + Math.Pow(z_alpha, 2.0) / 2.0 + fudge;
            return (int)n;
        }

        public static int calc_Single_Sample_t_Test_Single_Side(double Alpha, double Beta, double Delta, double Stdv)
        {
            double z_1_m_alpha, z_1_m_beta, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            // With Alpha 0.05 (1.645) and Beta 0.2 (0.842), the summed quantile is 2.487, and its
            // square is 6.18. With Stdv equal to Delta, n = 6.18 + 1.35 + 1 = 8.54, so the method
            // returns 8.
            n = Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) * Math.Pow((Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha, 2.0) / 2.0 + fudge;
            return (int)n;
        }

        public static int calc_Single_Sample_t_Test_Double_Sided(double Alpha, double Beta, double Delta, double Stdv)
        {
            double z_1_m_alpha2, z_1_m_beta, n;
            z_1_m_alpha2 = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            n = Math.Pow((z_1_m_alpha2 + z_1_m_beta), 2.0) * Math.Pow((Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha2, 2.0) / 2.0 + fudge;
            return (int)n;
        }

        public static int calc_Single_Sample_Proportion_Form_1(double Alpha, double Beta, double Delta, double P0, out Boolean Flag)
        {
            double z_1_m_alpha, z_1_m_beta, temp1, temp2, n;
            // The alternative proportion lies above P0. If P0 + Delta passes 1, it is clamped to
            // 1, Delta shrinks to the gap actually available, and Flag reports that the requested
            // Delta could not be used. For example, P0 0.9 and Delta 0.2 give p1 1.0, Delta 0.1
            // and a zero temp2 term.
            double p1 = P0 + Delta;
            Flag = true;

            if (p1 > 1.0)
            {
                p1 = 1.0;
                Delta = p1 - P0;
                Flag = false;
            }
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);

            temp1 = z_1_m_alpha * Math.Sqrt(P0 * (1.0 - P0));
            temp2 = z_1_m_beta * Math.Sqrt(p1 * (1.0 - p1));

            n = Math.Pow(((temp1 + temp2) / Delta), 2.0) + fudge;
            return (int)n;
        }

        public static int calc_Single_Sample_Proportion_Form_2(double Alpha, double Beta, double Delta, double P0, out Boolean Flag)
        {
            double z_1_m_alpha, z_1_m_beta, temp1, temp2, n, p1;
            // This is the mirror of Form_1 for an alternative below P0. Clamping p1 to 0 leaves P0
            // as the usable gap.
            p1 = P0 - Delta;
            Flag = true;
            if (p1 < 0.0)
            {
                p1 = 0.0;
                Delta = P0;
                Flag = false;
            }
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            temp1 = z_1_m_alpha * Math.Sqrt(P0 * (1.0 - P0));
            temp2 = z_1_m_beta * Math.Sqrt(p1 * (1.0 - p1));

            n = Math.Pow(((temp1 + temp2) / Delta), 2.0) + fudge;
            return (int)n;
        }

        public static int calc_Single_Sample_Proportion_Form_3(double Alpha, double Beta, double Delta, double P0, out Boolean Flag_Low, out Boolean Flag_High, out Boolean Flag, out int N_Low, out int N_High)
        {
            double z_1_m_alpha, z_1_m_beta, temp1, temp2, pLow, pHigh, DeltaLow, DeltaHigh;

            // Both alternatives, P0 - Delta and P0 + Delta, are sized with the shared two-sided
            // temp1 term. Each side is clamped and flagged on its own, as in Forms 1 and 2.
            Flag_Low = Flag_High = true;
            pLow = P0 - Delta;
            pHigh = P0 + Delta;
            DeltaLow = DeltaHigh = Delta;
            if (pLow < 0.0)
            {
                pLow = 0.0;
                DeltaLow = P0;
                Flag_Low = false;
            }
            if (pHigh > 1.0)
            {
                pHigh = 1.0;
                DeltaHigh = pHigh - P0;
                Flag_High = false;
            }

            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            temp1 = z_1_m_alpha * Math.Sqrt(P0 * (1 - P0));
            temp2 = z_1_m_beta * Math.Sqrt(pLow * (1 - pLow));
            N_Low = (int)(Math.Pow((temp1 + temp2) / DeltaLow, 2.0) + fudge);
            temp2 = z_1_m_beta * Math.Sqrt(pHigh * (1 - pHigh));
            N_High = (int)(Math.Pow(((temp1 + temp2) / DeltaHigh), 2.0) + fudge);

            // When both sides fit inside [0,1], the larger count wins, and a tie returns N_High.
            // When only one side fits, that side's count is returned with Flag true, even if the
            // other side's count is larger. When neither fits, Flag is false and the larger count
            // is returned.
            if (Flag_Low && Flag_High)
            {
                if (N_Low > N_High)
                {
                    Flag = Flag_Low;
                    return N_Low;
                }
                else
                {
                    Flag = Flag_High;
                    return N_High;
                }
            }
            else if (Flag_Low)
            {
                Flag = true;
                return N_Low;
            }
            else if (Flag_High)
            {
                Flag = true;
                return N_High;
            }
            Flag = false;
            if (N_Low > N_High) { return N_Low; }
            return N_High;
        }

        public static int calc_Single_Sample_Sign_Test_Single_Side(double Alpha, double Beta, double Delta, double Stdv)
        {
            double z_1_m_alpha, z_1_m_beta, temp1, normal_prob, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            // The denominator 4*(Phi(Delta/Stdv) - 0.5)^2 shrinks as Delta/Stdv approaches 0, so n
            // grows quickly. For Delta/Stdv = 1, Phi is about 0.841, and the denominator is 0.466.
            // With Alpha 0.05 and Beta 0.2, n = 6.18/0.466 + 1 = 14.3, which returns 14.
            temp1 = Delta / Stdv;
            normal_prob = Calc.Normal_CDF(temp1);
            n = Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) / (4.0 * Math.Pow((normal_prob - 0.5), 2.0)) + fudge;
            return (int)n;
        }
        public static int calc_Single_Sample_Sign_Test_Double_Sided(double Alpha, double Beta, double Delta, double Stdv)
        {
            double z_1_m_alpha, z_1_m_beta, temp1, normal_prob, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            temp1 = Delta / Stdv;
            normal_prob = Calc.Normal_CDF(temp1);
            n = Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) / (4.0 * Math.Pow((normal_prob - 0.5), 2.0)) + fudge;
            return (int)n;
        }
        public static int calc_Single_Sample_WSR_Test_Single_Side(double Alpha, double Beta, double Delta, double Stdv)
        {
            double Arg, z_1_m_alpha, z_1_m_beta, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            Arg = (Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) * Math.Pow((Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha, 2.0) / 2.0);
            // The one-sample t-test expression is scaled by 1.16 before fudge is added.
            n = 1.16 * Arg + fudge;
            return (int)n;
        }
        public static int calc_Single_Sample_WSR_Test_Double_Sided(double Alpha, double Beta, double Delta, double Stdv)
        {
            double Arg, z_1_m_alpha2, z_1_m_beta, n;
            z_1_m_alpha2 = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            Arg = (Math.Pow((z_1_m_alpha2 + z_1_m_beta), 2.0) * Math.Pow((Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha2, 2.0) / 2.0);
            n = 1.16 * Arg + fudge;
            return (int)n;
        }
        public static int calc_Two_Sample_t_Test_Single_Side(double Alpha, double Beta, double Delta, double Pooled_Stdv)
        {
            double Arg, z_1_m_alpha, z_1_m_beta, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            // Compared with the one-sample t-test, the squared term is doubled and the quantile
            // correction is divided by 4 instead of 2.
            Arg = (2.0 * Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) * Math.Pow((Pooled_Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha, 2.0) / 4.0);
            n = Arg + fudge;
            return (int)n;
        }
        public static int calc_Two_Sample_t_Test_Double_Sided(double Alpha, double Beta, double Delta, double Pooled_Stdv)
        {
            double Arg, z_1_m_alpha, z_1_m_beta, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            Arg = (2.0 * Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) * Math.Pow((Pooled_Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha, 2.0) / 4.0);
            n = Arg + fudge;
            return (int)n;
        }
        public static int calc_Two_Sample_WMW_Test_Single_Side(double Alpha, double Beta, double Delta, double Pooled_Stdv)
        {
            double Arg, z_1_m_alpha, z_1_m_beta, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            // This is the two-sample t-test expression scaled by 1.16.
            Arg = (2.0 * Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) * Math.Pow((Pooled_Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha, 2.0) / 4.0);
            n = 1.16 * Arg + fudge;
            return (int)n;
        }
        public static int calc_Two_Sample_WMW_Test_Double_Sided(double Alpha, double Beta, double Delta, double Pooled_Stdv)
        {
            double Arg, z_1_m_alpha2, z_1_m_beta, n;
            z_1_m_alpha2 = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            Arg = (2.0 * Math.Pow((z_1_m_alpha2 + z_1_m_beta), 2.0) * Math.Pow((Pooled_Stdv / Delta), 2.0) + Math.Pow(z_1_m_alpha2, 2.0) / 4.0);
            n = 1.16 * Arg + fudge;
            return (int)n;
        }
        public static int calc_Two_Sample_WRS_MARSSIM_Test_Single_Side(double Alpha, double Beta, double Delta, double Pooled_Stdv)
        {
            double z_1_m_alpha, z_1_m_beta, tempDen, normal_prob, n;
            z_1_m_alpha = Calc.Normal_Quantile(1 - Alpha);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            // The ratio is Delta over sqrt(2) times Pooled_Stdv. The denominator uses 3 where the
            // sign test uses 4.
            tempDen = Delta / (Math.Sqrt(2.0) * Pooled_Stdv);
            normal_prob = Calc.Normal_CDF(tempDen);
            n = Math.Pow((z_1_m_alpha + z_1_m_beta), 2.0) / (3.0 * Math.Pow((normal_prob - 0.5), 2.0)) + fudge;
            return (int)n;
        }
        public static int calc_Two_Sample_WRS_MARSSIM_Test_Double_Sided(double Alpha, double Beta, double Delta, double Pooled_Stdv)
        {
            double z_1_m_alpha2, z_1_m_beta, tempDen, normal_prob, n;
            z_1_m_alpha2 = Calc.Normal_Quantile(1 - Alpha / 2.0);
            z_1_m_beta = Calc.Normal_Quantile(1 - Beta);
            tempDen = Delta / (Math.Sqrt(2.0) * Pooled_Stdv);
            normal_prob = Calc.Normal_CDF(tempDen);
            n = Math.Pow((z_1_m_alpha2 + z_1_m_beta), 2.0) / (3.0 * Math.Pow((normal_prob - 0.5), 2.0)) + fudge;
            return (int)n;
        }

        public static int calc_Tolerance_Exact(int mm, double ConfCoef, double prop)
        {
            // k starts at mm + 1, and each pass sums the terms for l from k - mm to k, built by
            // Choose_For_Tolerance_Exact. The first block handles k = mm + 1. If that sum is
            // already at most 1 - ConfCoef, the method returns mm + 1.
            int j, k, l, Upper = mm + 1;
            double p = 1.0 - prop;
            double value = 0.0;
            k = Upper;
            l = k - Upper + 1;
            double term1, term2, term;

            for (; l <= k; l++)
            {
                term1 = Math.Pow(p, (double)l);
                term2 = Math.Pow(1.0 - p, (double)(k - l));
                term = Choose_For_Tolerance_Exact(k, l, term1, term2);
                value += term;
            }
            // Each larger k rebuilds the sum from zero. The loop stops at the first k whose sum is
            // at most 1 - ConfCoef. For example, with mm 0 the sum is just p^k. For prop 0.5 and
            // ConfCoef 0.9, 0.5^k first reaches 0.1 or less at k = 4 (0.0625).
            while (value > 1.0 - ConfCoef)
            {
                value = 0.0;
                k++;
                l = k - Upper + 1;
                for (; l <= k; l++)
                {
                    term1 = Math.Pow(p, (double)l);
                    term2 = Math.Pow(1.0 - p, (double)(k - l));
                    term = Choose_For_Tolerance_Exact(k, l, term1, term2);
                    value += term;
                }
            }
            return k;
        }
        public static int calc_Tolerance_Approximate(int mm, double ConfCoef, double prop)
        {
            // Here b = mm/2. Adding 0.5 before the truncating cast rounds a positive value to the
            // nearest integer. For example, with prop 0.5, p is 0.5 and a = 0.25*1.5/0.5 = 0.75.
            double m = mm + 1.0;
            double p = 1.0 - prop;
            double a = 0.25 * (1.0 + p) / (1.0 - p);
            double df1 = 2.0 * m;
            double b = 0.5 * (m - 1.0);
            double chiQuant = Calc.Chi_Quantile(df1, 1.0 - ConfCoef);
            return (int)((a * chiQuant) + b + 0.5);
        }

        /// <summary>
        /// Returns C(n,k)*term1*term2, computed as a difference of logarithms so that large
        /// factorials never form. The first loop adds log(n!/(n-k)!), and the second adds log k!.
        /// The log of 1/term2 is subtracted, which multiplies by term2. If term1 or term2 is 0, the
        /// logarithms become infinite, and Math.Exp of negative infinity returns 0 for that term.
        /// </summary>
        private static double Choose_For_Tolerance_Exact(int n, int k, double term1, double term2)
        {
            double sum1, sum2;
            int i;
            sum1 = Math.Log(term1);
            sum2 = Math.Log(1.0 / term2);
            for (i = n - k + 1; i <= n; i++) { sum1 += Math.Log((double)i); }
            for (i = 1; i <= k; i++) { sum2 += Math.Log((double)i); }

            return Math.Exp(sum1 - sum2);
        }
    }
}
