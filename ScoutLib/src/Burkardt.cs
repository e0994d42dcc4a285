using System;

namespace ScoutLib
{
    /// <summary>
    /// Numerical helpers: an inverse binomial CDF at p = 0.5, log-gamma, tabulated incomplete-beta
    /// test values, and the incomplete beta ratio.
    /// </summary>
    public class Burkardt
    {

        //------------------------------------------------------------------------------
        public static int BINOMIAL_CDF_INV(int n, double Alpha, out int Previous)
        //------------------------------------------------------------------------------
        {
            double cdf;
            int index;
            double pdf;

            // Previous starts at 0 so it is always assigned, even on the early error return.
            Previous = 0;

            if (Alpha < 0.0 || 1.0 < Alpha)
            {
                return int.MaxValue;
            }

            cdf = 0.0;

            for (index = 0; index <= n; index++)
            {
                pdf = Calc.Binomial_Probability(n, index, 0.5);
                cdf = cdf + pdf;

                // Example with n = 2, where the terms are 0.25, 0.5 and 0.25. Alpha 0.3 passes
                // 0.25 at index 0 and is below 0.75, so the result is 1.
                if (Alpha < cdf)
                {
                    return index;
                }

                // This is an exact floating comparison, so it only matters when Alpha equals a
                // running sum bit for bit.
                if (Alpha == cdf)
                {
                    Previous = index;
                    return index;
                }

                // Previous tracks the last index scanned, so it holds n if the loop ends.
                Previous = index;
            }

            // The loop is only left without a return when rounding keeps the running sum at or
            // below Alpha, for example Alpha 1.0. The result is then n.
            index = Previous;

            return index;
        }


        //*****************************************************************************80
        public static double alogam(double x, ref int ifault)
        {
            //****************************************************************************80
            //
            //  Purpose:
            //
            //    ALOGAM computes the logarithm of the gamma function.
            //
            //  Reference:
            //
            //    Algorithm 291:
            //    Logarithm of Gamma Function,
            //    Communications of the ACM,
            //    Volume 9, Number 9, September 1966, page 684.
            //
            //  Parameters:
            //
            //    Input, double X, the argument of the Gamma function.  0 < X.
            //
            //    Input, int &IFAULT, error flag.
            //    0, no error.
            //    1, X <= 0.
            //
            //    Output, double ALOGAM, the logarithm of the gamma function of X.
            //
            double wvalue;

            // This constant is the value of ln(sqrt(2*pi)) used in Stirling's series.
            const double gr = 0.918938533204673e0;
            const double half = 0.5e0;
            const double r0 = 0.083333333333333;
            const double r1 = -0.002777777777778;
            double x0;
            double x2;

            // For a non-positive argument the result is 0 with ifault 1, so callers must check
            // ifault rather than the value.
            if (x <= 0.0)
            {
                ifault = 1;
                wvalue = 0.0;
                return wvalue;
            }

            ifault = 0;

            x0 = x;
            double fx;

            // Below 7 the argument is raised to at least 7 by recurrence, because the series is
            // accurate only for larger arguments. The product x(x+1)... is then subtracted in log
            // form. Example: x = 5 multiplies 5 * 6 = 30, continues at 7, and subtracts ln 30.
            if (x < 7.0)
            {
                fx = 1.0;
                double z = x0;
                while (z < 7.0)
                {
                    fx = fx * z;
                    z += 1.0;
                }

                x0 = z;
                fx = -Math.Log(fx);
            }
            else
            {
                fx = 0.0;
            }

            const double r3 = -0.000595238095238e0;
            const double r4 = 0.000793650793651e0;

            // x2 is 1/x0^2, so the Horner form adds the terms 1/(12x), -1/(360x^3), 1/(1260x^5)
            // and -1/(1680x^7).
            x2 = 1.0 / x0 / x0;

            wvalue = fx + (x0 - half) * Math.Log(x0)
                     - x0 + gr + ((((r3 * x2 + r4) * x2 + r1) * x2 + r0) / x0);

            return wvalue;
        }


        //*****************************************************************************80
        public static void beta_inc_values(ref int n_data, ref double a, ref double b, ref double x,
                ref double fx)
        {
            //****************************************************************************80
            //
            //  Purpose:
            //
            //    BETA_INC_VALUES returns some values of the incomplete Beta function.
            //
            //  Discussion:
            //
            //    The (normalized) incomplete Beta function may be written
            //
            //      BetaInc(A,B,X) = Integral (0 to X) T^(A-1) (1-T)^(B-1) dT
            //                     / Integral (0 to 1) T^(A-1) (1-T)^(B-1) dT
            //                     = Beta(X;A,B) / Beta(A,B)
            //
            //    Thus,
            //
            //      BetaInc(A,B,0.0) = 0.0
            //      BetaInc(A,B,1.0) = 1.0
            //      BetaInc(A,1,X) = X^A
            //      BetaInc(A,B,X) + BetaInc(B,A,1-X) = 1.0
            //
            //    The formula
            //
            //      BetaInc(A+1,B,X) = BetaInc(A,B,X) - X^A * (1-X)^B / ( A * Beta(A,B) )
            //
            //    can be used to efficiently compute values for a range of A and B.
            //
            //  Reference:
            //
            //    Handbook of Mathematical Functions,
            //    US Department of Commerce, 1964, pages 944-945.
            //
            //    The Mathematica Book,
            //    Fourth Edition,
            //    Wolfram Media / Cambridge University Press, 1999.
            //
            //  Parameters:
            //
            //    Input/output, int &N_DATA.  The user sets N_DATA to 0 before the
            //    first call.  On each call, the routine increments N_DATA by 1,
            //    and returns the corresponding data, until no more data
            //    is available.  At that point, the routine resets N_DATA to 0.
            //
            //    Output, double &A, &B, the arguments of the function.
            //
            //    Output, double &X, the point where the function is evaluated.
            //
            //    Output, double &FX, the value of the function.
            //
            const int N_MAX = 42;

            double[] a_vec =  {
                0.5E+00,  0.5E+00, 0.5E+00,
                1.0E+00,  1.0E+00, 1.0E+00, 1.0E+00, 1.0E+00,
                2.0E+00,  2.0E+00,  2.0E+00,  2.0E+00,
                2.0E+00,  2.0E+00,  2.0E+00,  2.0E+00,
                2.0E+00,  5.5E+00, 10.0E+00, 10.0E+00,
                10.0E+00, 10.0E+00, 20.0E+00, 20.0E+00,
                20.0E+00, 20.0E+00, 20.0E+00, 30.0E+00,
                30.0E+00, 40.0E+00,  1.0E+00,  1.0E+00,
                1.0E+00,  1.0E+00,  1.0E+00,  1.0E+00,
                1.0E+00,  1.0E+00,  2.0E+00,  3.0E+00,
                4.0E+00,  5.0E+00
            };

            double[] b_vec =  {
                0.5E+00, 0.5E+00, 0.5E+00,
                0.5E+00, 0.5E+00, 0.5E+00, 0.5E+00, 1.0E+00,
                2.0E+00, 2.0E+00, 2.0E+00, 2.0E+00,
                2.0E+00, 2.0E+00, 2.0E+00, 2.0E+00,
                2.0E+00, 5.0E+00, 0.5E+00, 5.0E+00,
                5.0E+00, 10.0E+00, 5.0E+00, 10.0E+00,
                10.0E+00, 20.0E+00, 20.0E+00, 10.0E+00,
                10.0E+00, 20.0E+00, 0.5E+00, 0.5E+00,
                0.5E+00, 0.5E+00, 2.0E+00, 3.0E+00,
                4.0E+00, 5.0E+00, 2.0E+00, 2.0E+00,
                2.0E+00, 2.0E+00
            };

            double[] fx_vec =  {
                0.06376856085851985E+00,
                0.2048327646991335E+00,
                1.0E+00,
                0.0000000000000000E+00,
                0.5012562893380045E-02,
                0.5131670194948620E-01,
                0.2928932188134525E+00,
                0.5000000000000000E+00,
                0.28000E-01,
                0.10400E+00,
                0.21600E+00,
                0.35200E+00,
                0.50000E+00,
                0.64800E+00,
                0.78400E+00,
                0.89600E+00,
                0.97200E+00,
                0.43619088505597770E+00,
                0.15164090963470990E+00,
                0.08978271484375E+00,
                1.0,
                0.5000000000000000E+00,
                0.45987732975757910E+00,
                0.21468161023717390E+00,
                0.95073648269578750E+00,
                0.5000000000000000E+00,
                0.89794136871059180E+00,
                0.22412974918083660E+00,
                0.7586405487192086E+00,
                0.7001783247477069E+00,
                0.05131670194948620E+00,
                0.10557280900008410E+00,
                0.16333997346592450E+00,
                0.22540333075851660E+00,
                0.36000E+00,
                0.48800E+00,
                0.59040E+00,
                0.67232E+00,
                0.21600E+00,
                0.08370E+00,
                0.03078E+00,
                0.01093500E+00
            };

            double[] x_vec = {
                0.01E+00,
                0.10E+00,
                1.00E+00,
                0.0E+00,
                0.01E+00,
                0.10E+00,
                0.50E+00,
                0.50E+00,
                0.10E+00,
                0.20E+00,
                0.30E+00,
                0.40E+00,
                0.50E+00,
                0.60E+00,
                0.70E+00,
                0.80E+00,
                0.90E+00,
                0.50E+00,
                0.90E+00,
                0.50E+00,
                1.00E+00,
                0.50E+00,
                0.80E+00,
                0.60E+00,
                0.80E+00,
                0.50E+00,
                0.60E+00,
                0.70E+00,
                0.80E+00,
                0.70E+00,
                0.10E+00,
                0.20E+00,
                0.30E+00,
                0.40E+00,
                0.20E+00,
                0.20E+00,
                0.20E+00,
                0.20E+00,
                0.30E+00,
                0.30E+00,
                0.30E+00,
                0.30E+00
            };

            // A negative counter is treated as 0, so the next call returns the first entry.
            if (n_data < 0)
            {
                n_data = 0;
            }

            n_data = n_data + 1;

            // Past the 42nd entry the outputs are zeroed and n_data resets to 0. A caller loops
            // until it sees 0 again.
            if (N_MAX < n_data)
            {
                n_data = 0;
                a = 0.0;
                b = 0.0;
                x = 0.0;
                fx = 0.0;
            }
            else
            {
                // Entries are stored zero-based, while n_data counts from 1 after the increment.
                a = a_vec[n_data - 1];
                b = b_vec[n_data - 1];
                x = x_vec[n_data - 1];
                fx = fx_vec[n_data - 1];
            }
        }


        //*****************************************************************************80
        public static double betain(double x, double p, double q, double beta, ref int ifault)
        {
            //****************************************************************************80
            //
            //  Purpose:
            //
            //    BETAIN computes the incomplete Beta function ratio.
            //
            //  Reference:
            //
            //    Algorithm AS 63:
            //    The Incomplete Beta Integral,
            //    Applied Statistics,
            //    Volume 22, Number 3, 1973, pages 409-411.
            //
            //  Parameters:
            //
            //    Input, double X, the argument, between 0 and 1.
            //
            //    Input, double P, Q, the parameters, which
            //    must be positive.
            //
            //    Input, double BETA, the logarithm of the complete
            //    beta function.
            //
            //    Input, int &IFAULT, error flag.
            //    0, no errors.
            //    1, P <= 0 or Q <= 0.
            //    2, X < 0 or 1 < X
            //
            //    Output, double BETAIN, the value of the incomplete
            //    Beta function ratio.
            //
            double acu = 1.0E-15;
            double ai;
            bool indx;
            int ns;
            double pp;
            double psq;
            double qq;
            double rx;
            double temp;
            // Value starts as x, so invalid inputs and the endpoints 0 and 1 return x itself. For
            // the endpoints that value is also the correct ratio.
            double value = x;
            double xx;
            //
            //  Check.
            //
            ifault = 0;

            if (p <= 0.0 || q <= 0.0)
            {
                ifault = 1;
                return value;
            }

            if (x < 0.0 || 1.0 < x)
            {
                ifault = 2;
                return value;
            }

            if (x == 0.0 || x == 1.0)
            {
                return value;
            }

            psq = p + q;
            double cx = 1.0 - x;

            // When x is above the mean p/(p+q), the problem is swapped to 1 - x with q and p
            // exchanged, which speeds convergence. Indx records the swap so the result can be
            // complemented at the end.
            if (p < psq * x)
            {
                xx = cx;
                cx = x;
                pp = q;
                qq = p;
                indx = true;
            }
            else
            {
                xx = x;
                pp = p;
                qq = q;
                indx = false;
            }

            double term = 1.0;
            ai = 1.0;
            value = 1.0;
            // Ns counts how many reduction steps use qq - ai before the series switches to the
            // growing psq factor.
            ns = (int)(qq + cx * psq);
            //
            //  Use soper's reduction formulas.
            //
            rx = xx / cx;
            temp = qq - ai;
            // When ns is 0, the ratio uses xx alone instead of xx / cx.
            if (ns == 0)
            {
                rx = xx;
            }

            while (true)
            {
                term = term * temp * rx / (pp + ai);
                value = value + term;
                temp = Math.Abs(term);

                // The series stops only when the term is below acu both absolutely and relative to
                // the running sum. There is no iteration cap.
                if (temp <= acu && temp <= acu * value)
                {
                    // Beta must be the natural log of the complete beta function B(p, q); a wrong
                    // value scales the whole result.
                    value = value * Math.Exp(pp * Math.Log(xx)
                                             + (qq - 1.0) * Math.Log(cx) - beta) / pp;

                    if (indx)
                    {
                        value = 1.0 - value;
                    }

                    break;
                }

                ai = ai + 1.0;
                ns = ns - 1;

                if (0 <= ns)
                {
                    temp = qq - ai;
                    if (ns == 0)
                    {
                        rx = xx;
                    }
                }
                else
                {
                    // After the reduction steps run out, each further term multiplies by the
                    // running p+q+k, which then grows by 1 per step.
                    temp = psq;
                    psq += 1.0;
                }
            }

            return value;
        }


    }
}
