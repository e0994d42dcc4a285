/*
 * Provides static numerical routines for a statistics library: normal, t, chi-square, beta, gamma
 * and binomial distribution functions and their inverses, weighted and trimmed summary statistics,
 * and cutoff values built on them. The class has no fields, so each routine depends only on its
 * arguments and on the helpers it calls, and many routines report invalid input by returning NaN
 * rather than throwing. The quantile routines are built on the lower-level ones. The t cutoffs
 * invert the incomplete beta function through InverseCumulativeBeta or invr_beta, Ppchi2 refines a
 * starting value with Incomplete_Gamma, and log-gamma values from Gamma_Log feed the beta,
 * binomial and gamma code. Incomplete beta values come from Burkardt.betain, and every wrapper
 * here that calls it turns a nonzero fault code into NaN.
 */
using System;

namespace ScoutLib
{
    public class Calc
    {
        /// <summary>
        /// Validates the arguments and then delegates to Burkardt.betain with the caller's log beta
        /// value. p and q must be positive, x must lie within [0, 1], and lnbeta must not be NaN;
        /// otherwise the result is NaN. A nonzero fault code from betain also becomes NaN, so
        /// callers only ever need to test the result for NaN.
        /// </summary>
        public static double Incm_Beta(double x, double p, double q, double lnbeta)
        {
            if (p <= 0.0) return (double.NaN);
            if (q <= 0.0) return (double.NaN);
            if (x < 0.0 || x > 1.0) return (double.NaN);
            if (double.IsNaN(lnbeta)) return (double.NaN);

            // The endpoints are nudged inward by 1e-14 so betain is never called with exactly 0 or
            // 1. x = 1 becomes 0.99999999999999 and x = 0 becomes 1e-14.
            if (x == 1.0) x -= 0.00000000000001;
            if (x == 0.0) x += 0.00000000000001;

            int ifault = 0;
            double b = Burkardt.betain(x, p, q, lnbeta, ref ifault);
            if (ifault != 0) return (double.NaN);

            return b;
        }

        public static double Normal_Quantile(double p)
        /*
        * Purpose:
        *
        * The purpose of this function is to compute the upper-tail normal
        * quantile for a given p-value.  The p-th quantile is that value x(p)
        * such that the integral from x(p) to infinity of the standard
        * normal distribution is equal to the input p-value.
        *
        *
        *
        * Arguments:
        *
        * double p (input)
        * Input double precision value between 0 and 1.
        *
        *
        *
        * Output:
        *
        * normal quantile value
        *
        *
        *
        * Error Conditions:
        *
        * Condition                Return Value
        *
        *
        * p < 0.0                  NaN
        *
        * p > 1.0                  NaN
        *
         */
        {
            // p = 0 and p = 1 are pulled in to 1e-12 and 1 - 1e-12 so the logarithm in the tail
            // branch stays finite. The value is then complemented, so the rational approximations
            // below work on the lower-tail probability, and the sign of temp1 decides the sign of
            // the result.
            if (p < 0.0) return (double.NaN);
            if (p > 1.0) return (double.NaN);
            if (p == 0.0) p = 0.000000000001;
            if (p == 1.0) p = 0.999999999999;
            p = 1.0 - p;

            double temp1 = p - 0.5;
            double temp3;

            // Tail branch, taken when p is more than 0.42 from one half: a rational function of
            // sqrt(-ln(tail)) is used, where tail is the smaller of p and 1 - p. Worked example:
            // input 0.025 becomes p = 0.975, so temp1 = 0.475 and temp3 = sqrt(-ln 0.025) ≈ 1.921.
            // The ratio evaluates to about 1.960 and is returned positive because temp1 > 0.
            if (System.Math.Abs(temp1) > 0.42)
            {
                temp3 = p;
                if (temp1 > 0.0) temp3 = 1.0 - p;

                // Guard for a nonpositive tail, where the logarithm would be undefined; it returns
                // 0.
                if (temp3 <= 0.0)
                    return 0.0;

                temp3 = System.Math.Sqrt(-System.Math.Log(temp3));

                double output = (((2.32121276858 * temp3 + 4.85014127135) * temp3 + -2.29796479134) * temp3 + -2.78718931138) /
                ((1.63706781897 * temp3 + 3.54388924762) * temp3 + 1.0);

                if (temp1 < 0.0) return -output;
                return output;
            }
            else
            {
                // Central branch: temp1 lies in [-0.42, 0.42], and the result is temp1 times a
                // rational function of temp1 squared. The result is therefore odd about p = 0.5
                // and exactly 0 there.
                temp3 = temp1 * temp1;

                return (temp1 * (((-25.44106049637 * temp3 + 41.39119773534) * temp3 + -18.61500062529) * temp3 + 2.50662823884) /
                (((((3.13082909833 * temp3 - 21.06224101826) * temp3 + 23.08336743743) * temp3) - 8.4735109309) * temp3 + 1.0));
            }

        }

        public static double Normal_CDF(double x)
        /*
        * Purpose:
        *
        * The purpose of this function is to compute the lower
        * tail probability with the standard normal distribution.
        *
        *
        *
        * Arguments:
        *
        * double x (input)
        * Input double precision value.
        * This is the value that you want the CDF computed for.
        *
        *
        *
        * Output:
        *
        * double value the lower-tail probability
        * This return value is the probability that an observation from
        * a standard normal distribution will be less than x.
        *
        *
        *
        * Error Conditions:
        *
        * Condition         Return Value
        *
        *
        * x is NaN          NaN
         */

        {
            const double a = 0.398942280444;
            const double b = 0.399903438504;
            const double c = 5.75885480458;
            const double d = 29.8213557808;
            const double e = 2.62433121679;
            const double f = 48.6959930692;
            const double g = 5.92885724438;
            const double h = 0.398942280385;
            const double i = 3.8052e-08;
            const double j = 1.00000615302;
            const double k = 0.000398064794;
            const double m = 1.98615381364;
            const double n = 0.151679116635;
            const double p = 5.29330324926;
            const double q = 4.8385912808;
            const double r = 15.1508972451;
            const double s = 0.742380924027;
            const double t = 30.789933034;
            const double u = 3.99019417011;

            if (double.IsNaN(x)) return (double.NaN);

            double distribution_value;
            // distribution_value holds the area beyond |x|. Up to |x| = 1.28 it comes from a
            // rational form in x²/2 subtracted from 0.5; up to 12.7 from exp(-x²/2) times a
            // continued fraction in |x|; beyond that it is 0. At x = 0 the first branch gives
            // exactly 0.5.
            if (System.Math.Abs(x) <= 1.28)
            {
                double temp = 0.5 * x * x;
                distribution_value = 0.5 - System.Math.Abs(x) *
                    (a - b * temp /
                    (temp + c - d / (temp + e + f / (temp + g))));
            }
            else
                if (System.Math.Abs(x) <= 12.7)
                {
                    double temp = 0.5 * x * x;
 
                    distribution_value = System.Math.Exp(-temp) * h
                        / (System.Math.Abs(x) - i + j /
                        (System.Math.Abs(x) + k + m / (System.Math.Abs(x) - n + p /
                        (System.Math.Abs(x) + q - r / (System.Math.Abs(x) + s + t /
                        (System.Math.Abs(x) + u))))));
                }
                else
                    distribution_value = 0.0;

            // Symmetry turns the tail beyond |x| into the lower-tail result. For negative x that
            // tail equals P(Z < x); for x ≥ 0 the result is its complement. upper_tail_probability
            // therefore ends up holding the lower-tail probability that is returned: 0.5 at x = 0,
            // 0 for x < -12.7 and 1 for x > 12.7.
            double upper_tail_probability;
            if (x < 0.0)
                upper_tail_probability = distribution_value;
            else
                upper_tail_probability = 1 - distribution_value;

            return upper_tail_probability;
        }

        public static double Narain_Normal_CDF(double x)
        /*
         *      Algorithm AS66 Applied Statistics (1973) Vol.22, No.3
         *
         *      Evaluates the tail area of the standardised normal curve
         *      from x to infinity.
         */
        {
            // split1 is 10/sqrt(2), about 7.071. Below it, a degree-7 over degree-8 rational in
            // |x| is multiplied by exp(-x²/2). Above it, the normal density is divided by a
            // continued fraction in |x|.
            const double split1 = (10.0 / 1.4142135623730950488016887242097);

            const double a1 = 220.2068679123761;
            const double a2 = 221.2135961699311;
            const double a3 = 112.0792914978709;
            const double a4 = 33.91286607838300;
            const double a5 = 6.373962203531650;
            const double a6 = 0.7003830644436881;
            const double a7 = 0.35262496599891090E-1;

            const double b1 = 440.4137358247522;
            const double b2 = 793.8265125199484;
            const double b3 = 637.3336333788311;
            const double b4 = 296.5642487796737;
            const double b5 = 86.78073220294608;
            const double b6 = 16.06417757920695;
            const double b7 = 1.755667163182642;
            const double b8 = 0.8838834764831845E-1;

            const double root2pi = 2.506628274631001;

            double temp = System.Math.Abs(x);
            double distribution_value;
            double upper_tail_probability;

            // Beyond |x| = 37 the tail area is set to exactly 0, so the result is 0 for x > 37 and
            // 1 for x < -37.
            if (37.0 < temp)
            {
                distribution_value = 0.0;
                upper_tail_probability = 0.0;
            }
            else
            {
                double exponential_term = System.Math.Exp(-0.5 * temp * temp);

                // Here upper_tail_probability briefly holds the normal density
                // exp(-x²/2)/sqrt(2π). Only the continued-fraction branch reads it, and the final
                // answer overwrites it below.
                upper_tail_probability = exponential_term / root2pi;

                if (temp < split1)
                {
                    distribution_value = exponential_term * ((((((a7 * temp + a6) * temp + a5) * temp + a4) * temp + a3) * temp + a2) * temp + a1) /
                    (((((((b8 * temp + b7) * temp + b6) * temp + b5) * temp + b4) * temp + b3) * temp + b2) * temp + b1);
                } // if
                else
                    distribution_value = upper_tail_probability / (temp + 1.0 / (temp + 2.0 / (temp + 3.0 / (temp + 4.0 / (temp + 0.65)))));

            } // if

            // For x ≥ 0 the area from |x| to infinity is returned directly. For negative x, the
            // area from x to infinity is its complement, so the result always measures the upper
            // tail of the signed x.
            if (x < 0.0)
                upper_tail_probability = 1.0 - distribution_value;
            else
                upper_tail_probability = distribution_value;

            return upper_tail_probability;
        }


        public static double Normal_PDF(double x)
        // Normal Probability Density Function
        {
            // NaN input is returned as NaN before the exponential is taken. x = 0 gives 1/sqrt(2π)
            // ≈ 0.3989.
            if (double.IsNaN(x)) return double.NaN;

            return System.Math.Exp(-0.5 * x * x) / System.Math.Sqrt(2.0 * System.Math.PI);
        }


        public static double Normal_CDF_Inverse(double p)
        /*
        ***********************************************************************

        Algorithm AS 241 Appl. Statist. (1988) Vol. 37, No. 3

        Produces the normal deviate Z corresponding to a given lower
        tail area of P; Z is accurate to about 1 part in 10**16.

        *********************************************************************** 
         */
        {
            // SPLIT bounds the central region |p - 0.5| ≤ 0.425. SPLIT2 separates the two tail
            // approximations by the size of R = sqrt(-ln(tail)). CONST1 equals SPLIT squared, so
            // in the central branch R = 0.180625 - q² is never negative. CONST2 shifts R in the
            // near-tail branch.
            const double SPLIT = 0.425;
            const double SPLIT2 = 5.0;

            // Each coefficient array is ordered from the constant term upward, which is the order
            // Polynomial_Value expects. a and b serve the central region, c and d the near tail,
            // and e and f the far tail; each denominator array starts with 1.
            double[] a = { 3.387132872796366608, 1.331416678917843774E+02, 1.971590950306551442E+03,
            1.373169376550946112E+04, 4.592195393154987145E+04, 6.726577092700870085E+04,
            3.343057558358812810E+04, 2.509080928730122673E+03};

            double[] b = { 1.0, 4.231333070160091125E+01, 6.871870074920579083E+02,
            5.394196021424751107E+03, 2.121379430158659586E+04, 3.930789580009271061E+04,
            2.872908573572194267E+04, 5.226495278852854561E+03};

            double[] c = { 1.42343711074968357734, 4.63033784615654529590, 5.76949722146069140550,
            3.64784832476320460504, 1.27045825245236838258, 0.241780725177450611770,
            0.0227238449892691845833, 7.74545014278341407640E-4 };

            double CONST1 = 0.180625;

            double CONST2 = 1.6;

            double[] d = {1.0, 2.05319162663775882187, 1.67638483018380384940,
            0.689767334985100004550, 0.148103976427480074590, 0.0151986665636164571966,
            5.47593808499534494600E-4, 1.05075007164441684324E-9
            };

            double[] e = {6.6579046435011037772, 5.4637849111641143699, 1.7848265399172913358,
            0.29656057182850489123, 0.026532189526576123093, 0.0012426609473880784386,
            2.71155556874348757815E-5, 2.01033439929228813265E-7};

            
            double[] f = {1.0, 0.59983220655588793769, 0.13692988092273580531,
            0.0148753612908506148525, 7.868691311456132591E-4, 1.84631831751005468180E-5,
            1.42151175831644588870E-7, 2.04426310338993978564E-15};

            // Only the open interval is accepted. p of exactly 0 or 1 would need an infinite
            // deviate, so NaN is returned instead, as it is for NaN input.
            if (double.IsNaN(p)) return (double.NaN);
            if (p <= 0.0) return (double.NaN);
            if (1.0 <= p) return (double.NaN);

            double q = p - 0.5;
            double distribution_value;
            double R;

            if (System.Math.Abs(q) <= SPLIT)
            {
                R = CONST1 - q * q;
                // Central region: the result is q·A(R)/B(R), where both polynomials have degree 7.
                // At p = 0.5, q = 0 and the result is exactly 0.
                distribution_value = q * Polynomial_Value(8, a, R) / Polynomial_Value(8, b, R);
            } // if
            else
            {
                // The tails use the smaller of p and 1 - p, so R = sqrt(-ln(tail)) is positive.
                // For example, p = 0.001 gives R = sqrt(6.908) ≈ 2.628. That is at most SPLIT2, so
                // the c/d pair is used with R shifted down by 1.6.
                if (q < 0.0) R = p;
                else R = 1.0 - p;

                R = System.Math.Sqrt(-System.Math.Log(R));
 
                if (R <= SPLIT2)
                {
                    R -= CONST2;
                    distribution_value = Polynomial_Value(8, c, R) / Polynomial_Value(8, d, R);
                }
                else
                {
                    R -= SPLIT2;
                    distribution_value = Polynomial_Value(8, e, R) / Polynomial_Value(8, f, R);
                }
                // The tail formulas give the magnitude of the deviate. Lower-tail inputs (q < 0)
                // get a negative sign, so p = 0.001 yields a value near -3.09.
                if (q < 0.0) distribution_value = -distribution_value;

            }  // if

            return distribution_value;
        }



        public static double Ppchi2(double alpha, double df)
        /* 
        ALGORITHM AS 91   APPL.STATIST. (1976) VOL.25, NO.3
        COMPUTATION OF THE PERCENTAGE POINTS OF THE CHI-SQUARED
        DISTRIBUTION, GIVEN PROBABILITIES ALPHA AND DEGREES OF FREEDOM 
        
        
          BEGINNING VALUES BASED UPON SPLINE APPROXIMATION
          SET LN(G(DF/2)) = GAMMA
          FOR PROBABILITIES LESS THAN ALPHA = .000002,
          THE ALGORITHMS CONTAINED DO NOT ALWAYS YIELD ANSWERS
         */
        {
            const double aa = 0.6931471805;
            const double e = 5.0E-7;

            double[] p = new double[3];
            double[] q = new double[5];

            // alpha is the lower-tail probability and must lie strictly inside (0, 1); df must be
            // positive. The non-short-circuit | operator means both comparisons are always
            // evaluated, which has no effect on the outcome here.
            if (alpha <= 0.0 | alpha >= 1.0)
                // ERROR (INFINITE VALUE OF CHI-SQUARED)
                return (double.NaN);

            if (df <= 0.0)
                return (double.NaN);


            // gamain is ln Γ(df/2) and c is df/2 - 1. Both are reused by every step of the
            // starting-value code and by the refinement loop.
            double gamain = Gamma_Log(df / 2.0);
            double c = df * 0.5 - 1.0;
            double xx, x2, t, ch;

            // The starting value depends on the regime. When df is small compared with
            // -1.24·ln(alpha), the lower tail is approximated by a power law in ch. A start
            // already below 5e-7 is returned without refinement.
            if (df < -1.24 * System.Math.Log(alpha))
            {
                ch = System.Math.Pow(alpha * (df * 0.5) * System.Math.Exp(gamain + (df * 0.5) * aa), 1.0 / (df * 0.5));
                if ((ch - e) < 0.0) return (ch);
            }
            else
            {
                // For df ≤ 0.32, a short iteration solves a rational approximation until
                // successive values differ by at most 1% relative. xx starts at 0, so the first
                // test is |0/0.4 - 1| = 1 and the loop always runs at least once.
                if (df <= 0.32)
                {
                    ch = 0.4;
                    double a = System.Math.Log(1.0 - alpha);
                    xx = 0;
                    while (System.Math.Abs(xx / ch - 1.0) > 0.01)
                    {
                        xx = ch;
                        p[1] = 1.0 + ch * (4.67 + ch);
                        p[2] = ch * (6.73 + ch * (6.66 + ch));
                        q[0] = -0.5 + (4.67 + 2.0 * ch) / p[1] - (6.73 + ch * 13.32 + 3.0 * ch * ch) / p[2];
                        ch -= (1.0 - System.Math.Exp(a + gamain + 0.5 * ch + c * aa) * p[2] / p[1]) / q[0];
                    }
                } //  if
                else
                {
                    // Otherwise the start is df·(z·sqrt(v) + 1 - v)³, with v = 0.222222/df and z
                    // the lower-tail normal deviate for alpha. If that exceeds 2.2·df + 6, it is
                    // replaced by a logarithmic estimate.
                    x2 = Normal_CDF_Inverse(alpha);
                    p[1] = 0.222222 / df;
                    ch = df * System.Math.Pow(x2 * System.Math.Sqrt(p[1]) + 1.0 - p[1], 3.0);
                    if (ch > 2.2 * df + 6.0)
                        ch = -2.0 * (System.Math.Log(1.0 - alpha) - c * System.Math.Log(0.5 * ch) + gamain);
                }  // if
            }  // if

            // Refinement: each pass compares alpha with Incomplete_Gamma(ch/2, df/2, gamain), the
            // lower regularized gamma at the current ch. The difference is turned into a
            // correction by a series whose coefficients are polynomials in t and c. The loop stops
            // when the relative change between passes is at most 5e-7. The p and q arrays are
            // scratch storage, reused with new meanings from line to line.
            do
            {
                xx = ch;
                p[1] = ch * 0.5;
                p[2] = alpha - Incomplete_Gamma(p[1], df * 0.5, gamain);
                q[0] = p[2] * System.Math.Exp(df * 0.5 * aa + gamain + p[1] - c * System.Math.Log(ch));
                p[0] = q[0] / ch;
                t = 0.5 * q[0] - p[0] * c;
                q[1] = (210.0 + t * (140.0 + t * (105.0 + t * (84.0 + t * (70.0 + t * 60.0))))) / 420.0;
                q[2] = (420.0 + t * (735.0 + t * (966.0 + t * (1141.0 + 1278.0 * t)))) / 2520.0;
                p[1] = (210.0 + t * (462.0 + t * (707.0 + 932.0 * t))) / 2520.0;
                q[3] = (252.0 + t * (672.0 + t * 1182.0) + c * (294.0 + t * (889.0 + 1740.0 *t))) / 5040.0;
                q[4] = (84.0 + 264.0 * t + c * (175.0 + 606.0 * t)) / 2520.0;
                p[2] = (120.0 + c * (346.0 + 127.0 * c)) / 5040.0;
                ch += q[0] * (1.0 + 0.5 * q[0] * q[1] - p[0] * c * (q[1] - p[0] * (q[2] - p[0] * (p[1] - p[0] * (q[3] - p[0] * (q[4] - p[0] * p[2]))))));

            } while (System.Math.Abs(xx / ch - 1.0) > 0.0000005);

            return (ch);
        }


        /// <summary>
        /// Interpolates linearly between order statistics at the zero-based rank p·(n - 1). With n
        /// = 5 and p = 0.3, rank = 1.2, lb = 1 and temp = 0.2, giving data[1] + 0.2·(data[2] -
        /// data[1]). ordered_data must be sorted ascending and p must lie within [0, 1]. At p = 1
        /// the rank is n - 1 with no fraction, so index lb + 1 is never read. Only null data is
        /// checked.
        /// </summary>
        public static double Percentile(int n, double p, double[] ordered_data)
        {
            if (ordered_data == null) return (double.NaN);

            double rank = p * (n - 1);

            int irank = (int)rank;
            int lb = (int)rank;
            double temp = rank - irank;

            if (temp == 0.0)
                return ordered_data[lb];
            else
                return (ordered_data[lb] + temp * (ordered_data[lb + 1] - ordered_data[lb]));
        }


        /// <summary>
        /// Evaluates the straight line through (x1, v1) and (x2, v2) at x, which may lie outside
        /// [x1, x2]. Both branches describe the same line, anchored at v2 when v1 &gt; v2 and at v1
        /// otherwise. x1 = 0, x2 = 10, v1 = 5, v2 = 1 and x = 2.5 give fraction 0.75 and 1 + 0.75·4
        /// = 4. Equal values return v1 without dividing, so x1 = x2 is tolerated only in that case.
        /// </summary>
        public static double Extrapolated_Value(double x, double x1, double x2, double v1, double v2)
        {
            if (v1 == v2) return (v1);

            double fraction;

            if (v1 > v2)
            {
                fraction = (x2 - x) / (x2 - x1);
                return (v2 + fraction * (v1 - v2));
            }

            fraction = (x - x1) / (x2 - x1);
            return (v1 + fraction * (v2 - v1));
        }


        /// <summary>
        /// Returns InverseChi(Alpha_Significance_Level, p): the approximate chi-square point with p
        /// degrees of freedom whose upper-tail area is Alpha_Significance_Level.
        /// </summary>
        public static double D0_Chi(int n, int p, double Alpha_Significance_Level)
        {
            return (InverseChi(Alpha_Significance_Level, p));
        }

        /// <summary>
        /// Scales the Beta(p/2, (n - p - 1)/2) quantile at 1 - Alpha_Significance_Level by (n -
        /// 1)²/n. The log beta is built from three Gamma_Log calls and passed to the four-argument
        /// InverseBeta. n must exceed p + 1 so the second shape is positive; otherwise InverseBeta
        /// returns NaN. For example, n = 10 and p = 2 give shapes 1 and 3.5 and a factor of 81/10 =
        /// 8.1.
        /// </summary>
        public static double D0_Beta(int n, int p, double Alpha_Significance_Level)
        {
            double alpha = p / 2.0;
            double beta = (n - p - 1.0) / 2.0;

            double gamalpha = Gamma_Log(alpha);
            double gambeta = Gamma_Log(beta);
            double gamab = Gamma_Log(alpha + beta);

            double lnbeta = gamalpha + gambeta - gamab;
            double quantile_at_p = InverseBeta(1.0 - Alpha_Significance_Level, alpha, beta, lnbeta);

            return ((n - 1.0) * (n - 1.0) * quantile_at_p / n);
        }

        /// <summary>
        /// Returns the probability level (n - alpha)/n, leaving a tail of alpha/n. n = 20 and alpha
        /// = 0.05 give 0.9975.
        /// </summary>
        private static double N_Cutoff(int n, double Alpha_Significance_Level)
        {
            return ((n - Alpha_Significance_Level) / n);
        }

        /// <summary>
        /// Works like D0_Beta, but at level (n - alpha)/n and through the bisection in
        /// InverseCumulativeBeta, which computes the log beta itself. The Beta(p/2, (n - p - 1)/2)
        /// quantile is scaled by (n - 1)²/n.
        /// </summary>
        public static double D2_Cutoff_Max(int n, int p, double Alpha_Significance_Level)
        {
            double alpha = p / 2.0;
            double beta = (n - p - 1.0) / 2.0;

            double q= N_Cutoff(n, Alpha_Significance_Level);

            return ((n - 1.0) * (n - 1.0) * InverseCumulativeBeta(q, alpha, beta) / n);
        }

        /// <summary>
        /// Weighted-count analogue with one variable. It takes the Beta(1/2, (wsum - 2)/2) quantile
        /// at (wsum - (1 - CritAlpha))/wsum, scales it by (wsum - 1)²/wsum and returns the square
        /// root. wsum = 20 and CritAlpha = 0.95 give q = 19.95/20 = 0.9975 and a factor of 361/20 =
        /// 18.05.
        /// </summary>
        public static double Sqrt_D2Max(double wsum, double CritAlpha)
        {
            double CritCon = 1 - CritAlpha;
            double alpha = 0.5;
            double beta = (wsum - 2.0) / 2.0;
            double q = (wsum - CritCon) / wsum;



            double first_second = (wsum - 1.0) * (wsum - 1.0) *
                InverseCumulativeBeta(q, alpha, beta) / wsum;

            return System.Math.Sqrt(first_second);
        }



        /// <summary>
        /// Beta_Flag chooses between two forms. The beta form takes the Beta(1/2, (wsum - 2)/2)
        /// quantile at ConfCoef from the three-argument InverseBeta and scales it by (wsum -
        /// 1)²/wsum. The chi-square form uses one degree of freedom and upper-tail area 1 -
        /// ConfCoef. Either value is returned as its square root.
        /// </summary>
        public static double Sqrt_D0Cut(bool Beta_Flag, double wsum, double ConfCoef)
        {
            double first_second;
            if (Beta_Flag)
            {
                double q = 0.5;
                double r = (wsum - 2.0) / 2.0;
                first_second = (wsum - 1.0) * (wsum - 1.0) *
                    InverseBeta(ConfCoef, q, r) / wsum;
            }
            else
                first_second = InverseChi(1.0 - ConfCoef, 1.0);

            return System.Math.Sqrt(first_second);
        }

        /// <summary>
        /// Computes Σ wᵢxᵢ / Σ wᵢ over the first n entries. Null arrays give NaN, and weights
        /// summing to zero give an infinite or NaN result. Weights {1, 3} on data {2, 4} give 14/4
        /// = 3.5.
        /// </summary>
        public static double Weighted_Mean(int n, double[] wts, double[] data)
        {
            double weighted_sum = 0.0;
            double sum_sample_weights = 0.0;

            if (wts == null || data == null) return (double.NaN);

            for (int i = 0; i < n; i++)
            {
                sum_sample_weights += wts[i];
                weighted_sum += data[i] * wts[i];
            }

            return (weighted_sum / sum_sample_weights);
        }

        /// <summary>
        /// Returns the square root of Σ wᵢ²(xᵢ - mean)² / (Σ wᵢ² - 1), using the weighted mean the
        /// caller supplies. With unit weights this reduces to the ordinary sample standard
        /// deviation: data {1, 2, 3} with mean 2 gives sqrt(2/2) = 1.
        /// </summary>
        public static double Weighted_Stdv(int n, double weighted_mean, double[] wts, double[] data)
        {
            double sum_of_squares = 0.0;
            double sum_sample_weights_squared = 0.0;

            if (wts == null || data == null || double.IsNaN(weighted_mean))
                return (double.NaN);

            for (int i = 0; i < n; i++)
            {
                sum_sample_weights_squared += System.Math.Pow(wts[i], 2.0);
                sum_of_squares += System.Math.Pow(data[i] - weighted_mean, 2.0) * System.Math.Pow(wts[i], 2.0);
            }

            return (System.Math.Sqrt(sum_of_squares / (sum_sample_weights_squared - 1.0)));
        }

        /// <summary>
        /// Computes the same squared-weight ratio as Weighted_Stdv, without the square root, and
        /// gets the weighted mean itself from Weighted_Mean.
        /// </summary>
        public static double Weighted_Variance(int n, double[] wts, double[] data)
        {
            int i;
            double sum_of_squares = 0.0;
            double sum_sample_weights_squared = 0.0;

            double weighted_mean = Weighted_Mean(n,wts,data);

            for (i = 0; i < n; i++)
            {
                sum_of_squares += System.Math.Pow(wts[i], 2.0) * System.Math.Pow((data[i] - weighted_mean), 2.0);
                sum_sample_weights_squared += System.Math.Pow(wts[i], 2.0);
            }

            return (sum_of_squares / (sum_sample_weights_squared - 1.0));
        }
        /// <summary>
        /// Uses the weights linearly: Σ wᵢ(xᵢ - mean)² / (Σ wᵢ - 1), so whole-number weights act
        /// like repeated observations. Weights {2, 1} on data {1, 4} with mean 2 give (2·1 +
        /// 1·4)/(3 - 1) = 3, the same as the sample variance of {1, 1, 4}.
        /// </summary>
        public static double Weighted_Variance(int n, double weighted_mean, double[] wts, double[] data)
        {
            double sum_of_squares = 0.0;
            double sum_sample_weights = 0.0;

            if (wts == null || data == null || double.IsNaN(weighted_mean))
                return (double.NaN);

            for (int i = 0; i < n; i++)
            {
                sum_sample_weights += wts[i];
                sum_of_squares += System.Math.Pow(data[i] - weighted_mean, 2.0) * wts[i];
            }

            return (sum_of_squares / (sum_sample_weights - 1.0));

        }

        /// <summary>
        /// Returns the square root of the linear-weight variance of the overload above, computing
        /// the weighted mean internally.
        /// </summary>
        public static double Weighted_Standard_Deviation(int n, double[] wts, double[] data)
        {
            int i;
            double sum_sample_weights =0;
            double sum_of_squares = 0;

            double weighted_mean = Weighted_Mean(n,wts,data);

            for (i = 0; i < n; i++)
            {
                sum_sample_weights += wts[i];
                sum_of_squares += wts[i] * System.Math.Pow((data[i] - weighted_mean), 2.0);
            }

            return (System.Math.Sqrt(sum_of_squares / (sum_sample_weights - 1.0)));
        }

        /// <summary>
        /// Null weights give 0 here, whereas Sum_Of_Weights and Weighted_Sum_Squared return NaN for
        /// them.
        /// </summary>
        public static double Weighted_Sum(int n, double[] weights)
        {
            int i;
            double sum = 0.0;

            if (weights == null) return (0.0);
 
            for (i = 0; i < n; i++) sum += weights[i];

            return sum;
        }

        /// <summary>
        /// Returns Σ wᵢ² over the first n weights. n below 1 or null weights give NaN.
        /// </summary>
        public static double Weighted_Sum_Squared(int n, double[] weights)
        {
            int i;
            double sum = 0.0;

            if (n < 1 || weights == null) return (double.NaN);

            for (i = 0; i < n; i++) sum += System.Math.Pow(weights[i], 2.0);

            return sum;
        }

        /// <summary>
        /// Returns the average of the squared values in MD_data, dividing by n. Null data gives
        /// NaN, and n = 0 also gives NaN, from 0/0.
        /// </summary>
        public static double Mardias_Kurtosis(int n, double[] MD_data)
        {
            int i;
            double sum_MD_squared = 0.0;
            if (MD_data == null) return (double.NaN);

            for (i = 0; i < n; i++) sum_MD_squared += System.Math.Pow(MD_data[i], 2.0);

            return (sum_MD_squared / n);
        }

        /// <summary>
        /// Approximates the chi-square point with nue degrees of freedom. It starts from nue +
        /// sqrt(2·nue)·p, where p = Normal_Quantile(alpha) is the upper-tail normal deviate, and
        /// adds correction terms in powers of p and inverse powers of nue. alpha is therefore an
        /// upper-tail area. alpha = 0.5 gives p = 0 exactly, so for nue = 1 the sum is 1 - 2/3 +
        /// 32/405 + 1472/25515 ≈ 0.470. A negative sum is clamped to 0.
        /// </summary>
        public static double InverseChi(double alpha, double nue)
        {
            double chi;

            double p = Normal_Quantile(alpha);
            double p2 = p * p;
            double p3 = p2 * p;
            double p4 = p3 * p;
            double p5 = p4 * p;
            double p6 = p5 * p;

            chi = nue + System.Math.Sqrt(2.0 * nue) * p + 2 * (p2 - 1) / 3
                + (p3 - 7 * p) / System.Math.Sqrt(162 * nue);
            chi = chi - (6 * p4 + 14 * p2 - 32) / (405 * nue);
            chi = chi + (9 * p5 + 256 * p3 - 433 * p) / (4860 * nue * System.Math.Sqrt(2 * nue));
            chi = chi + (12 * p6 - 243 * p4 - 923 * p2 + 1472) / (25515 * nue * nue);
            chi = chi - (3753 * p6 * p + 4353 * p5 - 289517 * p3 - 289717 * p) / (9185400 * nue * nue * System.Math.Sqrt(2 * nue));


            if (chi < 0.0) chi = 0.0;
            return chi;
        }


        /// <summary>
        /// Finds x with I_x(p, q) = alpha, using the caller's log beta. It builds a starting
        /// approximation and then runs a guarded Newton iteration. alpha of 0 or 1 is returned
        /// unchanged; nonpositive shapes or alpha outside [0, 1] give NaN.
        /// </summary>
        public static double InverseBeta(double alpha, double p, double q, double lnbeta)
        {
            double x;
            bool skip_p;
            double temp,temp1,temp2,temp3,temp4,sae,pts,ptp;
            double bet;
            double test = 0.000001;

            if (p <= 0.0) return double.NaN;
            if (q <= 0.0) return double.NaN;
            if (alpha < 0.0 || alpha > 1.0) return double.NaN;
            if (alpha == 0.0 || alpha == 1.0) return alpha;

            double r = alpha;
            // The iteration always works on the lower tail. For alpha > 0.5 the shapes are swapped
            // and sae = 1 - alpha, and skip_p records that the final answer must be reflected as 1
            // - r.
            if (alpha > 0.5)
            {
                sae = 1.0 - alpha;
                skip_p = true;
                ptp = q;
                pts = p;
            }
            else
            {
                sae = alpha;
                skip_p = false;
                ptp = p;
                pts = q;
            }

            // temp3 is a rational approximation to the normal deviate whose tail area is sae,
            // computed from sqrt(-ln(sae²)). Both starting formulas below are driven by it.
            temp = System.Math.Sqrt(-System.Math.Log(sae * sae));
            temp3 = temp - (2.30753 + 0.27061 * temp) / (1.0 + (0.99229 + 0.04481 * temp) * temp);

            // When either shape is at most 1, a cube-based quantity temp2 selects one of three
            // starts. The first is r = 1 - 2/(temp2 + 1). The second is (sae·ptp·B)^(1/ptp), from
            // the small-x form I_x ≈ x^ptp/(ptp·B). The third is 1 - ((1 - sae)·pts·B)^(1/pts).
            // Otherwise the start is r = ptp/(ptp + pts·e^(2·temp4)).
            if (pts <= 1.0 || ptp <= 1.0)
            {
                temp = 2.0 * pts;
                temp2 = 1.0 / (9.0 * pts);
                temp1 = 1.0 - temp2 + temp3 * System.Math.Sqrt(temp2);
                bet = temp1 * temp1 * temp1;
                temp2 = temp * bet;

                if (temp2 > 0.0)
                {
                    temp2 = (4.0 * ptp + temp - 2.0) / temp2;
                    if (temp2 > 1.0)
                        r = 1.0 - 2.0 / (temp2 + 1.0);
                    else
                        r = System.Math.Exp((System.Math.Log(sae * ptp) + lnbeta) / ptp);
                }
                else
                {
                    temp2 = (System.Math.Log((1.0 - sae) * pts) + lnbeta) / pts;
                    r = 1.0 - System.Math.Exp(temp2);
                }
            }
            else
            {
                temp = (temp3 * temp3 - 3.0) / 6.0;
                temp1 = 1.0 / (ptp + ptp - 1.0);
                temp2 = 1.0 / (pts + pts - 1.0);
                bet = 2.0 / (temp1 + temp2);
                temp4 = temp3 * System.Math.Sqrt(bet + temp) / bet - (temp2 - temp1) * (temp + 5.0 / 6.0 - 2.0 / (3.0 * bet));
                r = ptp / (ptp + pts * System.Math.Exp(2.0 * temp4));
            }

            temp1 = 1.0 - ptp;
            temp2 = 1.0 - pts;
            double fpu = 0.0;
            double xinbta = 1.0;
            double xu;

            xu = 1.0;
            // The start is clamped to [0.0001, 0.9999] so the logarithms of r and 1 - r in the
            // loop stay finite.
            if (r < 0.0001) r = 0.0001;
            if (r > 0.9999) r = 0.9999;

            do
            {
                // Newton step: temp3 becomes (I_r - sae) divided by the beta density at r, written
                // as exp(lnbeta + (1 - ptp)·ln r + (1 - pts)·ln(1 - r)). When the step's sign
                // differs from the previous step fpu, xu is reset to the last squared step, and
                // that value bounds later steps.
                temp3 = Incomplete_Beta(r, ptp, pts, lnbeta);
                temp3 = (temp3 - sae) * System.Math.Exp(lnbeta + temp1 * System.Math.Log(r) + temp2 * System.Math.Log(1.0 - r));
                if ((temp3 * fpu) <= 0.0) xu = xinbta;

                // The step is divided by 3 repeatedly until its square is below xu and r - step
                // stays inside [0, 1].
                double adj = 1.0;
                while (true)
                {
                    temp = temp3 * adj;
                    xinbta = temp * temp;
                    if (xinbta >= xu)
                        adj /= 3.0;
                    else
                    {
                        x = r - temp;
                        if (x >= 0.0 && x <= 1.0) break;
                        adj /= 3.0;
                    }
                }

                // Convergence is reached when the bound xu or the squared step is at most 1e-6.
                // Stopping here leaves r at the last accepted point rather than at the new
                // candidate x.
                if (xu <= test || (temp3 * temp3) <= test) break;
                // A candidate that lands exactly on 0 or 1 triggers one more division by 3 before
                // the search is repeated.
                if (x == 0.0 || x == 1.0) adj /= 3.0;

                while (true)
                {
                    temp = temp3 * adj;
                    xinbta = temp * temp;
                    if (xinbta >= xu)
                        adj /= 3.0;
                    else
                    {
                        x = r - temp;
                        if (x >= 0.0 && x <= 1.0) break;
                    }
                }

                // If the step no longer changes r in floating point, the iteration has stalled and
                // ends. Otherwise r moves to the candidate and fpu keeps the step's sign for the
                // next comparison.
                if (x == r) break;

                r = x;
                fpu = temp3;
            } while (true);

            // The reflection undoes the tail swap made at the start.
            if (skip_p) r = 1.0 - r;
            return (r);
        }

        /// <summary>
        /// Bisects [0, 1] for x with IncompleteBeta(alpha, beta, x) = p. The incomplete beta rises
        /// with x, so a value above p moves the right end down. The width halves each pass until it
        /// is at most 1e-8, which takes 27 passes, and the last midpoint is returned. If
        /// IncompleteBeta returns NaN the comparison is false, so left keeps moving up and the
        /// result tends to 1.
        /// </summary>
        public static double InverseCumulativeBeta( double p,double alpha,double beta)
        {
            double left = 0.0, middle = 0.0;

            double right = 1.0;

            double ftol = (System.Math.Pow(10.0,-8.0));

            while (right - left > ftol)
            {
                middle = (left + right) / 2.0;
                if (IncompleteBeta(alpha,beta,middle) > p)
                    right = middle;
                else 
                    left = middle;

            }
            return middle;

        }

        /// <summary>
        /// The argument order differs from Incm_Beta: the shapes come first and x last, and the log
        /// beta is computed here with LnBeta. Endpoints are nudged by 1e-12, a wider margin than
        /// the 1e-14 used by Incm_Beta and Incomplete_Beta.
        /// </summary>
        public static double IncompleteBeta(double alpha, double beta, double x)
        {
            double lnbeta = LnBeta(alpha,beta);

            if (alpha <= 0.0) return (double.NaN);
            if (beta <= 0.0) return (double.NaN);
            if (x < 0.0 || x > 1.0) return (double.NaN);

            if (double.IsNaN(lnbeta)) return (double.NaN);

            if (x == 1.0) x -= 0.000000000001;
            if (x == 0.0) x += 0.000000000001;

            int ifault = 0;
            double b = Burkardt.betain(x, alpha, beta, lnbeta, ref ifault);
            if (ifault != 0) return (double.NaN);

            return b;
        }

        /// <summary>
        /// Computes ln B(a, b) = ln Γ(a) + ln Γ(b) - ln Γ(a + b). The result is NaN when either
        /// argument is not positive, because Gamma_Log returns NaN there.
        /// </summary>
        public static double LnBeta(double alpha,double beta)
        {
            return Gamma_Log(alpha) + Gamma_Log(beta) - Gamma_Log(alpha + beta);
        }

        /// <summary>
        /// Uses the same algorithm as the four-argument InverseBeta, but derives the log beta from
        /// p and q itself. Its first step-shrinking loop also stops after 100000 candidates that
        /// fall outside [0, 1].
        /// </summary>
        public static double InverseBeta(double alpha, double p, double q)
        {
            double x = 0.0;
            bool skip_p;
            double temp, temp1, temp2, temp3, temp4, sae, pts, ptp;
            double bet;
            double test = 0.000001;


            double fpu;
            double xu;
            // The log beta is computed before validation. For nonpositive shapes Gamma_Log yields
            // NaN, and the checks below then return NaN.
            double beta_arg = Gamma_Log(p) + Gamma_Log(q) - Gamma_Log(p + q);

            if (p <= 0.0) return double.NaN;
            if (q <= 0.0) return double.NaN;
            if (alpha < 0.0 || alpha > 1.0) return double.NaN;
            if (alpha == 0.0 || alpha == 1.0) return alpha;

            double newInverseBeta = alpha;
            if (alpha > 0.5)
            {
                sae = 1.0 - alpha;
                skip_p = true;
                ptp = q;
                pts = p;
            }
            else
            {
                sae = alpha;
                skip_p = false;
                ptp = p;
                pts = q;
            }

            temp = System.Math.Sqrt(-System.Math.Log(sae * sae));
            temp3 = temp - (2.30753 + 0.27061 * temp) / (1.0 + (0.99229 + 0.04481 * temp) * temp);

            if (pts <= 1.0 || ptp <= 1.0)
            {
                temp = 2.0 * pts;
                temp2 = 1.0 / (9.0 * pts);
                temp1 = 1.0 - temp2 + temp3 * System.Math.Sqrt(temp2);
                bet = temp1 * temp1 * temp1;
                temp2 = temp * bet;

                if (temp2 > 0.0)
                {
                    temp2 = (4.0 * ptp + temp - 2.0) / temp2;
                    if (temp2 > 1.0)
                        newInverseBeta = 1.0 - 2.0 / (temp2 + 1.0);
                    else
                        newInverseBeta = System.Math.Exp((System.Math.Log(sae * ptp) + beta_arg) / ptp);
                }
                else
                {
                    temp2 = (System.Math.Log((1.0 - sae) * pts) + beta_arg) / pts;
                    newInverseBeta = 1.0 - System.Math.Exp(temp2);
                }
            }
            else
            {
                temp = (temp3 * temp3 - 3.0) / 6.0;
                temp1 = 1.0 / (ptp + ptp - 1.0);
                temp2 = 1.0 / (pts + pts - 1.0);
                bet = 2.0 / (temp1 + temp2);
                temp4 = temp3 * System.Math.Sqrt(bet + temp) / bet - (temp2 - temp1) * (temp + 5.0 / 6.0 - 2.0 / (3.0 * bet));
                newInverseBeta = ptp / (ptp + pts * System.Math.Exp(2.0 * temp4));
            }

            temp1 = 1.0 - ptp;
            temp2 = 1.0 - pts;
            fpu = 0.0;
            double xinbta = 1.0;
            xu = 1.0;
            if (newInverseBeta < 0.0001) newInverseBeta = 0.0001;
            if (newInverseBeta > 0.9999) newInverseBeta = 0.9999;

            do
            {
                temp3 = Incomplete_Beta(newInverseBeta, ptp, pts, beta_arg);
                temp3 = (temp3 - sae) * System.Math.Exp(beta_arg + temp1 * System.Math.Log(newInverseBeta) + temp2 * System.Math.Log(1.0 - newInverseBeta));
                if ((temp3 * fpu) <= 0.0) xu = xinbta;

                double adj = 1.0;
                int computationCutOffCounter = 0;
                do
                {
                    temp = temp3 * adj;
                    xinbta = temp * temp;
                    if (xinbta >= xu)
                        adj /= 3.0;
                    else
                    {
                        x = newInverseBeta - temp;
                        if (x >= 0.0 && x <= 1.0) break;
                        adj /= 3.0;
                        computationCutOffCounter++;
                    }
                } while (computationCutOffCounter < 100000);

                if (xu <= test || (temp3 * temp3) <= test) break;
                if (x == 0.0 || x == 1.0) adj /= 3.0;

                while (true)
                {
                    temp = temp3 * adj;
                    xinbta = temp * temp;
                    if (xinbta >= xu)
                        adj /= 3.0;
                    else
                    {
                        x = newInverseBeta - temp;
                        if (x >= 0.0 && x <= 1.0) break;
                    }
                }

                if (x == newInverseBeta) break;

                newInverseBeta = x;
                fpu = temp3;
            } while (true);

            if (skip_p) newInverseBeta = 1.0 - newInverseBeta;
            return (newInverseBeta);
        }

        /// <summary>
        /// Bonferroni-style t cutoff for k simultaneous intervals with n - 1 degrees of freedom.
        /// Under x = ν/(ν + t²), the Beta(ν/2, 1/2) distribution function at x equals the two-sided
        /// tail P(|T| &gt; t). Inverting it at AlphaComp = 2·(1 - ConfCoef)/k and solving for t
        /// gives the upper quantile with one-sided area (1 - ConfCoef)/k. ConfCoef = 0.95 with k =
        /// 1 gives the t point with upper area 0.05.
        /// </summary>
        public static double T_Cutoff(int n, int k, double ConfCoef)
        {
            if (n < 2) return (double.NaN);
            if (k < 1) return (double.NaN);

            // ConfCoef must lie in (0.5, 1), and n ≥ 2 keeps the first beta shape positive.
            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);


            double K1 = n - 1;
            double ConfCoef1 = 1.0 - (2.0 * (1.0 - ConfCoef)) / k;
            double AlphaComp = 1 - ConfCoef1;
            double Alpha = K1 / 2.0;
            double Beta = 0.5;
            double AlphaPlusBeta = Alpha + Beta;
            double Px;
            double Dummy1 = Gamma_Log(Alpha);
            double Dummy2 = Gamma_Log(Beta);
            double Dummy3 = Gamma_Log(AlphaPlusBeta);

            Px = System.Math.Sqrt(K1 * (1.0 / InverseCumulativeBeta(AlphaComp, Alpha, Beta) - 1.0));

            return Px;
        }

        /// <summary>
        /// Performs the same computation with a weighted count in place of n, so the degrees of
        /// freedom wsum - 1 need not be a whole number.
        /// </summary>
        public static double T_Cutoff(double wsum, int k, double ConfCoef)
        {
            if (wsum < 2) return (double.NaN);
            if (k < 1) return (double.NaN);

            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);

            double K1 = (wsum - 1.0);
            double ConfCoef1 = 1.0 - (2.0 * (1.0 - ConfCoef)) / k;
            double AlphaComp = 1 - ConfCoef1;
            double Alpha = K1 / 2.0;
            double Beta = 0.5;
            double AlphaPlusBeta = Alpha + Beta;
            double Px;
            double Dummy1 = Gamma_Log(Alpha);
            double Dummy2 = Gamma_Log(Beta);
            double Dummy3 = Gamma_Log(AlphaPlusBeta);

            Px = System.Math.Sqrt(K1 * (1.0 / InverseCumulativeBeta(AlphaComp, Alpha, Beta) - 1.0));

            return Px;
        }

        /// <summary>
        /// Returns the upper-tail normal deviate with area 1 - ConCoef. ConCoef = 0.975 gives
        /// Normal_Quantile(0.025) ≈ 1.96.
        /// </summary>
        public static double Z_Cutoff(double ConCoef)
        {
            if (ConCoef <= 0.0 || ConCoef >= 1.0) return (double.NaN);

            return (Normal_Quantile(1.0 - ConCoef));
        }

        /// <summary>
        /// Returns the natural log of Γ(x) for x &gt; 0, with the method chosen by range. Up to 4
        /// it uses rational approximations in x - 1 or x - 2. Up to 12 it uses a rational in x - 4
        /// added to LN_6. Beyond 12 it uses Stirling's series. Nonpositive or NaN input returns
        /// NaN, and x = 1 and x = 2 both give exactly 0. The coefficient tables are rebuilt on
        /// every call.
        /// </summary>
        public static double Gamma_Log(double x)
        {
            double algorithm_value, accumulator, algorithm_value_1, accumulator_1;

            double[] compute = new double[8];
            double[] q = new double[8];
            double[] r = new double[7];


            const double LN_SQRT_TWO_PI = 0.91893853320467278;
            const double MINUS_EULER_GAMMA = -0.5772156649015329;
            const double ONE_MINUS_EULER_GAMMA = 0.42278433509846713;
            const double LN_6 = 1.791759469228055;
            const double SERIES_CUTOFF = 1.42E+09;
            const double XMIN = 0.6796875;

            r[0] = -0.0019104440777280000;
            r[1] = 0.00084171387781295000;
            r[2] = -0.00059523799130430116;
            r[3] = 0.00079365079350035033;
            r[4] = -0.0027777777777776816;
            r[5] = 0.083333333333333329;
            r[6] = 0.0057083835261000000;

            q[0] = 4.9452353592967270;
            q[1] = 201.81126208567750;
            q[2] = 2290.8383738313464;
            q[3] = 11319.672059033808;
            q[4] = 28557.246356716354;
            q[5] = 38484.962284437934;
            q[6] = 26377.487876241954;
            q[7] = 7225.8139797002880;


            compute[0] = 4.9746078455689320;
            compute[1] = 542.41385998910710;
            compute[2] = 15506.938649783650;
            compute[3] = 184793.29044456323;
            compute[4] = 1088204.7694688288;
            compute[5] = 3338152.9679870300;
            compute[6] = 5106661.6789273530;
            compute[7] = 3074109.0548505397;

            double[] b = new double[8];
            double[] c = new double[8];
            double[] d = new double[8];
            double[] y = new double[8];

            b[0] = 14745.021660599400;
            b[1] = 2426813.3694867045;
            b[2] = 121475557.40450932;
            b[3] = 2663432449.6309772;
            b[4] = 29403789566.34554;
            b[5] = 170266573776.53990;
            b[6] = 492612579337.74310;
            b[7] = 560625185622.39510;


            c[0] = 67.482125503037780;
            c[1] = 1113.3323938571993;
            c[2] = 7738.757056935398;
            c[3] = 27639.870744033407;
            c[4] = 54993.102062261576;
            c[5] = 61611.221800660020;
            c[6] = 36351.275915019400;
            c[7] = 8785.5363024310140;


            d[0] = 183.03283993705926;
            d[1] = 7765.0493214450060;
            d[2] = 133190.38279660742;
            d[3] = 1136705.8213219696;
            d[4] = 5267964.1174379470;
            d[5] = 13467014.543111017;
            d[6] = 17827365.303532742;
            d[7] = 9533095.5918443540;

            y[0] = 2690.5301758708993;
            y[1] = 639388.56543000930;
            y[2] = 41355999.302413880;
            y[3] = 1120872109.6161480;
            y[4] = 14886137286.788137;
            y[5] = 101680358627.24382;
            y[6] = 341747634550.73773;
            y[7] = 446315818741.97131;

            if (double.IsNaN(x)) return (double.NaN);
            if (x <= 0)
            {
                return (double.NaN);
            } // if (x <= 0)
            else if (x <= 1.5)
            {
                // Below XMIN the variable is x itself and -ln x is added, using ln Γ(x) = ln Γ(x +
                // 1) - ln x. From XMIN up, the variable is x - 1 and no correction applies. In the
                // q/c form the rational is multiplied by the variable, so x = 1 gives exactly 0.
                if (x < XMIN)
                {
                    algorithm_value_1 = -System.Math.Log(x);
                    algorithm_value = x;
                } // if (x < XMIN)
                else
                {
                    algorithm_value_1 = 0.0;
                    algorithm_value = x - 0.50 - 0.50;
                } // if (x < XMIN)
                // x up to 0.5, or at least XMIN, uses the q/c rational with -γ as its linear term.
                // The gap between 0.5 and XMIN keeps the -ln x correction and evaluates the
                // compute/d rational in x - 1 with 1 - γ. The compute/d pair is the same one used
                // for 1.5 < x ≤ 4.
                if ((x <= 0.50) || (XMIN <= x))
                {
                    accumulator_1 = 1.0;
                    accumulator = 0.0;
                    for (int i = 0; i < 8; i++)
                    {
                        accumulator = accumulator * algorithm_value + q[i];
                        accumulator_1 = accumulator_1 * algorithm_value + c[i];
                    }
                    algorithm_value = algorithm_value_1 + algorithm_value * (MINUS_EULER_GAMMA + algorithm_value * (accumulator / accumulator_1));
                }
                else
                {
                    double xm = x - 0.50 - 0.50;
                    accumulator_1 = 1.0;
                    accumulator = 0.0;
                    for (int i = 0; i < 8; i++)
                    {
                        accumulator = accumulator * xm + compute[i];
                        accumulator_1 = accumulator_1 * xm + d[i];
                    }
                    algorithm_value = algorithm_value_1 + xm * (ONE_MINUS_EULER_GAMMA + xm * (accumulator / accumulator_1));
                } // if ((x <= 0.50) || (XMIN <= x))

            } // if (x <= 1.5)
            else if (x <= 4)
            {
                double xm = x - 2.0;
                accumulator_1 = 1.0;
                accumulator = 0.0;
                for (int i = 0; i < 8; i++)
                {
                    accumulator = accumulator * xm + compute[i];
                    accumulator_1 = accumulator_1 * xm + d[i];
                }
                algorithm_value = xm * (ONE_MINUS_EULER_GAMMA + xm * (accumulator / accumulator_1));
            } // if (x <= 4)
            else if (x <= 12.0)
            {
                double xm = x - 4.0;
                // accumulator_1 starts at -1.0 here, so the denominator polynomial gets a leading
                // coefficient of -1. The result is LN_6 plus (x - 4) times the rational.
                accumulator_1 = -1.0;
                accumulator = 0.0;
                for (int i = 0; i < 8; i++)
                {
                    accumulator = accumulator * xm + b[i];
                    accumulator_1 = accumulator_1 * xm + y[i];
                }
                algorithm_value = LN_6 + xm * (accumulator / accumulator_1);
            } // if (x <= 12.0)
            else
            {
                algorithm_value = 0.0;
                // Above SERIES_CUTOFF the correction series is negligible and is skipped, leaving
                // Stirling's leading terms.
                if (x <= SERIES_CUTOFF)
                {
                    algorithm_value = r[6];
                    double xsq = x * x;
                    for (int i = 0; i < 6; i++)
                        algorithm_value = algorithm_value / xsq + r[i];
                } // if (x <= SERIES_CUTOFF)
                // Stirling form: ln Γ(x) ≈ (x - 0.5)·ln x - x + ln sqrt(2π) + corr/x, where corr
                // is the series in 1/x² built from r. The lines below assemble these terms in that
                // order.
                algorithm_value = algorithm_value / x;
                algorithm_value_1 = System.Math.Log(x);
                algorithm_value = algorithm_value + LN_SQRT_TWO_PI - 0.50 * algorithm_value_1;
                algorithm_value = algorithm_value + x * (algorithm_value_1 - 1.0);
            } // if (x <= 12.0)
            return (algorithm_value);
        }


        /// <summary>
        /// Returns the cumulative binomial probability P(X &lt;= k). Below n
        /// = 100 it sums coefficients times powers directly; at or above, it sums log-space
        /// probabilities so large coefficients do not overflow.
        /// </summary>
        public static double Binomial_CDF(int n, int k, double p)
        {
            // n must be positive, k at most n, and p strictly between 0 and 1. A negative k leaves
            // the direct loop empty and returns 0 when n < 100, while the log-space path returns
            // NaN for it. n = 3, k = 1 and p = 0.5 give 1·0.125 + 3·0.125 = 0.5.
            if (n < 1) return (double.NaN);
            if (k > n) return (double.NaN);
            if (p <= 0.0 || p >= 1.0) return (double.NaN);

            double algorithm_value = 0.0;
            if (n < 100)
            {
                // Slow if n is large and k is close to n
                // Fast if n is small and k is close to 0
                for (int i = 0; i <= k; i++)
                {
                    double buf = Binomial_Coefficient(n, i);
                    algorithm_value += buf * System.Math.Pow(p, i) * System.Math.Pow(1.0 - p, n - i);
                }
                return (algorithm_value);
            } // if (n < 100)

            return (Binomial_CDF_Using_Binomial_Probability(n, k, p));

        }

        /// <summary>
        /// Computes n!/(k!(n - k)!) as the exponential of log-factorial differences, then rounds to
        /// the nearest whole number with floor(x + 0.5) so small errors from the logarithms do not
        /// survive. (5, 2) gives exp(ln 120 - ln 2 - ln 6) = 10. Results beyond the double range
        /// become infinity.
        /// </summary>
        public static double Binomial_Coefficient(int n, int k)
        {
            double algorithm_value;

            if (k < 0) return (double.NaN);
            if (n < 0) return (double.NaN);
            if (k > n) return (double.NaN);

            algorithm_value = System.Math.Floor(0.5 + System.Math.Exp(
                  Factorial_Log(n)
                - Factorial_Log(k)
                - Factorial_Log(n - k)));
            return algorithm_value;
        }



        /// <summary>
        /// Sums Binomial_Probability for i = 0..k. Each term is computed in log space, so large n
        /// does not require forming the coefficients themselves.
        /// </summary>
        public static double Binomial_CDF_Using_Binomial_Probability(int n, int k, double p)
        {
            if (k < 0) return (double.NaN);
            if (n < 0) return (double.NaN);
            if (k > n) return (double.NaN);

            if (p <= 0.0 || p >= 1.0) return (double.NaN);

            double algorithm_value = 0.0;
            for (int i = 0; i <= k; i++)
                algorithm_value += Binomial_Probability(n, i, p);

            return algorithm_value;
        }



        /// <summary>
        /// Walks the binomial distribution for n trials, with the success probability fixed at 0.5,
        /// accumulating the CDF until it passes Alpha. On exit Final_Val and Final_CDF hold the
        /// first value whose CDF exceeds Alpha, and Previous_Val and Previous_CDF hold the value
        /// before it. An exact match puts that value in both pairs. With n = 2 and Alpha = 0.5 the
        /// CDF runs 0.25 then 0.75, giving Previous 0 (0.25) and Final 1 (0.75).
        /// </summary>
        public static void Inverse_Binomial_CDF(int n, double Alpha,
            out int Previous_Val, out int Final_Val,
            out double Previous_CDF, out double Final_CDF)
        {
            Final_Val = 0;
            Final_CDF = 0.0;
            Previous_Val = 0;
            Previous_CDF = 0.0;

            // Alpha outside [0, 1] returns all outputs as zero. If Alpha is never reached, the
            // loop ends with Final_Val = n + 1.
            if (Alpha < 0.0 || 1.0 < Alpha) return;

            //   Alpha <= 1.0
            Final_Val = 0;
            while (Final_Val <= n)
            {
                double Density = Binomial_Probability(n, Final_Val, 0.5);
                Final_CDF = Final_CDF + Density;
                if (Alpha < Final_CDF) return;
                else if (Alpha == Final_CDF)
                {
                    Previous_Val = Final_Val;
                    Previous_CDF = Final_CDF;
                    return;
                }
                else
                {
                    Previous_Val = Final_Val;
                    Previous_CDF = Final_CDF;
                    Final_Val++;
                }
            }  // while (Final_Val <= n)
        }


        public static double Binomial_Probability(int n, int k, double p)
        {
            if (k < 0) return (double.NaN);
            if (n < 0) return (double.NaN);
            if (k > n) return (double.NaN);
            if (p <= 0.0 || p >= 1.0) return (double.NaN);
            if (p == 1.0 && k < n) return 0.0; // Error: n!=k and p is 1
            if (p == 0.0 && k > 0) return 0.0; // Error: k!=0 and p is 0

            // Evaluates C(n, k)·p^k·(1 - p)^(n - k) as the exponential of a sum of logarithms, so
            // no intermediate coefficient is formed.
            double algorithm_value = System.Math.Exp(Log_Combinations(n, k)
                + k * System.Math.Log(p)
                + (n - k) * System.Math.Log(1.0 - p));
            return algorithm_value;
        }

        /// <summary>
        /// Returns ln n! via Gamma_Log(n + 1). 0 and 1 map to 0, and so does any negative n.
        /// </summary>
        private static double Factorial_Log(int n)
        {
            if (n <= 1) return (0.0);

            return (Gamma_Log((double)n + 1.0));
        }


        /// <summary>
        /// Returns ln C(n, k). Negative k or k &gt; n gives NaN.
        /// </summary>
        private static double Log_Combinations(int n, int k)
        {
            if (k < 0) return (double.NaN);
            if (n < k) return (double.NaN);

            return (Factorial_Log(n) - Factorial_Log(n - k) - Factorial_Log(k));
        }

        /// <summary>
        /// Evaluates Σ a[i]·x^i for i = 0..n-1 by Horner's rule, so a[0] is the constant term. a
        /// must hold at least n entries.
        /// </summary>
        private static double Polynomial_Value(int n, double[] a, double x)
        {
            double p = 0.0;

            for (int i = n - 1; i >= 0; i--)
                p = p * x + a[i];

            return p;
        }

        /// <summary>
        /// Computes a Cornish–Fisher expansion of the chi-square quantile with df degrees of
        /// freedom. b[i] are the cumulants 2^(i-1)·(i-1)!·df, h holds standardized cumulants, vq
        /// holds the Hermite polynomials He1..He5 of the normal deviate, and beta and eta hold the
        /// paired terms of the expansion. The corrected deviate is mapped back by df +
        /// z·sqrt(2·df). area goes through Normal_Quantile, so it is an upper-tail area.
        /// </summary>
        public static double Chi_Quantile(double df, double area)
        {
            int i;
            double temp, detap2, q;
            double[] eta = new double[11];
            double[] beta = new double[11];
            double[] h = new double[7];
            double[] b = new double[7];
            double[] vq = new double[7];


            b[1] = df;
            detap2 = 1.0;

            for (i = 2; i < 7; i++)
            {
                detap2 *= i - 1;
                b[i] = System.Math.Exp((double)(i - 1) * System.Math.Log(2.0)) * detap2 * df;
            }

            h[1] = System.Math.Sqrt(8.0 / df);
            h[2] = 12.0 / df;

            // Writes h[1]..h[4] as b[i]/b[2]^(i/2) for i = 3..6. h[1] and h[2] come out equal to
            // the sqrt(8/df) and 12/df set above, while h[3] and h[4] are new. For df = 2, b[2] =
            // 4 and b[6] = 7680, so h[4] = 7680/64 = 120.
            for (i = 3; i < 7; i++)
                h[i - 2] = b[i] / System.Math.Sqrt(System.Math.Exp(i * System.Math.Log(b[2])));

            q = Normal_Quantile(area);

            vq[1] = q;
            vq[2] = q * q - 1.0;
            vq[3] = q * q * q - 3.0 * q;
            vq[4] = q * q * q * q - 6.0 * q * q + 3.0;
            vq[5] = q * q * q * q * q - 10.0 * q * q * q + 15.0 * q;

            beta[0] = h[1];
            beta[1] = h[2];
            beta[2] = h[1] * h[1];
            beta[3] = h[3];
            beta[4] = h[1] * h[2];
            beta[5] = System.Math.Pow(h[1], 3.0);
            beta[6] = h[4];
            beta[7] = h[2] * h[2];
            beta[8] = h[1] * h[3];
            beta[9] = h[1] * h[1] * h[2];
            beta[10] = System.Math.Pow(h[1], 4.0);

            eta[0] = vq[2] / 6.0;
            eta[1] = vq[3] / 24.0;
            eta[2] = -(2.0 * vq[3] + vq[1]) / 36.0;
            eta[3] = vq[4] / 120.0;
            eta[4] = -(vq[4] + vq[2]) / 24.0;
            eta[5] = (12.0 * vq[4] + 19.0 * vq[2]) / 324.0;
            eta[6] = vq[5] / 720.0;

            eta[7] = -(3.0 * vq[5] + 6.0 * vq[3] + 2.0 * vq[1]) / 384.0;
            eta[8] = -(2.0 * vq[5] + 3.0 * vq[3]) / 180.0;
            eta[9] = (14.0 * vq[5] + 37.0 * vq[3] + 8.0 * vq[1]) / 288.0;
            eta[10] = -(252.0 * vq[5] + 832.0 * vq[3] + 227.0 * vq[1]) / 7776.0;

            temp = q;

            for (i = 0; i < 11; i++)
                temp = temp + beta[i] * eta[i];

            return df + temp * System.Math.Sqrt(2.0 * df);
        }

        /// <summary>
        /// Computes the lower regularized incomplete gamma P(gp, x), given g = ln Γ(gp). term1 =
        /// x^gp·e^(-x)/Γ(gp) is the factor both branches share. x = 0 gives 0, because the series
        /// reduces to 1 and term1 is exp(-∞) = 0.
        /// </summary>
        public static double Incomplete_Gamma(double x, double gp, double g)
        {
            double gammacdf, pn1, pn2, pn4, pn5, factor, rn, q;
            double dif = 100.0;

            double[] an = new double[7];

            if (gp <= 0.0) return (double.NaN);
            if (x < 0.0) return (double.NaN);

            double term1 = System.Math.Exp(gp * System.Math.Log(x) - x - g);

            // For x > 1 and x ≥ gp, a continued fraction for the upper tail is evaluated through
            // the recurrences held in an[1..6], and the result is 1 - term1·fraction. The
            // iteration stops when successive convergents differ by less than 1e-8.
            if ((x > 1.0) && (x >= gp))
            {
                // Continued fraction expansion
                pn4 = 1.0 - gp;
                pn5 = pn4 + x + 1.0;
                pn2 = 0.0;

                an[1] = 1.0;
                an[2] = x;
                an[3] = x + 1.0;
                an[4] = x * pn5;

                pn1 = an[3] / an[4];

                do
                {
                    pn4 += 1.0;
                    pn5 += 2.0;
                    pn2 += 1.0;
                    rn = pn4 * pn2;
                    an[5] = pn5 * an[3] - rn * an[1];
                    an[6] = pn5 * an[4] - rn * an[2];
                    if (an[6] != 0.0)
                    {
                        q = an[5] / an[6];
                        dif = System.Math.Abs(pn1 - q);

                        if (dif < 1.0E-8) break;

                        pn1 = q;
                    }

                    an[1] = an[3];
                    an[2] = an[4];
                    an[3] = an[5];
                    an[4] = an[6];

                    // Convergent numerators and denominators grow without bound, so all four are
                    // divided by 1e30 once the newest numerator exceeds 1e30. Only their ratio is
                    // used, and the ratio is unchanged.
                    if (System.Math.Abs(an[5]) > 1.0E+30)
                    {
                        factor = 1.0E+30;
                        an[1] /= factor;
                        an[2] /= factor;
                        an[3] /= factor;
                        an[4] /= factor;
                    }
                } while (dif > 1.0E-8);

                gammacdf = 1.0 - term1 * pn1;

                return gammacdf;
            }

            // Series expansion
            gammacdf = 1.0;
            // Sums the series 1 + x/(gp+1) + x²/((gp+1)(gp+2)) + … until a term is at most 1e-8,
            // then multiplies by term1/gp.
            double term = 1.0;
            double denominator = gp;

            do
            {
                denominator += 1.0;
                term *= x / denominator;
                gammacdf += term;
            } while (term > 1.0E-8);

            gammacdf *= term1 / gp;

            return gammacdf;

        }

        /// <summary>
        /// Passes the area 1 - 2·(1 - ConfCoef) to Generic_T_Cutoff, so the result is the t point
        /// with one-sided upper area 1 - ConfCoef; ConfCoef = 0.95 becomes area 0.90.
        /// T_Cutoff_One_Sided below makes the identical call.
        /// </summary>
        public static double T_Cutoff(int n, double ConfCoef)
        {
            if (n < 2) return (double.NaN);

            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);

            return (Generic_T_Cutoff(1.0 - (2.0 * (1.0 - ConfCoef)), n - 1.0));
        }

        public static double T_Cutoff_One_Sided(int n, double ConfCoef)
        {
            if (n < 2) return (double.NaN);

            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);

            return (Generic_T_Cutoff(1.0 - (2.0 * (1.0 - ConfCoef)), n - 1.0));
        }

        /// <summary>
        /// Passes ConfCoef itself as the central area, giving the t point with upper area (1 -
        /// ConfCoef)/2. ConfCoef = 0.95 gives the 0.975 quantile.
        /// </summary>
        public static double T_Cutoff_Two_Sided(int n, double ConfCoef)
        {
            if (n < 2) return (double.NaN);

            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);

            return (Generic_T_Cutoff(ConfCoef, n - 1.0));
        }


        /// <summary>
        /// Weighted-count form of the one-sided call above, with wsum - 1 degrees of freedom.
        /// </summary>
        public static double T_Cutoff_One_Sided(double wsum, double ConfCoef)
        {
            if (wsum < 2.0) return (double.NaN);
            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);

            return (Generic_T_Cutoff(1.0 - (2.0 * (1.0 - ConfCoef)), wsum - 1.0));
        }

        /// <summary>
        /// Weighted-count form of the two-sided call above, with wsum - 1 degrees of freedom.
        /// </summary>
        public static double T_Cutoff_Two_Sided(double wsum, double ConfCoef)
        {
            if (wsum < 2.0) return (double.NaN);
            if (ConfCoef <= 0.5 || ConfCoef >= 1.0) return (double.NaN);

            return (Generic_T_Cutoff(ConfCoef, wsum - 1.0));
        }

        /// <summary>
        /// No validation is done here; Generic_T_Cutoff rejects nonpositive DOF and areas outside
        /// (0, 1).
        /// </summary>
        public static double T_Cutoff_Regression(int DOF, double ConfCoef)
        {
            return (Generic_T_Cutoff(ConfCoef, (double)DOF));
        }

        /// <summary>
        /// Uses Wsum - p - 1 degrees of freedom.
        /// </summary>
        public static double T_Cutoff_Regression(int p, double Wsum, double ConfCoef)
        {
            return (Generic_T_Cutoff(ConfCoef, Wsum - (double)p - 1.0));
        }

        public static double Generic_T_Cutoff(double area, double deg)
        /**
         * This procedure calculates the t-value for a distribution with
         * deg degrees of freedom. This calculation uses an inverse
         * process causing this function to be slow on a slow processor.
         */

        {
            if (double.IsNaN(area)) return (double.NaN);
            if (double.IsNaN(deg)) return (double.NaN);
            if (area <= 0.0 || area >= 1.0) return (double.NaN);
            if (deg <= 0.0) return (double.NaN);

            // Returns t with P(|T| ≤ t) = area for deg degrees of freedom. InverseCumulativeBeta
            // finds x at which the Beta(deg/2, 1/2) distribution function equals the two-sided
            // tail 1 - area. t = sqrt(deg·(1/x - 1)) then inverts x = deg/(deg + t²). Each call
            // costs 27 incomplete beta evaluations.
            double alpha = deg / 2.0;
            double beta = 0.5;
            double alpha_plus_beta = alpha + beta;
            double p;

            double dummy1 = Gamma_Log(alpha);
            double dummy2 = Gamma_Log(beta);
            double dummy3 = Gamma_Log(alpha_plus_beta);

            p = System.Math.Sqrt((deg * ((1.0 / (InverseCumulativeBeta(1.0 - area, alpha, beta)) - 1.0))));

            return (p);
        }


        /// <summary>
        /// k = sqrt(1/(1 - ConCoef) - 1) solves the one-sided bound 1/(1 + k²) = 1 - ConCoef.
        /// ConCoef = 0.75 gives sqrt(3) ≈ 1.732.
        /// </summary>
        public static double Chebyshev_Cutoff(double ConCoef)
        {
            if (ConCoef <= 0.0 || ConCoef >= 1.0) return (double.NaN);
            return (System.Math.Sqrt((1.0 / (1.0 - ConCoef)) - 1.0));
        }

        /// <summary>
        /// Same formula as Chebyshev_Cutoff: ConCoef = 0.75 gives sqrt(3) ≈ 1.732.
        /// </summary>
        public static double Chebyshev_One_Sided_Cutoff(double ConCoef)
        {
            if (ConCoef <= 0.0 || ConCoef >= 1.0) return (double.NaN);

            return (System.Math.Sqrt((1.0 / (1.0 - ConCoef)) - 1.0));
        }

        /// <summary>
        /// k = sqrt(1/(1 - ConCoef)) solves the two-sided bound 1/k² = 1 - ConCoef. ConCoef = 0.75
        /// gives 2.
        /// </summary>
        public static double Chebyshev_Two_Sided_Cutoff(double ConCoef)
        {
            if (ConCoef <= 0.0 || ConCoef >= 1.0) return (double.NaN);

            return (System.Math.Sqrt(1.0 / (1.0 - ConCoef)));
        }


        /// <summary>
        /// Uses the same method as the three-argument InverseBeta, with a tighter stopping
        /// tolerance of 1e-12 and no cap on the step-shrinking loops.
        /// </summary>
        public static double _Inverse_Beta(double alpha, double p, double q)
        {
            if (p <= 0.0) return double.NaN;
            if (q <= 0.0) return double.NaN;
            if (alpha < 0.0 || alpha > 1.0) return double.NaN;
            if (alpha == 0.0 || alpha == 1.0) return alpha;

            bool skip_p;
            double temp, temp1, temp2, temp3, temp4, sae, pts, ptp;
            double bet;
            double fpu, xu, test;


            double x = 0.0;
            double beta_arg = Gamma_Log(p) + Gamma_Log(q) - Gamma_Log(p + q);

            test = 1.0E-12;

            double r = alpha;
            if (alpha > 0.5)
            {
                sae = 1.0 - alpha;
                skip_p = true;
                ptp = q;
                pts = p;
            }
            else
            {
                sae = alpha;
                skip_p = false;
                ptp = p;
                pts = q;
            }

            temp = System.Math.Sqrt(-System.Math.Log(sae * sae));
            temp3 = temp - (2.30753 + 0.27061 * temp) / (1.0 + (0.99229 + 0.04481 * temp) * temp);

            if (pts <= 1.0 || ptp <= 1.0)
            {
                temp = 2.0 * pts;
                temp2 = 1.0 / (9.0 * pts);
                temp1 = 1.0 - temp2 + temp3 * System.Math.Sqrt(temp2);
                bet = temp1 * temp1 * temp1;
                temp2 = temp * bet;

                if (temp2 > 0.0)
                {
                    temp2 = (4.0 * ptp + temp - 2.0) / temp2;
                    if (temp2 > 1.0)
                        r = 1.0 - 2.0 / (temp2 + 1.0);
                    else
                        r = System.Math.Exp((System.Math.Log(sae * ptp) + beta_arg) / ptp);
                }
                else
                {
                    temp2 = (System.Math.Log((1.0 - sae) * pts) + beta_arg) / pts;
                    r = 1.0 - System.Math.Exp(temp2);
                }
            }
            else
            {
                temp = (temp3 * temp3 - 3.0) / 6.0;
                temp1 = 1.0 / (ptp + ptp - 1.0);
                temp2 = 1.0 / (pts + pts - 1.0);
                bet = 2.0 / (temp1 + temp2);
                temp4 = temp3 * System.Math.Sqrt(bet + temp) / bet - (temp2 - temp1) * (temp + 5.0 / 6.0 - 2.0 / (3.0 * bet));
                r = ptp / (ptp + pts * System.Math.Exp(2.0 * temp4));
            }

            temp1 = 1.0 - ptp;
            temp2 = 1.0 - pts;
            fpu = 0.0;
            double xinbta = 1.0;
            xu = 1.0;
            if (r < 0.0001) r = 0.0001;
            if (r > 0.9999) r = 0.9999;

            do
            {
                temp3 = Incomplete_Beta(r, ptp, pts, beta_arg);
                temp3 = (temp3 - sae) * System.Math.Exp(beta_arg + temp1 * System.Math.Log(r) + temp2 * System.Math.Log(1.0 - r));
                if ((temp3 * fpu) <= 0.0) xu = xinbta;

                double adj = 1.0;
                do
                {
                    temp = temp3 * adj;
                    xinbta = temp * temp;
                    if (xinbta >= xu) adj /= 3.0;
                    else
                    {
                        x = r - temp;
                        if ((x >= 0.0) && (x <= 1.0)) break;
                        adj /= 3.0;
                    }
                } while (true);

                if ((xu <= test) || ((temp3 * temp3) <= test)) break;

                if ((x == 0.0) || (x == 1.0)) adj /= 3.0;

                do
                {
                    temp = temp3 * adj;
                    xinbta = temp * temp;
                    if (xinbta >= xu) adj /= 3.0;
                    else
                    {
                        x = r - temp;
                        if ((x >= 0.0) && (x <= 1.0)) break;
                    }
                } while (true);

                if (x == r) break;

                r = x;
                fpu = temp3;
            } while (true);

            if (skip_p) r = 1.0 - r;
            return (r);
        }


        /// <summary>
        /// Private twin of Incm_Beta with the same checks and the same 1e-14 endpoint nudge; the
        /// inverse-beta routines call it on each iteration.
        /// </summary>
        private static double Incomplete_Beta(double x, double p, double q, double lnbeta)
        {
            if (p <= 0.0) return (double.NaN);
            if (q <= 0.0) return (double.NaN);
            if (x < 0.0 || x > 1.0) return (double.NaN);

            if (double.IsNaN(lnbeta)) return (double.NaN);

            if (x == 1.0) x -= 0.00000000000001;
            if (x == 0.0) x += 0.00000000000001;

            int ifault = 0;
            double b = Burkardt.betain(x, p, q, lnbeta, ref ifault);
            if (ifault != 0) return (double.NaN);

            return b;
        }

        public static int Choose(int n, int k)
        // Returns the binomial coefficients based on combinations when order does not matter
        // Choose computes the number of k-combinations from a set of n elements.  This is also known
        // as a binomial coefficent which can be calculated using Pascal's triangle.  This function
        // is NOT friendly to VERY large numbers and will probably break down anywhere around 100
        // As a side note, the -Choose- function here is reasonable, but gamma functions would probably be faster
        // If you need to compute LARGE numbers, like binomial coefficients
        {
            int i;

            int n_minus_k = n - k;
            // Factorials are accumulated in double, and the added 0.5 makes the final truncating
            // cast round to the nearest integer. n = 4 and k = 3 give 24/(1·6) = 4.
            double numerator = 1.0,
                place_holder = 1.0,
                denominator = 1.0;

            // Calculate the factorial of n:  4! = 4x3x2x1
            for (i = 1; i <= n; i++) numerator *= i;

            // Calculate the factorial of k:  3! = 3x2x1
            for (i = 1; i <= k; i++) place_holder *= i;

            // Calculate the factorial of n-k:  1! = 1
            for (i = 1; i <= n_minus_k; i++) denominator *= i;

            // Return the computed combination, rounding the result to the nearest integer value.
            return ((int)(numerator / (denominator * place_holder) + 0.5));
        }

        /// <summary>
        /// Computes the same factorial ratio as Choose but returns it unrounded. 171! exceeds the
        /// double range, so n above 170 gives infinity or NaN.
        /// </summary>
        public static double SortaChoose(int n, int k)
        // The function returns a double value rather than an integer value normally returned
        // for the number of combinations as calculated by Choose.  This handles larger n and k
        // values more easily, because it avoids the problems of overflowing the integer variable.
        {
            int i;

            int n_minus_k = n - k;
            double numerator = 1.0,
                place_holder = 1.0,
                denominator = 1.0;

            for (i = 1; i <= n; i++) numerator *= i;

            for (i = 1; i <= k; i++) place_holder *= i;

            for (i = 1; i <= n_minus_k; i++) denominator *= i;

            return (numerator / (denominator * place_holder));
        }



        /// <summary>
        /// Multiplicative form that never builds a full factorial. k is first replaced by n - k
        /// when it exceeds n/2. Then q = q·(n - k + i)/i for i = 1..k, which leaves q equal to C(n
        /// - k + i, i) after each step. choose(5, 3) uses k = 2: q = 4, then 4·5/2 = 10. k &gt; n
        /// returns 0.
        /// </summary>
        public static int choose(int n, int k)
        {
            if (k > n) return (0);
            if (k > (n / 2)) k = n - k;

            double q = 1.0;
            int i = 0;

            while (i++ < k) q = (q * (n - k + i)) / i;

            return ((int)(q + 0.5));
        }

        /// <summary>
        /// Rational approximation in t = sqrt(-2·ln p) that gives the deviate whose upper-tail area
        /// is p. The result is positive for p ≤ 0.5 and mirrored negative above. p = 0.5 gives t ≈
        /// 1.1774 and a result of about 0; p = 0.025 gives t ≈ 2.716 and a result of about 1.96.
        /// </summary>
        public static double nrmqntl(double p)
        {
            double d1 = 2.515517;
            double d2 = 0.802853;
            double d3 = 0.010328;
            double d4 = 1.432788;
            double d5 = 0.189269;
            double d6 = 0.001308;
            double t, numer, denom;

            if (p <= 0.5)
            {
                t = System.Math.Sqrt(-2.0 * (System.Math.Log(p))); // ln(1/x^2)=-2ln(x)

                numer = d1 + d2 * t + d3 * t * t;
                denom = 1.0 + d4 * t + d5 * t * t + d6 * t * t * t;

                return t - (numer / denom);
            }
            else
            {
                t = System.Math.Sqrt(-2.0 * (System.Math.Log(1.0 - p)));

                numer = d1 + d2 * t + d3 * t * t;
                denom = 1.0 + d4 * t + d5 * t * t + d6 * t * t * t;

                return -t + (numer / denom);
            }
        }

        /// <summary>
        /// Unlike Incm_Beta, an exact endpoint returns x itself (0 or 1) without calling betain.
        /// Interior values go straight to betain with the caller's lnbeta.
        /// </summary>
        public static double incm_beta(double x, double p, double q, double lnbeta)
        {
            if (p <= 0.0 || q <= 0.0 || x < 0.0 || x > 1.0) return double.NaN;	// invalid arguments
            if (x == 1.0 || x == 0.0) return x; //CDF is x if x= 0,1

            int error = 0;
            double betapdf = Burkardt.betain(x, p, q, lnbeta, ref error);
            if (error != 0) return (double.NaN);	// Error in betain

            return betapdf;
        }

        /// <summary>
        /// Inverts incm_beta with a tolerance of 1e-12 and is used by t_value. It follows the same
        /// steps as the other inverse-beta routines: lower-tail swap, starting value, clamp, then
        /// guarded Newton steps.
        /// </summary>
        public static double invr_beta(double alpha, double p, double q, double lnbeta)
        {
            double sae, x;
            double test = 1.0E-12;

            double r = alpha;
            if (p <= 0.0 || q <= 0.0 || alpha < 0.0 || alpha > 1.0) return double.NaN;

            if (alpha == 0.0 || alpha == 1.0) return alpha;	// alpha = 0 or 1

            sae = alpha;
            double ptp = p;
            double pts = q;
            bool skip_p = false;
            if (alpha > 0.5)
            {
                sae = 1.0 - alpha;
                skip_p = true;
                ptp = q;
                pts = p;
            }

            double xinbta, temp1, temp2, temp3, temp4, fpu, xu, beta;
            temp1 = System.Math.Sqrt(-System.Math.Log(sae * sae));
            temp3 = temp1 - (2.30753 + 0.27061 * temp1) / (1.0 + (0.99229 + 0.04481 * temp1) * temp1);
            if (pts <= 1.0 || ptp <= 1.0)
            {
                //		Asymptotic inverse expansion about 0.5
                temp1 = 2.0 * pts;
                temp4 = 1.0 / (9.0 * pts);
                temp2 = 1.0 - temp4 + temp3 * System.Math.Sqrt(temp4);
                beta = temp2 * temp2 * temp2;
                temp4 = temp1 * beta;

                if (temp4 > 0.0)
                {
                    temp4 = (4.0 * ptp + temp1 - 2.0) / temp4;
                    if (temp4 > 1.0)
                        r = 1.0 - 2.0 / (temp4 + 1.0);
                    else
                        r = System.Math.Exp((System.Math.Log(sae * ptp) + lnbeta) / ptp);
                }
                else
                {
                    temp4 = (System.Math.Log((1.0 - sae) * pts) + lnbeta) / pts;
                    r = 1.0 - System.Math.Exp(temp4);
                }
            }
            else // if (pts <= 1.0 || ptp <= 1.0)
            {
                // Wilson Hilferty
                temp1 = (temp3 * temp3 - 3.0) / 6.0;
                temp2 = 1.0 / (ptp + ptp - 1.0);
                temp4 = 1.0 / (pts + pts - 1.0);
                beta = 2.0 / (temp2 + temp4);
                temp4 = temp3 * System.Math.Sqrt(beta + temp1) / beta - (temp4 - temp2) * (temp1 + 5.0 / 6.0 - 2.0 / (3.0 * beta));
                r = ptp / (ptp + pts * System.Math.Exp(2.0 * temp4));
            }

            temp1 = 1.0 - ptp;
            temp2 = 1.0 - pts;
            fpu = 0.0;
            xinbta = 1.0;
            xu = 1.0;
            if (r < 0.0001) r = 0.0001;
            if (r > 0.9999) r = 0.9999;
            while (true)
            {
                temp3 = incm_beta(r, ptp, pts, lnbeta);
                temp3 = (temp3 - sae) * System.Math.Exp(lnbeta + temp1 * System.Math.Log(r) + temp2 * System.Math.Log(1.0 - r));
                if ((temp3 * fpu) <= 0.0) xu = xinbta;

                double adj = 1.0;
                bool converged;
                // The inner search shrinks the step until the candidate lies in [0, 1] and its
                // square is below xu. If the iteration has not converged and the candidate is
                // exactly 0 or 1, the step is shrunk once more and the search repeats.
                while (true)
                {
                    do
                    {
                        double temp = temp3 * adj;
                        xinbta = temp * temp;
                        double x1;
                        if (xinbta < xu)
                        {
                            x1 = r - temp;
                            if ((x1 >= 0.0) && (x1 <= 1.0))
                            { x = x1; break; }
                        }
                        adj /= 3.0;
                    } while (true);

                    converged = (xu <= test) || ((temp3 * temp3) <= test);
                    if (converged || ((x != 0.0) && (x != 1.0))) break;
                    adj /= 3.0;
                }

                if (converged) break;

                // A step too small to change r ends the iteration; otherwise r and fpu advance.
                if (x != r)
                {
                    r = x;
                    fpu = temp3;
                }
                else break;
            } // while (true);

            if (skip_p) r = 1.0 - r;
            return (r);
        }

        /// <summary>
        /// Returns a logarithm. z, a degree-8 polynomial in the fractional part c, stands for Γ(1 +
        /// c), and the recurrence Γ(c + m) = (c + 1)…(c + m - 1)·Γ(1 + c) adds ln(c + i) for i =
        /// 1..m-1. x1 = 3.5 gives c = 0.5 and ln z + ln 1.5 + ln 2.5. Between 0 and 1 it subtracts
        /// ln c. Nonpositive x1 returns double.MaxValue.
        /// </summary>
        public static double _Gamma(double x1)
        {
            double z, sum, temp, c, c2, c3, c4, c5, c6, c7, c8;
            int i, num_int;

            double DOUBLEMIN = -0.577191652;
            double DOUBLE1 = 0.988205891;
            double DOUBLE2 = -0.897056937;
            double DOUBLE3 = 0.918206857;
            double DOUBLE4 = -0.756704078;
            double DOUBLE5 = 0.482199394;
            double DOUBLE6 = -0.193527818;
            double DOUBLE7 = 0.035868343;

            sum = 0.0;
            z = 0.0;
            num_int = (int)x1;
            temp = (double)num_int;
            c = x1 - temp;
            c2 = c * c;
            c3 = c2 * c;
            c4 = c3 * c;
            c5 = c4 * c;
            c6 = c5 * c;
            c7 = c6 * c;
            c8 = c7 * c;
            z = 1 + DOUBLEMIN * c
                  + DOUBLE1 * c2
                  + DOUBLE2 * c3
                  + DOUBLE3 * c4
                  + DOUBLE4 * c5
                  + DOUBLE5 * c6
                  + DOUBLE6 * c7
                  + DOUBLE7 * c8;

            if (x1 > 2.0)
            {
                for (i = 1; i < num_int; i++)
                    sum += System.Math.Log(c + (double)i);
                return (sum + System.Math.Log(z));
            }

            if ((x1 >= 1) && (x1 <= 2))
                return System.Math.Log(z);

            if ((x1 > 0) && (x1 < 1))
                return (System.Math.Log(z) - System.Math.Log(c));

            return double.MaxValue; // Huge Number;
        }

        /// <summary>
        /// Uses the same polynomial and recurrence as _Gamma but returns Γ itself. For 1 ≤ x1 ≤ 2
        /// the result is z directly, and between 0 and 1 it is z/c. x1 = 2 takes the middle branch
        /// with c = 0, where z = 1.
        /// </summary>
        public static double Gamma(double x1)
        {
            double z, x2, sum, gamma, temp, c, c2, c3, c4, c5, c6, c7, c8;
            int i, num_int;

            double DOUBLEMIN = -0.577191652;
            double DOUBLE1 = 0.988205891;
            double DOUBLE2 = -0.897056937;
            double DOUBLE3 = 0.918206857;
            double DOUBLE4 = -0.756704078;
            double DOUBLE5 = 0.482199394;
            double DOUBLE6 = -0.193527818;
            double DOUBLE7 = 0.035868343;

            sum = 0.0;
            z = 0.0;
            num_int = (int)x1;
            temp = (double)num_int;
            c = x1 - temp;
            c2 = c * c;
            c3 = c2 * c;
            c4 = c3 * c;
            c5 = c4 * c;
            c6 = c5 * c;
            c7 = c6 * c;
            c8 = c7 * c;
            z = 1 + DOUBLEMIN * c
                  + DOUBLE1 * c2
                  + DOUBLE2 * c3
                  + DOUBLE3 * c4
                  + DOUBLE4 * c5
                  + DOUBLE5 * c6
                  + DOUBLE6 * c7
                  + DOUBLE7 * c8;

            if (x1 > 2.0)
            {
                for (i = 1; i < num_int; i++)
                    sum += System.Math.Log(c + (double)i);
                x2 = sum + System.Math.Log(z);
                gamma = System.Math.Exp(x2);
                return gamma;
            }
            else if ((x1 >= 1.0) && (x1 <= 2.0))
            {
                gamma = z;
                return gamma;
            }
            else if ((x1 > 0.0) && (x1 < 1.0))
            {
                gamma = z / c;
                return gamma;
            }
            else return double.MaxValue; 
        }


        /// <summary>
        /// Returns the two-sided t point with central area alpha. The incoming alpha is replaced by
        /// its complement, invr_beta solves I_x(df/2, 1/2) = 1 - alpha, and t = sqrt(df·(1/x - 1)).
        /// alpha = 0.95 therefore gives the 0.975 quantile. Log-gamma values above 1e25 return NaN
        /// before the inversion is attempted.
        /// </summary>
        public static double t_value(double df, double alpha)
        {
            double p;

            alpha = 1.0 - alpha;
            double alpha1 = df / 2.0;
            double beta = 0.5;
            double alpha_plus_beta = alpha1 + beta;

            double dummy1 = Gamma_Log(alpha1);
            double dummy2 = Gamma_Log(beta);
            double dummy3 = Gamma_Log(alpha_plus_beta);
            if (dummy1 > 1.0E+25 || dummy2 > 1.0E+25 || dummy3 > 1.0E+25) {
               return(double.NaN);
              }

            double logbeta = dummy1 + dummy2 - dummy3;

            double newalpha = invr_beta(alpha, alpha1, beta, logbeta);

            p = df * (1 / newalpha - 1.0);
            p = System.Math.Sqrt(p);
            return (p);
        }

        /// <summary>
        /// Returns the same value as LnBeta.
        /// </summary>
        public static double lnbeta(double p, double q)
        {
            return (Gamma_Log(p) + Gamma_Log(q) - Gamma_Log(p + q));
        }

        /// <summary>
        /// Computes the digamma ψ(x) for x &gt; 0. Below 8 it shifts the argument up with ψ(x) =
        /// ψ(x + m) - Σ 1/(x + i) for i = 0..m-1 and m = 8 - floor(x), so the asymptotic formula
        /// always runs at 8 plus the fractional part. x = 2.5 subtracts 1/2.5, 1/3.5, …, 1/7.5 and
        /// adds ψ(8.5).
        /// </summary>
        public static double Psi(double x)
        {
            if (double.IsNaN(x) || x <= 0.0) return (double.NaN);

            if (x >= 8.0) return (Approximate_Psi(x));

            double sum = 0.0;
            int intx = (int)x;

            for (int i = 0; i < 8 - intx; i++)
                sum -= 1.0 / (i + x);

            return sum + Approximate_Psi(8.0 + (x - intx));
        }



        private static double Approximate_Psi(double u)
        // Asymptotic expansion of the digamma function, accurate for larger arguments.
        {
            // Nested form of ln u - 1/(2u) - 1/(12u²) + 1/(120u⁴) - 1/(252u⁶).
            return (System.Math.Log(u) - (1.0 + (1.0 - (0.1 - 1 / (21 * u * u)) / (u * u)) / (6 * u)) / (2 * u));
        }

        /// <summary>
        /// Computes the trigamma ψ'(x) by the same shift, ψ'(x) = ψ'(x + m) + Σ 1/(x + i)², and
        /// evaluates the asymptotic series at 8 plus the fractional part.
        /// </summary>
        public static double Psi_Prime(double x)
        {
            if (double.IsNaN(x) || x <= 0.0) return (double.NaN);

            if (x >= 8.0) return (get_Approximate_Psi_Prime(x));

            int intx = (int)x;
            double ans = 0.0;

            for (int i = 0; i < 8 - intx; i++)
                ans += (1.0 / System.Math.Pow(x + i, 2.0));

            return ans + get_Approximate_Psi_Prime(8.0 + (x - intx));
        }

        public static double Psi_Computations_Value(double argmnt, int nn)
        // psi computation based on Karian and Dudewicz
        // let n = nn and z = argmnt
        // returns sum (((n - 1)/n)z)^j / (n^j * (n + 1)(n + 3)...(n + 2j - 1), j from 0 to infinity
        {
            // fact holds (j + 1)! and prod holds (nn + 1)(nn + 3)…(nn + 2j - 1). Each added term
            // is (nn - 1)^(2j+1)·argmnt^(j+1) / (nn^(j+1)·fact·prod), with the powers of nn - 1
            // and nn taken through exp and log. The series stops after 30 terms past the linear
            // one. nn = 1 makes every added term 0, because ln 0 is -∞.
            double fact = 1.0;
            double prod = 1.0;
            double out1 = 1.0 + ((double)(nn - 1) / nn) * argmnt;
            int j;

            for (j = 1; j <= 30; j++)
            {
                int forfact = j + 1;
                prod *= nn + 2 * j - 1;
                fact *= forfact;
                int John = 2 * j + 1;
                out1 += (System.Math.Exp(John * (System.Math.Log((double)(nn - 1)))) /
                        (System.Math.Exp(forfact * (System.Math.Log((double)nn))) * fact * prod)) * System.Math.Pow(argmnt, forfact);
            }

            return (out1);
        }

        private static double get_Approximate_Psi_Prime(double u)
        {
            // Nested form of 1/u + 1/(2u²) + 1/(6u³) - 1/(30u⁵) + 1/(42u⁷).
            return ((1.0 + (1.0 + (1.0 - (0.2 - 1 / (7 * u * u)) / (u * u)) / (3 * u)) / (2 * u)) / u);
        }


        public static double T_Val(int dof, double alpha)
        //==================================================================================
        // % Make sure alpha is either .1, .05, or .01 if so assign cut value to tcut
        // %   othewerwise calculate tcut given alpha
        //==================================================================================
        {
            // Table_Cut rows correspond to alpha 0.1, 0.05 and 0.01, and its columns to degrees of
            // freedom 1..30. Above 30 the cutoff is Alpha_Cut[i] + Dof_Cut[i]/dof. dof = 10 with
            // alpha = 0.05 reads Table_Cut[1, 9] = 2.228, and dof = 40 gives 1.958 + 2.52/40 ≈
            // 2.021.
            double[] Alpha_Cut = { 1.645, 1.958, 2.575 };
            double[] Dof_Cut = { 1.59, 2.52, 5.22 };
            double[,] Table_Cut =
            {
                { 6.314, 2.92, 2.353, 2.132, 2.015, 1.943, 1.895, 1.86, 1.833, 1.812, 1.796, 1.782, 1.771,
                  1.761, 1.753, 1.746, 1.74, 1.734, 1.729, 1.725, 1.721, 1.717, 1.714, 1.711, 1.708, 1.706,
                  1.703, 1.701, 1.699, 1.697 },

                { 12.71, 4.303, 3.182, 2.776, 2.571, 2.447, 2.365, 2.306, 2.262, 2.228, 2.201, 2.179,2.16,
                  2.145, 2.131, 2.12, 2.11, 2.101, 2.093, 2.086, 2.08, 2.074, 2.069, 2.064, 2.06, 2.056,
                  2.052, 2.048, 2.045, 2.042 },

                { 63.66, 9.925, 5.841, 4.604, 4.032, 3.707, 3.499, 3.355, 3.25, 3.169, 3.106, 3.055, 3.012,
                   2.977, 2.947, 2.921, 2.898, 2.878, 2.861, 2.845, 2.831, 2.819, 2.807, 2.797, 2.787,
                   2.779, 2.771, 2.763, 2.756, 2.75 }
            };

            // Find out which 'alpha' cutoff value it is
            int i;
            // alpha is matched within 1e-10, so a value such as 0.1 produced by arithmetic still
            // selects a row. Any other alpha gives NaN, as does dof ≤ 0.
            if (System.Math.Abs(alpha - 0.1) < 1.0E-10) i = 0;
            else if (System.Math.Abs(alpha - 0.05) < 1.0E-10) i = 1;
            else if (System.Math.Abs(alpha - 0.01) < 1.0E-10) i = 2;
            else return (double.NaN);

            if (dof > 0 && dof <= 30)
            {
                int j = dof - 1;
                return (Table_Cut[i, j]);
            }

            if (dof > 0) return (Alpha_Cut[i] + Dof_Cut[i] / dof);

            return (double.NaN);
        }


        /// <summary>
        /// Uses the same interpolation as Percentile, with extra guards for n &lt; 1, NaN p and a
        /// single value. n = 8 and p = 0.25 give rank 1.75, so the result is data[1] +
        /// 0.75·(data[2] - data[1]). p must lie in [0, 1] and the data must be sorted ascending.
        /// </summary>
        public static double Quartile(int n, double p, double[] ordered_data)
        {
            if (n < 1 || ordered_data == null || double.IsNaN(p)) return (double.NaN);

            if (n == 1) return (ordered_data[0]);

            if (ordered_data == null) return (double.NaN);

            double rank = p * (n - 1);

            int irank = (int)rank;
            int lb = (int)rank;
            double temp = rank - (double)irank;

            if (temp == 0.0)
                return ordered_data[lb];
            else
                return (ordered_data[lb] + temp * (ordered_data[lb + 1] - ordered_data[lb]));
        }


        public static double V_Hat(int n, double[] data)
        // This function calculates a statistic whose distribution is used to check
        // the internal consistency of the user defined weights
        {
            double sum_cubed = 0.0, stdv = 0.0;

            // Needs at least three values. The result is calc_Sum_Cubed divided by the cube of
            // calc_Standard_Deviation, and a zero sum gives NaN.
            if (n < 3) return (double.NaN);

            stdv = GStat.calc_Standard_Deviation(n, data);
            sum_cubed = HUH.calc_Sum_Cubed(n, data);
            if (sum_cubed == 0.0) return (double.NaN);

            return (sum_cubed / System.Math.Pow(stdv, 3.0));
        }


        /// <summary>
        /// Counts distinct values by sorting a copy, so the caller's array is not reordered, and
        /// then counting positions where a value differs from its predecessor. Any NaN returns -1;
        /// n &lt; 1 or null data returns 0. {3, 1, 3, 2} sorts to {1, 2, 3, 3} and gives 3.
        /// </summary>
        public static int Distinct_Count(int n, double[] data)
        {
            int i;
            int count = 1;

            if (n < 1) return (0);
            if (data == null) return (0);

            double previous;
            double[] sorted = new double[n];

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(data[i])) return (-1);
                sorted[i] = data[i];
            }

            // Sorting makes equal values adjacent, and the single pass below depends on that.
            // Sort.bobsort is given indices 0 and n - 1.
            Sort.bobsort(sorted, 0, n - 1);

            previous = sorted[0];
            for (i = 1; i < n; i++)
            {
                if (sorted[i] != previous)
                {
                    count++;
                    previous = sorted[i];
                }
            }

            return count;
        }

        /// <summary>
        /// Sizes of the groups of tied values, in ascending order of value; each size is at least
        /// 2. Null when nothing is tied, n &lt; 2, or a value is NaN. For example {1, 2, 2, 3, 3, 3}
        /// gives {2, 3}.
        /// </summary>
        public static int[] get_Ties_Vector(int n, double[] data)
        {
            int i, run, groups = 0;

            if (n < 2 || data == null) return (null);

            double[] sorted = new double[n];
            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(data[i])) return (null);
                sorted[i] = data[i];
            }
            Sort.bobsort(sorted, 0, n - 1);

            // Every tie group has at least two members, so there are at most n/2 groups and sizes
            // always has room.
            int[] sizes = new int[n / 2];
            run = 1;
            // i runs to n, one past the last index, so the else branch records the final run. The
            // i < n test keeps sorted[n] from being read.
            for (i = 1; i <= n; i++)
            {
                if (i < n && sorted[i] == sorted[i - 1])
                {
                    run++;
                }
                else
                {
                    if (run > 1) sizes[groups++] = run;
                    run = 1;
                }
            }

            if (groups == 0) return (null);

            int[] ties = new int[groups];
            Array.Copy(sizes, ties, groups);
            return ties;
        }


        /// <summary>
        /// Returns zcut + S·(1 + 2·zcut²)/(6·sqrt(n)·stdv³), where S comes from Sum_Cubed. n &lt; 3
        /// or NaN data makes S NaN, and so the result. The caller supplies stdv.
        /// </summary>
        public static double ModCon_Value(int n, double stdv, double zcut, double[] data)
        {
            double sum_cubed = Sum_Cubed(n, data);

            return (zcut + sum_cubed * (1.0 + 2.0 * zcut * zcut) /
                (6.0 * System.Math.Sqrt((double)n) * System.Math.Pow(stdv, 3.0)));
        }


        /// <summary>
        /// Computes n·Σ(xᵢ - mean)³ / ((n - 1)(n - 2)). n &lt; 3 would divide by zero, so it
        /// returns NaN, as it does for any NaN value. {1, 2, 6} has mean 3 and cubed deviations -8,
        /// -1 and 27, giving 3·18/(2·1) = 27.
        /// </summary>
        public static double Sum_Cubed(int n, double[] data)
        {
            int i;
            double sum_data = 0.0,
                    sum_diff_cubed = 0.0,
                    dataMean;

            if (n < 3) return (double.NaN);

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(data[i])) return (double.NaN);
                sum_data += data[i];
            }
            dataMean = sum_data / n;

            for (i = 0; i < n; i++)
                sum_diff_cubed += (System.Math.Pow(data[i] - dataMean, 3.0));

            return ((n * sum_diff_cubed) / ((n - 1.0) * (n - 2.0)));
        }

        /// <summary>
        /// Piecewise-linear approximations in n, one set for each supported ConfCoef (0.90, 0.95,
        /// 0.975, 0.99), matched by exact equality. The segments cover 5–9, 10–19 and 20–40, with a
        /// 1/n form above 40. Other ConfCoef values and n &lt; 5 give NaN. n = 25 at 0.95 gives
        /// 0.038 + 5·0.0003 = 0.0395.
        /// </summary>
        public static double Crit_Beta(int n, double ConfCoef)
        {
            if (n < 5) return (double.NaN);

            if (ConfCoef == 0.90)
            {
                if (n > 40)
                    return (0.1 - (0.264 / n));
                else if (n >= 20)
                    return (0.0866 + (n - 20) * 0.00034);
                else if (n >= 10)
                    return (0.0724 + (n - 10) * 0.00142);
                else return (0.0432 + (n - 5) * 0.00584);
            }
            else if (ConfCoef == 0.95)
            {
                if (n > 40)
                    return (0.05 - (0.240 / n));
                else if (n >= 20)
                    return (0.038 + (n - 20) * 0.0003);
                else if (n >= 10)
                    return (0.0267 + (n - 10) * 0.00113);
                else return (0.0086 + (n - 5) * 0.00362);
            }
            else if (ConfCoef == 0.975)
            {
                if (n > 40)
                    return (0.025 - (0.188 / n));
                else if (n >= 20)
                    return (0.0159 + (n - 20) * 0.00017);
                else if (n >= 10)
                    return (0.0086 + (n - 10) * 0.00071);
                else return (0.0010 + (n - 5) * 0.00152);
            }
            else if (ConfCoef == 0.99)
            {
                if (n > 40)
                    return (0.01 - (0.120 / n));
                else if (n >= 20)
                    return (0.0046 + (n - 20) * 0.00012);
                else if (n >= 10)
                    return (0.0015 + (n - 10) * 0.00031);
                else return (0.008001 + (n - 5) * 0.0003);
            }

            return (double.NaN);
        }


        /// <summary>
        /// Plain sum of the first n weights; null weights give NaN.
        /// </summary>
        public static double Sum_Of_Weights(int n, double[] wts)
        {
            double wsum = 0.0;

            if (wts == null) return (double.NaN);

            for (int i = 0; i < n; i++) wsum += wts[i];

            return (wsum);
        }




        public static double beta_inc(double x, double p, double q, double beta)
        // Returns the value of the incomplete beta function for x
        {
            // No argument checks are made here. betain receives x, p, q and the log beta as given,
            // and only its fault code turns into NaN.
            int IFAULT = 0;

            double newbeta = Burkardt.betain(x, p, q, beta, ref IFAULT);
            if (IFAULT != 0) return (double.NaN);	// Error in BETAIN

            return newbeta;
        }



        /// <summary>
        /// TrimVec holds new_n values. Its first and last entries are weighted by g + 1 and the
        /// interior ones by 1, and the total is divided by n. When new_n = n - 2g the weights add
        /// to n. For n = 10, g = 2 and new_n = 6 the result is (3·v0 + v1 + v2 + v3 + v4 +
        /// 3·v5)/10. new_n must be at least 2.
        /// </summary>
        public static double Trimmed_Winsor_Mean(int n, int g, int new_n, double[] TrimVec)
        {
            double running_sum = 0.0;

            for (int current_index = 1; current_index < (new_n - 1); current_index++)
                running_sum += TrimVec[current_index];

            return ((1.0 / (double)n) * ((g + 1) * (TrimVec[0]) + running_sum + (g + 1) * (TrimVec[new_n - 1])));
        }


        /// <summary>
        /// Sums squared deviations from TrimMean with the same weights: g + 1 on the first and last
        /// entries and 1 on the interior ones.
        /// </summary>
        public static double Trimmed_Sum_Of_Squares(int new_n, int g, double TrimMean, double[] TrimVec)
        {
            double running_sum = 0.0;
            double first_term, third_term;

            for (int current_index = 1; current_index < (new_n - 1); current_index++)
                running_sum += System.Math.Pow(TrimVec[current_index] - TrimMean, 2.0);

            first_term = (g + 1) * System.Math.Pow(TrimVec[0] - TrimMean, 2.0);
            third_term = (g + 1) * System.Math.Pow(TrimVec[new_n - 1] - TrimMean, 2.0);

            return (first_term + running_sum + third_term);
        }

        /// <summary>
        /// Divides the weighted sum of squares by new_n - 1.
        /// </summary>
        public static double Trimmed_Winsor_Variance(int n, int new_n, int g, double TrimWinsorMean, double[] TrimVec)
        {
            double SS = Trimmed_Sum_Of_Squares(new_n, g, TrimWinsorMean, TrimVec);

            return (SS / (double)(new_n - 1));
        }

    }


}
