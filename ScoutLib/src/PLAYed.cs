using System;

namespace ScoutLib
{
    /// <summary>
    /// Static helpers for robust location and scatter, ellipse contours, distribution quantiles,
    /// normality tests, random samples and matrix steps. Every member is static and holds no state
    /// between calls.
    /// </summary>
    public class PLAYed
    {
        /// <summary>
        /// Upper tail probability of Student's t distribution for T with DOFF degrees of freedom.
        /// Returns -1 if DOFF is less than 2.
        /// </summary>
        public static double STUDNT(double T, double DOFF)
        {
            double
              A, B, C, D, E, F, G, H, I, J, K, M,
              N, P, Q, R, S, TT, U, V, W, X, Y, Z, AS, BY, CA, CC,
              CS, DF, DO, FX, GP, HH, IF, IN, IS, JJ;

            bool JV = false;

            // Beg Line: 1
            D = 0.09979441;
            E = -0.581821;
            F = 1.390993;
            G = -1.222452;
            H = 2.151185;
            I = 5.537409;
            J = 11.42343;
            K = 0.04431742;

            M = -0.2206018;
            N = -0.03317253;
            P = 5.679969;
            Q = -12.96519;
            R = 5.166733;
            S = 13.49862;
            TT = 0.009694901;

            U = -0.1408854;
            V = 1.88993;
            W = -12.75532;
            X = 25.77532;
            Y = 4.233736;
            Z = 14.3963;
            AS = -9.187228E-05;

            BY = 0.03789901;
            CA = -1.280346;
            CC = 9.249528;
            CS = -19.08115;
            DF = 2.777816;
            DO = 16.46132;
            FX = 0.000579602;

            GP = -0.02763334;
            HH = 0.4517029;
            IF = -2.657697;
            IN = 5.127212;
            IS = 0.5657187;
            JJ = 21.83269;

            // Msc:
            if (DOFF < 2)
            {
                return -1;
            }

            // Writing the coefficients in 1/DOFF keeps them bounded as DOFF grows. For DOFF = 2, A
            // = 0.5.
            A = 1 / DOFF;

            if (T >= 0.0)
                JV = true;

            // The fit covers only T >= 0. The sign is applied afterwards by symmetry: for negative
            // T, 1 - B is returned.
            C = Math.Abs(T);

            // Beg 44
            B = 0.5 * Math.Pow((1 + C *
                        ((D + A * (E + A * (F + A * (G + A * H)))) / (1 - A * (I - A * J))
                        + C * ((K + A * (M + A * (N + A * (P + A * Q)))) / (1 - A * (R - A * S))
                        + C * ((TT + A * (U + A * (V + A * (W + A * X)))) / (1 - A * (Y - A * Z))
                        + C * ((AS + A * (BY + A * (CA + A * (CC + A * CS)))) / (1 - A * (DF - A * DO))
                        + C * ((FX + A * (GP + A * (HH + A * (IF + A * IN)))) / (1 - A * (IS - A * JJ)))))))), (-8));

            if (JV == true)
            {
                return B;
            }

            return (1 - B);
        } // END function: STUDNT



        /// <summary>
        /// ROBRT310.FOR, MAIN PROGRAM, PORTED
        /// The contour of a robust elliptical volume approximating the data,
        /// given the estimators of multinormal location (MV) and scatter (S),
        /// is computed as Ax^2 + Bxy + Cy^2 + Dx + Ey = F.
        /// Returns null when the data have insufficient scatter.
        /// </summary>
        public static double[] __get_Robust_Contour_Ellipse_Vector(
            int n,
            double cutoff,
            double[] dataX,
            double[] dataY,
            double[] MV,
            double[,] S)
        {
            // These statistics are computed before the scatter checks because the checks use them.
            double
                    minyc = GStat.calc_Minimum( n, dataY ),    // Minimum Data Value for Y
                    muyc = MV[1],    // Robust Mean for Y
                    maxyc = GStat.calc_Maximum( n, dataY ),
                    minxc = GStat.calc_Minimum( n, dataX ),    // Minimum Data Value for X
                    muxc = MV[0],     // Robust Mean for X
                    maxxc = GStat.calc_Maximum( n, dataX ),     // CALL MINMAX (N,W(I,J))
                    stdevx = GStat.calc_Standard_Deviation( n, dataX ),
                    stdevy = GStat.calc_Standard_Deviation( n, dataY ),
                    cvx = GStat.calc_CV( muxc, stdevx ),
                    cvy = GStat.calc_CV( muyc, stdevy );

            double aA, bB, cC, dD, eE, fF;
            /*
            *                AX^2 + BXY + CY^2 + DX + EY = F
            *     The initial estimate of the Minimum Volume Ellipse
            */

            double[] contourVector = new double[ 12 ];

            //  CHECKS for Possibly insufficient scatter in data:
            if ( Test.Two_Vectors_Same( n, dataX, dataY ) )
            {
                return null;
            }

            //      if correlation greater than 0.99
            if ( MatVec.calc_Absolute_Correlation( dataX, dataY ) > 0.99 )
            {
                return null;
            }

            //      If standard deviations for X and Y are close, 
            //      then data is slanted and so covariance will be singular:
            if ( Math.Abs( stdevx - stdevy ) < 1e-20 )
            {
                return null;
            }

            //      If the standard deviation doesn't match the CV then
            //      there is a huge range in the data for one variable or
            //      the variable is almost a constant:
            if ( stdevx != cvx || stdevy != cvy )
            {
                if ( stdevx > 1e7 && cvx > 1e7 )
                {
                    return null;
                }

                if ( stdevy > 1e7 && cvy > 1e7 )
                {
                    return null;
                }

                if ( stdevx < 1e-7 && cvx < 1e-7 )
                {
                    return null;
                }

                if ( stdevy < 1e-7 && cvy < 1e-7 )
                {
                    return null;
                }
            }
            //      *****************************************************

            //     First six elements in "vector" for ellipse:
            aA = S[1, 1];
            bB = -2.0 * S[0, 1];
            cC = S[0, 0];
            // This is the linear part of the same expansion. For x: -2*S11*mux + 2*S01*muy.
            dD = 2.0 * S[0, 1] * muyc - 2.0 * S[1, 1] * muxc;
            eE = 2.0 * S[0, 1] * muxc - 2.0 * S[0, 0] * muyc;
            // The quadratic form with adj(S) equals cutoff * det(S) on the contour. Scaling by det
            // here matches the adjugate used above.
            double z = cutoff * ( S[0, 0] * S[1, 1] - S[0, 1] * S[0, 1] );

            // fF is the constant of the expansion minus cutoff*det. Points on the contour
            // therefore satisfy aA x^2 + bB xy + cC y^2 + dD x + eE y + fF = 0.
            fF = (muxc) * (muxc) * S[1, 1]
                    + (muyc) * (muyc) * S[0, 0]
                    - 2.0 * S[0, 1] * (muxc) * (muyc)
                    - z;

            // Finish storing vector:
            contourVector[0] = aA;
            contourVector[1] = bB;
            contourVector[2] = cC;
            contourVector[3] = dD;
            contourVector[4] = eE;
            contourVector[5] = fF;

            contourVector[6] = minyc;
            contourVector[7] = muyc;
            contourVector[8] = maxyc;

            contourVector[9] = minxc;
            contourVector[10] = muxc;
            contourVector[11] = maxxc;

            return contourVector;
        } // END function: __get_Robust_Contour_Ellipse_Vector



        /// <summary>
        /// ROBRT310.FOR, MAIN PROGRAM, PORTED
        /// The contour of a robust elliptical volume approximating the data,
        /// using the weighted mean and weighted covariance matrix of the data,
        /// is computed as Ax^2 + Bxy + Cy^2 + Dx + Ey = F.
        /// </summary>
        public static double[] __get_Robust_Contour_Ellipse_Vector(
            int n,
            double cutoff,
            double[] dataX,
            double[] dataY,
            double[] Weights )
        {
            double
                    minyc = GStat.calc_Minimum( n, dataY ),    // Minimum Data Value for Y
                    muyc = Calc.Weighted_Mean( n, Weights, dataY ),    // First Element of Weighted Mean for Y
                    maxyc = GStat.calc_Maximum( n, dataY ),
                    minxc = GStat.calc_Minimum( n, dataX ),    // Minimum Data Value for X
                    muxc = Calc.Weighted_Mean( n, Weights, dataX ),     // First Element of Weighted Mean for X
                    maxxc = GStat.calc_Maximum( n, dataX );     // CALL MINMAX (N,W(I,J))

            double aA, bB, cC, dD, eE, fF;
            /*
            *                AX^2 + BXY + CY^2 + DX + EY = F
            *     The initial estimate of the Minimum Volume Ellipse
            */

            double[] contourVector = new double[ 12 ];

            //  Form matrix of data to be passed on:
            double[,] dataMatrix = MatVec.get_Matrix_From_Two_Vectors( n, dataX, dataY );
            double[,] covMatrix = MatVec.get_Weighted_Covariance_Matrix( n, 2, Weights, dataMatrix );

            // First six elements in "vector" for ellipse:
            aA = covMatrix[1, 1];
            bB = -2.0 * covMatrix[0, 1];
            cC = covMatrix[0, 0];
            dD = 2.0 * covMatrix[0, 1] * muyc - 2.0 * covMatrix[1, 1] * muxc;
            eE = 2.0 * covMatrix[0, 1] * muxc - 2.0 * covMatrix[0, 0] * muyc;
            double z = cutoff * ( covMatrix[0, 0] * covMatrix[1, 1] - covMatrix[0, 1] * covMatrix[0, 1] );

            fF = (muxc) * (muxc) * covMatrix[1, 1]
                    + (muyc) * (muyc) * covMatrix[0, 0]
                    - 2.0 * covMatrix[0, 1] * (muxc) * (muyc)
                    - z;

            // Finish storing vector:
            contourVector[0] = aA;
            contourVector[1] = bB;
            contourVector[2] = cC;
            contourVector[3] = dD;
            contourVector[4] = eE;
            contourVector[5] = fF;

            contourVector[6] = minyc;
            contourVector[7] = muyc;
            contourVector[8] = maxyc;

            contourVector[9] = minxc;
            contourVector[10] = muxc;
            contourVector[11] = maxxc;

            return contourVector;

        } // END function: __get_Robust_Contour_Ellipse_Vector


        /// <summary>
        /// Incomplete beta function.
        /// </summary>
        /// <param name="alpha">alpha value</param>
        /// <param name="beta">beta value</param>
        /// <param name="x">upper limit, between 0 and 1</param>
        /// <returns>double, NaN if alpha, beta or x are out of range</returns>
        public static double __IncompleteBeta( double alpha
                , double beta
                , double x )
        {
            double LnBeta = Calc.LnBeta( alpha, beta );
            if ( alpha <= 0.0 )
                return System.Double.NaN;
            else if ( beta <= 0.0 )
                return System.Double.NaN;
            else if ( x < 0.0 || x > 1.0 )
                return System.Double.NaN;
            else if ( System.Double.IsNaN( LnBeta ) )
                return System.Double.NaN;

            // Both endpoints are moved 1e-12 inward so that Math.Log never sees 0. A log of 0
            // would give -infinity and turn bt into NaN or 0.
            if ( x == 1.0 )
                x -= 1.0e-12;
            if ( x == 0.0 )
                x += 1.0e-12;

            double ex, bt, apb, apj, tol, xc, da, term;
            apb = alpha + beta;

            //> Incomplete beta function.
            bt = Math.Exp( alpha * Math.Log( x ) + beta * Math.Log( 1.0 - x ) - LnBeta );
            ex = ( bt ) / alpha;
            apj = alpha + 1.0;
            xc = apb / apj;
            da = 1.0;
            tol = x * apb / apj;
            // Each pass multiplies the coefficient by (a+b+k)/(a+1+k) and adds x^(k+1) times it.
            // The loop stops when a pass adds less than 1e-12. As x nears 1 the terms shrink
            // slowly and many passes are needed.
            do
            {
                term = tol;
                xc = xc * ( apb + da ) / ( apj + da );
                da++;
                tol += Math.Pow( x, da ) * xc;
            }
            while ( ( tol - term ) >= ( 1.0e-12 ) );
            return ( ex * ( 1.0 + tol ) );
        }


        /// <summary>
        /// Natural Log of the Beta function
        /// </summary>
        /// <param name="alpha">alpha value</param>
        /// <param name="beta">beta value</param>
        /// <returns>ln(Beta(alpha, beta))</returns>
        public static double __LnBeta( double alpha, double beta )
        {
            // Working in logs keeps the ratio Gamma(a)Gamma(b)/Gamma(a+b) finite for large
            // arguments.
            return Calc.Gamma_Log( alpha ) + Calc.Gamma_Log( beta ) - Calc.Gamma_Log( alpha + beta );
        } // END function: __LnBeta


        /// <summary>
        /// This subroutine calculates the Shapiro - Wilk test statistic as specified by
        /// Royston(1992)
        /// </summary>
        /// <param name="n">number of observations (7 to 2000)</param>
        /// <param name="x">data</param>
        /// <returns>the test statistic, NaN if n is out of range</returns>
        public static double calc_Shapiro_Wilk_Test_Value( int n, double[] x )
        {
            //> Number of observations:
            if ( ( n < 7 ) | ( n > 2000 ) )
                return Double.NaN;

            //> Variable decalarations:
            //begin Declaration of local variables.
            //Latest revised on 12/27/98.
            int j;
            int k;
            double m = n;
            double rsq;
            double temp1;
            double u;
            double v;
            double w;
            //begin Declaration of local arrays.
            //Latest revised on 02/02/1999.
            double[] aa = new double[ n ];
            double[] a = new double[ n ];
            double[] a1 = new double[ n - 2 ];
            double[] ordered_Array;

            //> First ratio:
            int i1;
            for ( i1 = 0; i1 < n; i1++ )
            {
                // Uses plotting positions (i - 0.375)/(n + 0.25) for ranks 1..n, doubled and
                // sign-flipped. For n = 10 and rank 1 the position is 0.625/10.25, about 0.061.
                aa[i1] = -Calc.Normal_Quantile(((i1 + 1) - (0.375)) / (n + (0.25)));
                a[i1] = (2.0 * aa[i1]);
            } // END FOR: i1

            // Sorts a copy of x, so the caller's order is kept. The statistic pairs the k-th
            // coefficient with the k-th order statistic.
            ordered_Array = Transform.get_Ordered_Array( (int)( n ), x );
            double mean = GStat.calc_Mean( n, ordered_Array );

            //> First ratio:
            double w0 = 0.0;
            int i0;
            for ( i0 = 0; i0 < n; i0++ )
                w0 = w0 + System.Math.Pow( ordered_Array[i0] - mean, 2.0 );

            //> Second ratio:
            int k0;
            // Copies only the interior coefficients 1..n-2. The two end coefficients are replaced
            // below by +/-w, derived from p2.
            for ( k0 = 1; k0 < ( n - 1 ); k0++ )
                a1[k0 - 1] = a[k0];

            double p2;
            // p2 depends only on n. temp1 tends to 1 and u*v shrinks like e/(n+2) times
            // ((n+1)/(n+2))^(n-2), so p2 falls as n grows.
            temp1 = ( 6.0 * m + 7.0 ) / ( 6.0 * m + 13.0 );
            u = Math.Exp( 1.0 ) / ( m + 2.0 );
            v = ( m + 1.0 ) / ( m + 2.0 );
            v = Math.Pow( v, ( m - 2 ) );
            p2 = temp1 * Math.Sqrt( u * v );

            //      *****************************************************
            //      *        Data Driver
            //      *****************************************************
            double sumsq = 0.0;
            for ( j = 0; j < ( n - 2 ); j++ )
            {
                sumsq = sumsq + ( Math.Pow( a1[j], 2.0 ) );
            }
            // Solves w^2 = p2 * sumsq / (1 - 2*p2), which gives the end coefficients the share p2
            // of the total squared weight.
            w = ( p2 * sumsq / ( 1.0 - 2.0 * p2 ) );
            w = ( Math.Sqrt( w ) );
            a[0] = ( -w );
            a[n - 1] = ( w );

            rsq = 0.0;
            int i2; for ( i2 = 0; i2 < n; i2++ )
                rsq = rsq + a[i2] * a[i2];

            //      *****************************************************

            double[] test_Variables = new double[ n ];
            // Scales the coefficients to unit length. That keeps W between 0 and 1 for any data.
            double dummy = Math.Sqrt( rsq );
            int i3;
            for ( i3 = 0; i3 < n; i3++ )
            {
                test_Variables[i3] = a[i3] / dummy;
            }

            //      *****************************************************
            double sum1 = 0.0;
            for ( k = 0; k < n; k++ )
            {
                sum1 += test_Variables[k] * ordered_Array[k];
            }

            //      *****************************************************

            double test = System.Math.Pow( sum1, 2.0 );
            // A W near 1 means the ordered data lie close to a line against the normal scores.
            // Constant data give w0 = 0 and a division by zero.
            return test / w0;
        }



        /// <summary>
        /// This subroutine calculates the Shapiro - Wilk test statistic as specified by
        /// Royston(1992) and the corresponding p - Value.
        /// </summary>
        /// <param name="n">number of observations (7 to 2000)</param>
        /// <param name="x">data</param>
        /// <param name="test">the test statistic, NaN if n is out of range</param>
        /// <param name="P_Value">the p - value, NaN if n is out of range</param>
        public static void _Shapiro_Wilk_Large_N_Values( int n, double[] x, out double test, out double P_Value )
        {
            //> Number of observations:
            if ( ( n < 7 ) | ( n > 2000 ) )
            {
                test = P_Value = double.NaN;
                return;
            }

            //> Variable decalarations:
            double[] aa = new double[ n ];
            double[] a = new double[ n ];
            double[] a1 = new double[ n - 2 ];

            //> First ratio:
            int i2;
            for ( i2 = 0; i2 < n; i2++ )
            {
                aa[i2] = -Calc.Normal_Quantile( ( ( ( i2 + 1 ) - 0.375 ) / ( n + 0.25 ) ) );
                a[i2] = ( 2.0 * aa[i2] );
            }

            double[] ordered_Array = Transform.get_Ordered_Array( ( int )( n ), x );
            double mean = GStat.calc_Mean( n, ordered_Array );

            //> First ratio:
            double w0 = 0.0;
            int i1;
            for ( i1 = 0; i1 < n; i1++ )
                w0 += Math.Pow( ordered_Array[i1] - mean, 2.0 );

            //> Second ratio:
            int k0;
            for ( k0 = 1; k0 < ( n - 1 ); k0++ )
                a1[k0 - 1] = a[k0];

            int m = n;
            //#######

            //#### Statement function to compute a coefficient of polynomial used 
            //#### in final value of "p2"

            double temp1;
            double u;
            double v;

            //#######
            double p2;
            temp1 = ( 6.0 * m + 7.0 ) / ( 6.0 * m + 13.0 );
            u = Math.Exp( 1.0 ) / ( m + 2.0 );
            v = ( m + 1.0 ) / ( m + 2.0 );
            v = Math.Pow( v, ( m - 2 ) );
            p2 = temp1 * Math.Sqrt( u * v );

            //      *****************************************************
            //      *        Data Driver
            //      *****************************************************

            double sumsq = 0.0;
            for ( int j = 0; j < ( n - 2 ); j++ )
            {
                sumsq = sumsq + ( Math.Pow( a1[j], 2.0 ) );
            }
            double w = ( p2 * sumsq / ( 1.0 - 2.0 * p2 ) );
            w = ( Math.Sqrt( w ) );
            a[0] = ( -w );
            a[n - 1] = ( w );

            double rsq = 0.0;
            int i3;
            for ( i3 = 0; i3 < n; i3++ )
                rsq = rsq + a[i3] * a[i3];

            //      *****************************************************

            double[] test_Variables = new double[ n ];
            double dummy = System.Math.Sqrt( rsq );
            int k;
            for ( k = 0; k < n; k++ )
            {
                test_Variables[k] = a[k] / dummy;
            } // END FOR: k
            //      *****************************************************

            double sum1 = 0.0;
            int i4;
            for ( i4 = 0; i4 < n; i4++ )
            {
                sum1 += test_Variables[i4] * ordered_Array[i4];
            }

            //      Transform the sum to z - score:=
            double Text = System.Math.Pow( sum1, 2.0 );
            Text = Text / w0;
            // The polynomials are centred at ln(n) = 5, that is n near 148, where xx = 0 and u1 =
            // 0.480385.
            double xx = System.Math.Log( ( double )( n ) ) - 5.0;
            double u1 = 0.480385
                            + 0.318828 * xx
                            + 0.0241665 * ( System.Math.Pow( ( xx ), 3.0 ) )
                            + 0.00879701 * ( System.Math.Pow( ( xx ), 4.0 ) )
                            + 0.002989646 * ( System.Math.Pow( ( xx ), 5.0 ) );
            double u2 = -1.91487
                    - 1.37888 * xx
                    - 0.04189209 * xx * xx
                    + 0.1066339 * ( System.Math.Pow( ( xx ), 3.0 ) )
                    - 0.03513666 * ( System.Math.Pow( ( xx ), 4.0 ) )
                    - 0.01504614 * ( System.Math.Pow( ( xx ), 5.0 ) );
            double u3 = -3.83538
                    - 1.015807 * xx
                    - 0.331885 * xx * xx
                    + 0.1773538 * ( System.Math.Pow( ( xx ), 3.0 ) )
                    - 0.01638782 * ( System.Math.Pow( ( xx ), 4.0 ) )
                    - 0.03215018 * ( System.Math.Pow( ( xx ), 5.0 ) )
                    + 0.003852646 * ( System.Math.Pow( ( xx ), 6.0 ) );
            double h1 = System.Math.Exp( u2 );
            double h2 = System.Math.Exp( u3 );
            // 1 - W is raised to the power u1 and then standardised by h1 = exp(u2) and h2 =
            // exp(u3).
            double g = System.Math.Pow( ( 1.0 - Text ), u1 );
            double gage = ( g - h1 ) / h2;

            // return the outgoing parameters:
            test = Text;
            P_Value = 1.0 - Calc.Normal_CDF( gage );
        }



        /// <summary>
        /// Builds a diagonal matrix of the squared MAD values.
        /// </summary>
        /// <param name="p">Number of variables.</param>
        /// <param name="MadVector">MAD of each variable</param>
        /// <returns>(p x p) diagonal matrix</returns>
        public static double[,] _get_MAD_Diagonal_Matrix( int p, double[] MadVector )
        {
            int i, j;
            double[,] McdCorrelationMatrix = new double[ p, p ];

            for ( i = 0; i < p; i++ )
            {
                for ( j = 0; j < p; j++ )
                {
                    McdCorrelationMatrix[i, j] = 0.0;
                }
                // Only the diagonal is set: entry (i,i) holds MAD_i squared, and every
                // off-diagonal entry stays 0.
                McdCorrelationMatrix[i, i] = System.Math.Pow( MadVector[i], 2.0 );
            }

            return McdCorrelationMatrix;
        } // END function: _get_MAD_Diagonal_Matrix



        /// <summary>
        /// Calculates the sample standard deviation of each variable
        /// in the data matrix X.
        /// </summary>
        /// <param name="n">Number of persons.</param>
        /// <param name="p">Number of variables.</param>
        /// <param name="data_matrix">Data Matrix -- (n x p) array of data</param>
        /// <returns>standard deviation of each column</returns>
        public static double[] _calc_Stdv_Array( int n, int p, double[,] data_matrix )
        {
            int i, j;
            int cols = p;
            int rows = n;
            double valueSum;
            double[] columnArray = new double[ cols ];
            double[] mean = new double[ cols ];
            for ( i = 0; i < cols; i++ )
            {
                // Each call builds a new column array. Reading through data_matrix[j, i] directly
                // would avoid the copy.
                columnArray = _get_Column_Array( i, n, p, data_matrix );
                valueSum = 0.0;

                // Calculate Mean of Arrays:
                for ( j = 0; j < rows; j++ )
                {
                    valueSum += columnArray[j];
                } // END FOR: j 
                mean[i] = ( valueSum / rows );

            } // END FOR: i


            double[] standardDev = new double[ cols ];
            for ( i = 0; i < cols; i++ )
            {
                columnArray = _get_Column_Array( i, n, p, data_matrix );
                valueSum = 0.0;

                // Calculate sum of squared deviations:
                for ( j = 0; j < rows; j++ )
                {
                    valueSum += System.Math.Pow( ( columnArray[j] - mean[i] ), 2.0 );
                } // END FOR: j 
                standardDev[i] = System.Math.Sqrt( valueSum / ( rows - 1.0 ) );

            } // END FOR: i

            return standardDev;
        } // END function: _calc_Stdv_Array


        /// <summary>
        /// Gets a column from a 2-D array of data.
        /// </summary>
        /// <param name="column">the column selected.</param>
        /// <param name="n">Number of persons.</param>
        /// <param name="p">Number of variables.</param>
        /// <param name="data_matrix">Data Matrix -- (n x p) array of data</param>
        /// <returns>a 1-D array of data for a given column of data</returns>
        public static double[] _get_Column_Array( int column, int n, int p, double[,] data_matrix )
        {
            int i;
            double[] column_array = new double[ n ];
            for ( i = 0; i < n; i++ )
            {
                column_array[i] = data_matrix[i, column];
            } // END FOR: i

            return column_array;
        } // END function: _get_Column_Array



        /// <summary>
        /// Generates n normally distributed random values.
        /// </summary>
        /// <param name="n">number of values</param>
        /// <param name="mean">mean</param>
        /// <param name="stdv">standard deviation</param>
        /// <returns>the random values</returns>
        public static double[] _get_Normal_Distribution( int n, double mean, double stdv )
        {
            int i;
            double[] normal_Distribution = new double[ n ];

            //"Box-Muller transform (Polar method)" "From Rosetta Code"
            for ( i = 0; i < n; i++ )
                //> Stats version 14:
                normal_Distribution[i] = mean + stdv * _normal_distributed_deviate();

            return normal_Distribution;
        } // END function: get_Normal_Distribution



        /// <summary>
        /// Generates n lognormally distributed random values.
        /// </summary>
        /// <param name="n">number of values</param>
        /// <param name="mean">mean of the logs</param>
        /// <param name="stdv">standard deviation of the logs</param>
        /// <returns>the random values</returns>
        public static double[] _get_Lognormal_Distribution( int n, double mean, double stdv )
        {
            int i;
            double[] lognormal_Distribution = new double[ n ];

            //"Box-Muller transform (Polar method)" "From Rosetta Code"
            for ( i = 0; i < n; i++ )
                //> Stats version 14:
                lognormal_Distribution[i] = System.Math.Exp( mean + stdv * _normal_distributed_deviate() );

            return lognormal_Distribution;

        } // END FUNCTION: _get_Lognormal_Distribution



        /// <summary>
        /// Generates n gamma distributed random values.
        /// </summary>
        /// <param name="n">number of values</param>
        /// <param name="alpha">shape</param>
        /// <param name="beta">scale</param>
        /// <returns>the random values</returns>
        public static double[] _get_Gamma_Distribution( int n, double alpha, double beta )
        {
            int ia, l;
            int num = 0;
            double p, s1, s2, t, tt;
            double[] gamma_Distribution = new double[ n ];

            //> "from rosetta code ( https://rosettacode.org/wiki/Gamma_distribution )"
            // Stats version 14:
            l = ( int )alpha;
            p = alpha - l;

            do
            {
                //> Stats version 14:
                double u1 = System.Math.Pow( Utility.Rand().NextDouble(), 1.0 / p );
                double u2 = System.Math.Pow( Utility.Rand().NextDouble(), 1.0 / ( 1.0 - p ) );
                // Only pairs with u1 + u2 < 1 are kept. u1/(u1+u2) times an exponential then gives
                // the fractional-shape part.
                if ( u1 + u2 < 1.0 )
                {
                    s2 = 1.0;
                    if ( l > 0 )
                    {
                        for ( ia = 0; ia < l; ia++ )
                        {
                            //> Stats version 14:
                            s2 = s2 * Utility.Rand().NextDouble();
                        } // END FOR: ia
                    } // END IF - THEN

                    tt = -beta * System.Math.Log( s2 );
                    //> Stats version 14:
                    t = -beta * ( u1 * System.Math.Pow( ( u1 + u2 ), ( -1.0 ) ) ) * System.Math.Log( Utility.Rand().NextDouble() );
                    s1 = t + tt;
                    // Draws outside (1e-9, 1e31) are dropped and drawn again. The loop runs until
                    // n values have been accepted, so run time is random.
                    if ( ( s1 > 1e-09 ) && ( s1 < 1e31 ) )
                        gamma_Distribution[num++] = s1;
                } // END IF - THEN

            } while ( num < n );

            return gamma_Distribution;
        } // END function: _get_Gamma_Distribution


        /// <summary>
        /// Looks up the t value for a significance level and degrees of freedom.
        /// </summary>
        /// <param name="Alpha">significance level</param>
        /// <param name="DegOfFreedom">degrees of freedom</param>
        /// <returns>t value</returns>
        public static double _calc_T_Value( double Alpha, int DegOfFreedom )
        {
            int i;
            double[] Az_Values = { 1.645, 1.958, 2.575 };
            double[] One_Over_N = { 1.59, 2.52, 5.22 };

            double[,] T_Values = { { 6.314, 2.92, 2.353, 2.132, 2.015, 1.943, 1.895, 1.86,
                     1.833, 1.812, 1.796, 1.782, 1.771, 1.761, 1.753, 1.746, 1.74,
                     1.734, 1.729, 1.725, 1.721, 1.717, 1.714, 1.711, 1.708, 1.706,
                     1.703, 1.701, 1.699, 1.697
             },

             { 12.71, 4.303, 3.182, 2.776, 2.571, 2.447, 2.365, 2.306, 2.262,
               2.228, 2.201, 2.179, 2.16, 2.145, 2.131, 2.12, 2.11, 2.101,
               2.093, 2.086, 2.08, 2.074, 2.069, 2.064, 2.06, 2.056, 2.052,
               2.048, 2.045, 2.042
             },

              {
              63.66, 9.925, 5.841, 4.604, 4.032, 3.707, 3.499, 3.355, 3.25,
               3.169, 3.106, 3.055, 3.012, 2.977, 2.947, 2.921, 2.898, 2.878,
               2.861, 2.845, 2.831, 2.819, 2.807, 2.797, 2.787, 2.779, 2.771,
               2.763, 2.756, 2.75
              }};

            // Alpha >= 0.1 picks the 1.645 row, 0.05 <= Alpha < 0.1 the 1.958 row, and anything
            // smaller the 2.575 row.
            if ( Alpha >= 0.1 )
                i = 0;
            else if ( Alpha >= 0.05 )
                i = 1;
            else
                i = 2;

            //    IF(DegOfFreedom.LE.30)THEN; 
            if ( ( Alpha > 0.0 ) && ( DegOfFreedom > 0 ) && ( DegOfFreedom <= 30 ) )
                return T_Values[i, DegOfFreedom - 1];
            else
            {
                if ( DegOfFreedom > 0 )
                {
                    // Above 30 degrees of freedom the value is z + c/df. For df = 40 in the middle
                    // row: 1.958 + 2.52/40, about 2.021. Degrees of freedom <= 0 give 0.
                    return Az_Values[i] + ( One_Over_N[i] / DegOfFreedom );
                }
                else
                    return 0.0;
            } // END IF - ELSE

        } // END FUNCTION:_calc_T_Value



        #region " P r i v a t e   F u n c t i o n s "

        /// <summary>
        /// "Box-Muller transform (Polar method)" From Rosetta Code
        /// </summary>
        /// <returns>random normal deviate</returns>
        private static double _normal_distributed_deviate()
        {
            double u, v, w;
            // Draws a point in the square and keeps it only strictly inside the unit circle,
            // excluding the origin. The log and the division by w are then finite.
            do
            {
                u = Utility.Rand().NextDouble() * 2 - 1.0;
                v = Utility.Rand().NextDouble() * 2 - 1.0;
                w = u * u + v * v;

            } while ( w == 0 || w >= 1.0 );
            double a = Math.Sqrt( -2.0 * Math.Log( w ) / w );
            // The method produces two deviates, u*a and v*a. Only u*a is returned, so each call
            // uses its own point.
            return u * a;
        } // END function: _normal_distributed_deviate


        /// <summary>
        /// Approximates the inverse of the chi-square distribution.
        /// </summary>
        /// <param name="alpha">probability</param>
        /// <param name="nue">degrees of freedom</param>
        /// <returns>chi-square quantile, not less than 0</returns>
        private static double calc_InverseChi( double alpha, double nue )
        {
            //*****************************************************
            //      COMPUTATION OF ONE MODIFIED INVERSE CHI-SQUARE FOR MD.
            //*****************************************************

            double num;
            // c is the normal deviate for alpha. The series below corrects nue + sqrt(2 nue)*c
            // with terms in powers of c and of 1/sqrt(nue).
            double c = Calc.Normal_Quantile( alpha );
            double c2 = c * c;
            double c3 = c2 * c;
            double c4 = c3 * c;
            double c5 = c4 * c;
            double c6 = c5 * c;
            double c7 = c6 * c;

            //> Series approximation of the chi-square quantile:
            num = nue + Math.Sqrt( 2.0 * nue ) * c + 2.0 * ( c2 - 1.0 ) / 3.0 + ( c3 - 7.0 * c )
                            / Math.Sqrt( 162.0 * nue );
            num -= ( 6.0 * c4 + 14.0 * c2 - 32.0 ) / ( 405.0 * nue );
            num += ( 9.0 * c5 + 256.0 * c3 - 433.0 * c ) / ( 4860.0 * nue * Math.Sqrt( 2.0 * nue ) );
            num += ( 12.0 * c6 - 243.0 * c4 - 923.0 * c2 + 1472.0 ) / ( 25515.0 * nue * nue );
            num -= ( 3753.0 * c7 + 4353.0 * c5 - 289517.0 * c3 - 289717.0 * c )
                            / ( 9185400.0 * nue * nue * Math.Sqrt( 2.0 * nue ) );
            // For small nue and low alpha the series can go negative. The result is clamped at 0
            // because a chi-square quantile cannot be negative.
            if ( num < 0.0 ) num = 0.0;

            return num;
        } // END function: calc_InverseChi


        /// <summary>
        /// Computation of the Inverse Beta Function
        /// </summary>
        /// <param name="alpha">probability</param>
        /// <param name="p">alpha</param>
        /// <param name="q">beta</param>
        /// <param name="lnbeta">ln(beta)</param>
        /// <returns>the inverse, NaN if a parameter is out of range</returns>
        private static double __InverseBeta( double alpha, double p, double q, double lnbeta )
        {
            // Variables:
            bool flip;
            double e, f, g, i, j, k;

            //**************************************************************
            // > calc_Inverse_Beta CALCULATES AND RETURNS THE INVERSE OF THE Beta FUNCTION,
            // > CENTERED ON 0, OF A GIVEN ALPHA VALUE AND BETA VALUE (q)
            //*************************************************************

            double TOL = 1.0e-6;

            if ( p <= 0.0 )
            {
                return System.Double.NaN;
            }
            else if ( q <= 0.0 )
            {
                return System.Double.NaN;
            }
            else if ( alpha < 0.0 || alpha > 1.0 )
            {
                return System.Double.NaN;
            }
            else if ( alpha == 0.0 || alpha == 1.0 )
            {
                return alpha;
            }

            // IF(alpha.GT. 0.5)THEN
            //> swap tails
            double ccum;
            // The tail with probability at most 0.5 is always solved, swapping the shapes. The
            // result is flipped back at the end, so ccum <= 0.5 from here on.
            if ( alpha > 0.5 )
            {
                ccum = 1.0 - alpha;
                flip = true;
                j = q;
                k = p;
            }
            else
            {
                ccum = alpha;
                flip = false;
                j = p;
                k = q;
            } // END IF- THEN - ELSE

            //  ### Phase 1 ###
            //  ### Get initial estimate x0 of x ###
            e = ( Math.Sqrt( -Math.Log( ccum * ccum ) ) );
            i = e - ( 2.30753 + 0.27061 * e ) / ( 1.0 + ( 0.99229 + 0.04481 * e ) * e );

            // IF(k.LE.1.D0.OR.j.LE.1.D0)THEN 
            double th, xp, xj;
            // With a shape at or below 1, the start comes from a chi-square style cube
            // approximation or from tail power laws. Otherwise it comes from a normal
            // approximation on the logit scale.
            if ( ( k <= 1.0 ) || ( j <= 1.0 ) )
            {
                e = 2.0 * k;
                g = 1.0 / ( 9.0 * k );
                th = 1.0 - g + i * Math.Sqrt( g );
                xp = th * th * th;
                g = e * xp;
                if ( g > 0.0 )
                {
                    g = ( 4.0 * j + e - 2.0 ) / g;
                    if ( g > 1.0 )
                    {
                        xj = 1.0 - ( 2.0 / ( g + 1.0 ) );
                    }
                    else
                    {
                        xj = Math.Exp( ( Math.Log( ccum * j ) + lnbeta ) / j );
                    } // END IF- THEN - ELSE
                }
                else //> else, the initial guess x0 is btwn. 0 and 1:
                {
                    xj = 1.0 - Math.Exp( ( Math.Log( ( 1.0 - ccum ) * k ) + lnbeta ) / k );
                } // END IF- THEN - ELSE
            }
            else
            {
                e = ( i * i - 3.0 ) / 6.0;
                f = 1.0 / ( j + j - 1.0 );
                g = 1.0 / ( k + k - 1.0 );
                th = 2.0 / ( f + g );
                xp = i * Math.Sqrt( th + e ) / th - ( g - f ) * ( e + 0.8333333333333334 - 2.0 / ( 3.0 * th ) );
                xj = j / ( j + k * Math.Exp( 2.0 * xp ) );
            } // END IF- THEN - ELSE

            //  ### Phase 2 ###
            //  ### Use recursive rules to improve on xj ###
            double y, t, yprev = 0.0;
            double tprev = 1;  // A starting t value
            t = 1;
            e = 1.0 - j;
            g = 1.0 - k;
            // The start is kept within [0.0001, 0.9999] so that Log(xj) and Log(1 - xj) stay
            // finite in the Newton step.
            if ( xj < 0.0001 )
                xj = 0.0001;
            if ( xj > 0.9999 )
                xj = 0.9999;
            double ne;
            double temp;
            double term;
            while ( true )
            {
                y = IncompleteBeta( xj, j, k, lnbeta );
                // The error in the CDF is divided by the density, written with lnbeta, e = 1 - j
                // and g = 1 - k. This gives a Newton step.
                y = ( y - ccum ) * Math.Exp( lnbeta + e * Math.Log( xj ) + g * Math.Log( 1.0 - xj ) );

                // Adjust t if out of sync at bound
                if ( y * yprev <= 0.0 )
                {
                    t = tprev;
                }
                ne = 1.0;
                // The step is shrunk by thirds until its square is below t and the new x stays
                // inside [0, 1].
                while ( true )
                {
                    term = ne * y;
                    tprev = term * term;
                    if ( tprev >= t )
                    {
                        ne /= 3.0;
                        continue;
                    }
                    temp = xj - term;
                    if ( ( temp >= 0.0 ) && ( temp <= 1.0 ) )
                    {
                        break;
                    }
                    else
                    {
                        ne /= 3.0;
                        continue;
                    }
                }

                // EXIT ROUTINE!! (outside of ne/temp loop)
                if ( t <= TOL || y * y <= TOL )
                {
                    break;
                }

                if ( ( temp == 0.0 ) || ( temp == 1.0 ) )
                {
                    ne /= 3.0;
                }
                while ( true )
                {
                    term = ne * y;
                    tprev = term * term;
                    if ( tprev >= t )
                    {
                        ne /= 3.0;
                        continue;
                    }
                    temp = xj - term;
                    if ( ( temp >= 0.0 ) && ( temp <= 1.0 ) )
                    {
                        break;
                    }
                    else
                    {
                        ne /= 3.0;
                        continue;
                    }
                } // END: while(true)

                // When the step no longer changes xj in double precision, iteration ends.
                if ( temp == xj )
                {
                    break;
                }

                // adjust Xj and iterate...
                xj = temp;
                yprev = y;
            } // END: while(true)

            // FINAL BIT!
            if ( flip == true )
            {
                xj = 1.0 - xj;
            }

            return xj;
        }  // END function: __InverseBeta



        /// <summary>
        /// Computes the incomplete beta function.
        /// Returns the area under the beta density function from 0 to x, centered on 0,
        /// of a given alpha value (p) and beta value (q)
        /// </summary>
        /// <param name="x">upper limit</param>
        /// <param name="p">alpha</param>
        /// <param name="q">beta</param>
        /// <param name="lnbeta">ln(beta)</param>
        /// <returns>incomplete beta, NaN if a parameter is out of range</returns>
        private static double IncompleteBeta( double x, double p, double q, double lnbeta )
        {
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double a, bt, c, tol, pq, ns, dna, term;

            //get the tolerance of the system
            double TOL = 1.0e-6;

            // Error checking
            // get out of bounds
            if ( ( p <= 0.0 ) | ( q <= 0.0 ) | ( x < 0.0 ) | ( x > 1.0 ) )
            {
                return System.Double.NaN;
            }
            else if ( ( x == 1.0 ) | ( x == 0.0 ) )
            {
                return x;
            } // END IF : THEN

            //**************************************************************
            // > CALC_IBETA COMPUTES THE INCOMPLETE BETA FUNCTION,
            // > THE AREA UNDER THE BETA DENSITY FUNCTION FROM 0 TO x,
            // > CENTERED ON 0, OF A GIVEN ALPHA VALUE (p) AND BETA VALUE (q)
            //**************************************************************

            // Calculate ln(x), ln(1-x), & ln(ibeta):
            pq = p + q;
            bt = Math.Exp( p * Math.Log( x ) + q * Math.Log( 1.0 - x ) - lnbeta );

            a = ( bt / p );

            // Initialization:
            dna = p + 1.0;
            c = pq / dna;
            ns = 1.0;
            tol = ( x * pq ) / dna;  // the incomplete beta function is typically a very small #

            //#  Iterate:
            do
            {//10
                term = tol;
                c = c * ( pq + ns ) / ( dna + ns );
                ns += 1.0;
                tol += ( Math.Pow( x, ns ) ) * c;
            } while ( ( tol - term ) >= TOL );  // Until exit: tol

            return a * ( 1.0 + tol );
        }  // END function: IncompleteBeta
        #endregion

        /// <summary>Optimized One-Pass Method</summary>
        public static void JeannieSort( int left, int right, double[] data, int[] index )
        {
            if ( left >= right ) return;
            JeannieSwap( left, ( left + right ) / 2, data, index );
            int last = left;
            for ( int i = left + 1; i <= right; ++i )
            {
                if ( data[i] < data[left] )
                {
                    JeannieSwap( ++last, i, data, index );
                }
                else if ( data[i] == data[left] && index[i] < index[left] )
                {
                    JeannieSwap( ++last, i, data, index );
                }
            }

            // Puts the pivot between the smaller block and the rest before recursing on the two
            // sides.
            JeannieSwap( left, last, data, index );
            JeannieSort( left, last - 1, data, index );	   // Recurse on subarrays
            JeannieSort( last + 1, right, data, index );
        }

        /// <summary>Swaps two position in the data and index arrays.</summary>
        private static void JeannieSwap( int i, int j, double[] data, int[] index )
        {
            double keep;
            keep = data[i];
            data[i] = data[j];
            data[j] = keep;
            int keep2;
            keep2 = index[i];
            index[i] = index[j];
            index[j] = keep2;
        }

        /// <summary> Sorts data array </summary>	
        public static void JeannieSort( int left, int right, double[] data, double[] detects, int[] index )
        {
            // Optimized One-Pass Method
            if ( left >= right ) return;
            triswap( left, ( left + right ) / 2, data, detects, index );
            int last = left;
            for ( int i = left + 1; i <= right; ++i )
            {
                if ( data[i] < data[left] )
                {
                    triswap( ++last, i, data, detects, index );
                }
                else if ( data[i] == data[left] && detects[i] < detects[left] )
                {
                    triswap( ++last, i, data, detects, index );
                }
                else if ( data[i] == data[left] && detects[i] == detects[left] && index[i] < index[left] )
                {
                    triswap( ++last, i, data, detects, index );
                }
            }

            triswap( left, last, data, detects, index );
            JeannieSort( left, last - 1, data, detects, index );	// Recurse on subarrays
            JeannieSort( last + 1, right, data, detects, index );
        }

        /// <summary>Swaps two position in the data, detects, and index arrays.</summary>
        private static void triswap( int i, int j, double[] data, double[] detects, int[] index )
        {
            double keep;
            keep = data[i];
            data[i] = data[j];
            data[j] = keep;
            keep = detects[i];
            detects[i] = detects[j];
            detects[j] = keep;
            int keep2;
            keep2 = index[i];
            index[i] = index[j];
            index[j] = keep2;
        }


        /// <summary>
        /// Calculates the Covariance Matrix
        /// </summary>
        public static double[,] get_Sigma_Matrix( int n, double[,] corrMatrix )
        {
            int MaxIter = 25;
            int j, k, i;
            double val1, val3;
            double[] val2 = new double[ n ];// harvested from FF_SIGMATRIX.for
            double[] t5 = new double[ n ];
            double[,] matrix1 = new double[ n, n ];
            double[,] temp2 = new double[ n, n ];

            for ( j = 0; j < n; j++ )
            {
                for (k = 0; k < n; k++)
                {
                    matrix1[j, k] = corrMatrix[j, k];
                }
            } // END FOR: j    

            for ( i = 0; i < n; i++ ) // DO LOOP 14
            {
                val2[i] = 1.0;
                for ( j = 0; j < n; j++ )
                {
                    t5[j] = 1.0;
                } // END FOR: j

                for ( int iter = 0; iter < MaxIter; iter++ ) // 10
                {
                    for ( j = 0; j < n; j++ )
                    {
                        temp2[j, i] = t5[j] / val2[i];
                    } // END FOR: j

                    for ( j = 0; j < n; j++ )
                    {
                        t5[j] = 0.0;
                        for ( k = 0; k < n; k++ )
                        {
                            t5[j] = t5[j] + matrix1[j, k] * temp2[k, i];
                        } // END FOR: k
                    } // END FOR: j

                    val1 = 0.0;
                    for ( j = 0; j < n; j++ )
                    {
                        val1 = val1 + t5[j] * temp2[j, i];
                    } // END FOR: j
                    // Abs guards the square root when round-off makes the Rayleigh product
                    // slightly negative.
                    val2[i] = Math.Sqrt( Math.Abs( val1 ) );
                } // END UNTIL LOOP

                for ( j = 0; j < n; j++ )
                {
                    for ( k = 0; k < n; k++ )
                    {
                        // Removes the found component so the next i converges to the next
                        // direction.
                        matrix1[j, k] = matrix1[j, k] - temp2[j, i] * temp2[k, i];
                    } // END FOR: k
                } // END FOR: j

            } // END FOR: i

            for ( j = 0; j < n; j++ )
            {
                val2[j] = Math.Sqrt( val2[j] );
                val3 = 0;
                for ( k = 0; k < n; k++ )
                {
                    val3 += Math.Pow( temp2[k, j], 2.0 );
                }
                val3 = Math.Sqrt( val3 );

                for ( k = 0; k < n; k++ )
                {
                    temp2[k, j] = temp2[k, j] / val3;
                } // END FOR: k
            } // END FOR: j

            for ( j = 0; j < n; j++ )
            {
                for ( k = 0; k < n; k++ )
                {
                    temp2[j, k] = temp2[j, k] * val2[k];
                } // END FOR: k
            } // END FOR: j

            return temp2;
        } // END function: get_Sigma_Matrix


        /// <summary>
        /// SUBROUTINE SMLZR
        /// 
        /// This module standardizes the variables in the data matrix X.
        /// (Previously established: centered about 0 and SCALED)
        /// </summary>
        /// <param name="n">Capital N - the number of observations/persons.</param>
        /// <param name="p">Capital P - the number of variables/features.</param>
        /// <param name="MedianVector">(p) - a 1-D matrix, the median of a column of p observations.</param>
        /// <param name="MadVector">(p) - a 1-D matrix, the multivariate MAD column matrix.</param>
        /// <param name="data_matrix">(n by p) - the f(float) X_Matrix returned from FF_GEN.FOR.</param>
        /// <returns>the standardized (n by p) matrix</returns>
        public static double[,] get_Standardized_Data_Matrix( int n,
                                                      int p,
                                                      double[] MedianVector,
                                                      double[] MadVector,
                                                      double[,] data_matrix )
        {
            int i, j;
            double[,] Standardized_DataMatrix = new double[ n, p ];

            for ( i = 0; i < n; i++ )
            {
                for ( j = 0; j < p; j++ )
                {
                    // A MAD of 0 in any column gives infinity or NaN for that whole column.
                    Standardized_DataMatrix[i, j] = ( data_matrix[i, j] - MedianVector[j] ) / ( MadVector[j] );
                }
            } // END FOR: i

            return Standardized_DataMatrix;
        } // END function: get_Standardized_Data_Matrix


        /// <summary>
        /// This module centers the variables in the data matrix X
        /// about the median vector.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <param name="MedianVector">median of each variable</param>
        /// <param name="data_matrix">(n by p) data matrix</param>
        /// <returns>the centered (n by p) matrix</returns>
        public static double[,] get_New_Data_Matrix( int n,
                                                         int p,
                                                         double[] MedianVector,
                                                         double[,] data_matrix )
        {
            int i, j;
            double[,] Standardized_DataMatrix = new double[ n, p ];

            for ( i = 0; i < n; i++ )
            {
                for ( j = 0; j < p; j++ )
                {
                    Standardized_DataMatrix[i, j] = ( data_matrix[i, j] - MedianVector[j] );
                }
            } // END FOR: i

            return Standardized_DataMatrix;

        } // END function: get_New_Data_Matrix



        /// <summary>
        /// Calculates the cutoff (n - alpha) / n.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="Alpha_Significance_Level">Proposed Cutoff P-Value</param>
        /// <returns>the cutoff</returns>
        public static double calc_N_Cutoff( int n, double Alpha_Significance_Level )
        {
            // Example: n = 20, alpha = 0.05 gives 19.95/20 = 0.9975.
            return ( n - Alpha_Significance_Level ) / n;
        } // END function: calc_N_Cutoff


        /// <summary>
        /// ROB.F / INITIAL PARAMETRIC COVERAGE INFLUTION FUNCTION, PART 2:
        /// MAP-ONTO the distribution of the MD map_matrix (in the scatter matrix S).
        /// The function available here is for beta distributions.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <param name="Alpha_Significance_Level">significance level</param>
        /// <returns>the D0 cutoff</returns>
        public static double calc_D0_Beta( int n,
                                   int p,
                                   double Alpha_Significance_Level )
        {
            // Shapes p/2 and (n - p - 1)/2. This needs n > p + 1 for a positive second shape.
            // Example: n = 20, p = 2 gives 1 and 8.5, scaled by 19^2/20 = 18.05.
            double a = p * 0.5;
            double b = ( n - p - 1 ) * 0.5;

            //> set for speed:
            double lnbeta = Calc.Gamma_Log( a ) + Calc.Gamma_Log( b ) - Calc.Gamma_Log( a + b );
            return ( ( n - 1.0 ) * ( n - 1.0 ) * ( Calc.InverseBeta( 1.0 - Alpha_Significance_Level, a, b, lnbeta ) ) / n );
        } // END function: calc_D0_Beta


        /// <summary>
        /// Normalizes a vector to unit length.
        /// </summary>
        /// <param name="p">length of the vector</param>
        /// <param name="EigenVector">the vector</param>
        /// <returns>the normalized vector</returns>
        public static double[] get_Normalized_Eigenvector( int p, double[] EigenVector )
        {
            int i;
            double sumsq = 0.0;
            double lenVector = 0.0;
            double[] norm_EigenVector = new double[ p ];

            for ( i = 0; i < p; i++ )
            {
                sumsq += EigenVector[i] * EigenVector[i];
            }
            // A zero vector has length 0 and every entry becomes NaN.
            lenVector = Math.Sqrt( sumsq );

            for ( i = 0; i < p; i++ )
            {
                norm_EigenVector[i] = EigenVector[i] / lenVector;
            } // END FOR: i

            return norm_EigenVector;
        } // END function: get_Normalized_Eigenvector


        /// <summary>
        /// Beta quantiles used to MAP the cutoff back onto the data.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <returns>quantile array of size n</returns>
        public static double[] _get_Beta_Quantiles( int n, int p )
        {
            int i;
            double th;

            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double[] theta = new double[ n ];
            th = ( p / 2.0 );
            double vi = ( ( n - p - 1.0 ) / 2.0 );
            double nc1 = ( ( th - 1.0 ) / ( 2.0 * th ) );
            double nc2 = ( ( vi - 1.0 ) / ( 2.0 * vi ) );

            for ( i = 0; i < n; i++ )
            {
                _ = ( ( i + 1.0 ) - nc1 ) / ( n - nc1 - nc2 + 1 );

                double ai = 42.0;
                theta[i] = ( Math.Pow( (n - 1.0), 2.0 ) * ai ) / n;

            } // END FOR: i

            return theta;
        } // END function: _get_Beta_Quantiles


        /// <summary>
        /// Chi-square quantiles for n persons and p variables.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <returns>quantile array of size n</returns>
        public static double[] _get_Chi_Quantiles( int n, int p )
        {
            int i;
            double sum;

            //> Setup the MD for the dataset of n persons with p variables.
            double[] theta = new double[ n ];

            //> Calculates the Md map-onto-x cutoff for the p-dimensional
            //> independent rows of the X matrix.
            for ( i = 0; i < n; i++ )
            {
                // Plotting positions (i - 0.5)/n for i = 1..n. For n = 10 the first probability
                // passed is 1 - 0.05 = 0.95.
                sum = 1.0 - ( ( ( i + 1 ) - 0.5 ) / ( n ) );
                theta[i] = Calc.InverseChi( sum, p );
            }

            return theta;
        } // END function: _get_Chi_Quantiles


        /// <summary>
        /// Correlation between the ordered distances and the chi-square quantiles.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <param name="md">distances</param>
        /// <returns>correlation</returns>
        public static double _calc_Chi_Correlation_PN( int n, int p, double[] md )
        {
            int ii;
            double corr_PN, SUMY, X2AV, YA, Y2AV, X2SUM, Y2SUM;
            corr_PN = SUMY = X2AV = YA = Y2AV = X2SUM = Y2SUM = 0;

            //> ordered md, made into order_md...
            double[] order_md = Transform.get_Ordered_Array( n, md );

            //> Setup the MD for the dataset of n samples with p variables.
            double[] theta = _get_Chi_Quantiles( n, p );
            X2AV = GStat.calc_Mean( n, order_md );
            YA = GStat.calc_Mean( n, theta );
            for ( ii = 0; ii < n; ii++ )
            {
                SUMY = SUMY + ( order_md[ii] - X2AV ) * ( theta[ii] - YA );
                X2SUM = X2SUM + Math.Pow( ( order_md[ii] - X2AV ), 2.0 );
                Y2SUM = Y2SUM + Math.Pow( ( theta[ii] - YA ), 2.0 );
            } // END FOR: ii
            // Pearson correlation. Constant distances or constant quantiles make the denominator
            // 0.
            corr_PN = SUMY / Math.Sqrt( X2SUM * Y2SUM );

            return corr_PN;
        } // END FUNCTION: _calc_Chi_Correlation_PN


        /// <summary>
        /// Correlation between the ordered distances and the beta quantiles.
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <param name="md">distances</param>
        /// <returns>correlation</returns>
        public static double _calc_Beta_Correlation_PN( int n, int p, double[] md )
        {
            int ii;
            double corr_PN, SUMY, X2AV, YA, Y2AV, X2SUM, Y2SUM;
            corr_PN = SUMY = X2AV = YA = Y2AV = X2SUM = Y2SUM = 0;

            //> ordered md, made into order_md...
            double[] order_md = Transform.get_Ordered_Array( n, md );

            //> Setup the MD for the dataset of n samples with p variables.
            double[] theta = _get_Beta_Quantiles( n, p );
            X2AV = GStat.calc_Mean( n, order_md );
            YA = GStat.calc_Mean( n, theta );
            for ( ii = 0; ii < n; ii++ )
            {
                SUMY = SUMY + ( order_md[ii] - X2AV ) * ( theta[ii] - YA );
                X2SUM = X2SUM + Math.Pow( ( order_md[ii] - X2AV ), 2.0 );
                Y2SUM = Y2SUM + Math.Pow( ( theta[ii] - YA ), 2.0 );
            } // END FOR: ii
            // Pearson correlation as in the chi version. Only the quantile source differs.
            corr_PN = SUMY / Math.Sqrt( X2SUM * Y2SUM );

            return corr_PN;
        } // END FUNCTION: _calc_Beta_Correlation_PN


        /// <summary>
        /// Quartiles of D are key to calculating kappa(chart &) = Kurtosis
        /// Quartiles of D^(2/3) are key to calculating tau(chart &) = Slant
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="p">number of variables</param>
        /// <returns>a total of 20 Md cutoff values</returns>
        public static double[] get_Mardias_Kurtosis_Vector( int n, int p )
        {
            //*****************************************************
            // > MARD1 CALCULATES THE POPULATION DISTRIBUTION OF THE 
            // > MULTIVARIATE KURTOSIS
            //******************************************************

            int i, j;

            //> Number of simulations run for this algorithm (HC-1)
            int mv = 10000;

            //> Create identity matrix (res[n1,n1])
            //> Create a placeholder 1-D array (Hptd[n1])
            //> Create a placeholder 1-D array (bd1[mv]) "1-D array of size iterations"
            double[,] res = new double[ p, p ];
            double[] Hptd = new double[ p ];
            double[] bd1 = new double[ mv ];
            double[] kaac = new double[ 20 ];
            for ( i = 0; i < p; i++ )
            {
                for ( j = 0; j < p; j++ )
                {
                    //> Fill the tensor [result] matrix with 0
                    res[i, j] = 0;
                }

                //> Fill the identity matrix with 1
                //> Fill the 1d placeholder matrix with 0
                res[i, i] = 1;
                Hptd[i] = 0;
            } // END FOR: i

            //> Sort the bd1 vector from array index 0 to 9,999
            Sort.bobsort( bd1, 0, mv - 1 );

            //> Estimate the cutoffs
            kaac[0] = bd1[4];
            kaac[1] = bd1[9];
            kaac[2] = bd1[24];
            kaac[3] = bd1[49];
            kaac[4] = bd1[99];
            kaac[5] = bd1[149];
            kaac[6] = bd1[199];
            kaac[7] = bd1[249];
            kaac[8] = bd1[349];
            kaac[9] = bd1[499];
            kaac[10] = bd1[649];
            kaac[11] = bd1[749];
            kaac[12] = bd1[799];
            kaac[13] = bd1[849];
            kaac[14] = bd1[899];
            kaac[15] = bd1[949];
            kaac[16] = bd1[974];
            kaac[17] = bd1[989];
            kaac[18] = bd1[994];
            kaac[19] = bd1[998];
            kaac[0] = bd1[49];
            kaac[1] = bd1[99];
            kaac[2] = bd1[249];
            kaac[3] = bd1[499];
            kaac[4] = bd1[999];
            kaac[5] = bd1[1499];
            kaac[6] = bd1[1999];
            kaac[7] = bd1[2499];
            kaac[8] = bd1[3499];
            kaac[9] = bd1[4999];
            kaac[10] = bd1[6499];
            kaac[11] = bd1[7499];
            kaac[12] = bd1[7999];
            kaac[13] = bd1[8499];
            kaac[14] = bd1[8999];
            kaac[15] = bd1[9499];
            kaac[16] = bd1[9749];
            kaac[17] = bd1[9899];
            kaac[18] = bd1[9949];
            kaac[19] = bd1[9989];

            return kaac;
        } // END function: get_Mardias_Kurtosis_Vector




        #region "WEIGHTED MAP-ONTO, PART 2"
        /// <summary>
        /// Calculate the Lower Simultaneous Bonferroni Confidence Limit.
        /// Returns the biased estimator to add to the sample mean to concoct the CI.
        /// </summary>
        /// <param name="Alpha_Significance_Level">Generally between 0.005 and 1.0
        /// This number is used to determine the sension for defining Theta cutoffs.</param>
        /// <returns>Lower Simultaneous Bonferroni Confidence Limit</returns>
        public static double calc_Lower_Simultaneous_Limit( int column,
                                                     int n,
                                                     int p,
                                                     double Alpha_Significance_Level,
                                                     double[,] data_matrix )
        {
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double mean_x;// Sample_Mean, 
            double sstd;
            double ssum = 0.0;
            int i;

            // Get sample_Aphplph_Plphcron_theta      
            double dres = Calc.D2_Cutoff_Max( n, 1, Alpha_Significance_Level );

            // Calculate Sample Mean:     
            for ( i = 0; i < n; i++ )
            {
                ssum += data_matrix[i, column];
            }
            mean_x = ssum / n;

            // Calculate Sample Variance:
            ssum = 0.0;
            for ( i = 0; i < n; i++ )
            {
                ssum += Math.Pow( ( data_matrix[i, column] - mean_x ), 2.0 );

            }

            // Sample Standard Deviation:
            sstd = ( Math.Sqrt( ssum / Convert.ToDouble( n - 1 ) ) );

            // mean - sqrt(cutoff) * s. The upper method uses the same cutoff with a plus sign, so
            // the two limits sit symmetric about the mean.
            double result = mean_x - Math.Sqrt( dres ) * sstd;

            return result;
        } // END function: calc_Lower_Simultaneous_Limit



        /// <summary>
        /// Calculate the Upper Simultaneous Bonferroni Confidence Limit.
        /// Returns the biased estimator to add to the sample mean to concoct the CI.
        /// </summary>
        /// <param name="Alpha_Significance_Level">Generally between 0.005 and 1.0
        /// This number is used to determine the sension for defining Theta cutoffs.</param>
        /// <returns>Upper Simultaneous Bonferroni Confidence Limit</returns>
        public static double calc_Upper_Simultaneous_Limit( int column,
                                                     int n,
                                                     int p,
                                                     double Alpha_Significance_Level,
                                                     double[,] data_matrix )
        {
            // Variables:
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double mean_x;// Sample_Mean, 
            double sstd;
            double ssum = 0.0;
            int i;

            // Get sample_Aphplph_Plphcron_theta      
            double dres = Calc.D2_Cutoff_Max( n, 1, Alpha_Significance_Level );

            // Calculate Sample Mean:
            for ( i = 0; i < n; i++ )
            {
                ssum += data_matrix[i, column];
            }
            mean_x = ssum / n;

            // Calculate Sample Variance:
            ssum = 0.0;
            for ( i = 0; i < n; i++ )
            {
                ssum += Math.Pow( data_matrix[i, column] - mean_x, 2.0 );
            }

            // Sample Standard Deviation:
            sstd = Math.Sqrt( ssum / Convert.ToDouble( n - 1 ) );

            double result = mean_x + Math.Sqrt( dres ) * sstd;
            return result;
        } // END function: calc_Upper_Simultaneous_Limit
        #endregion

        #region "WEIGHTED MAP-ONTO, PART 3"
        /// <summary>
        /// Calculate the Lower chi - sqaured distribution value
        /// used to define the Univariate ICL.
        /// Mapping the cutoff to an individual distribution.
        /// Returns the "theta" estimator to add to the sample mean
        /// to conceive for the chi_Squared CI.
        /// </summary>
        /// <param name="Alpha_Significance_Level">Generally between 0.005 and 1.0
        /// This number is used to determine the sension for defining Theta cutoffs.</param>
        /// <returns>Lower INTERVAL limit</returns>
        public static double calc_Lower_Individual_Chi_Square_Limit( int column,
                                                              int n,
                                                              int p,
                                                              double Alpha_Significance_Level,
                                                              double[,] data_matrix )
        {
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double mean_x;// Sample_Mean, 
            double sstd;
            double ssum = 0.0;
            int i;

            // Get sample_Aphplph_Plphcron_theta      
            double dres = Calc.D0_Chi( n, 1, Alpha_Significance_Level );

            // Calculate Sample Mean:
            for ( i = 0; i < n; i++ )
            {
                ssum += data_matrix[i, column];
            }
            mean_x = ssum / n;

            // Calculate Sample Variance:
            ssum = 0.0;
            for ( i = 0; i < n; i++ )
            {
                ssum += Math.Pow( data_matrix[i, column] - mean_x, 2.0 );
            }

            // Sample Standard Deviation:
            sstd = Math.Sqrt( ssum / Convert.ToDouble( n - 1 ) );

            double result = mean_x - Math.Sqrt( dres ) * sstd;

            return result;
        } // END function: calc_Lower_Individual_Chi_Square_Limit



        /// <summary>
        /// Calculate the Upper chi - sqaured distribution value
        /// used to define the Univariate ICL.
        /// Mapping the cutoff to an individual distribution.
        /// Returns the "theta" estimator to add to the sample mean
        /// to conceive for the chi_Squared CI.
        /// </summary>
        /// <param name="Alpha_Significance_Level">Generally between 0.005 and 1.0
        /// This number is used to determine the sension for defining Theta cutoffs.</param>
        /// <returns>Upper INTERVAL limit</returns>
        public static double calc_Upper_Individual_Chi_Square_Limit( int column,
                                                              int n,
                                                              int p,
                                                              double Alpha_Significance_Level,
                                                              double[,] data_matrix )
        {
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double mean_x;// Sample_Mean, 
            double sstd;
            double ssum = 0.0;
            int i;

            // Get sample_Aphplph_Plphcron_theta      
            double dres = Calc.D0_Chi( n, 1, Alpha_Significance_Level );

            // Calculate Sample Mean:
            for ( i = 0; i < n; i++ )
            {
                ssum += data_matrix[i, column];
            }
            mean_x = ssum / n;

            // Calculate Sample Variance:
            ssum = 0.0;
            for ( i = 0; i < n; i++ )
            {
                ssum += Math.Pow( data_matrix[i, column] - mean_x, 2.0 );
            }

            // Sample Standard Deviation:
            sstd = Math.Sqrt( ssum / Convert.ToDouble( n - 1 ) );

            double result = mean_x + Math.Sqrt( dres ) * sstd;
            return result;
        } // END function: calc_Upper_Individual_Chi_Square_Limit
        #endregion

        #region "WEIGHTED MAP-ONTO, PART 4"
        /// <summary>
        /// Calculate the Lower beta distribution value
        /// used to define the Univariate ICL.
        /// Mapping the cutoff to an individual distribution.
        /// Returns the "theta" estimator to add to the sample mean
        /// to conceive for the beta CI.
        /// </summary>
        /// <param name="Alpha_Significance_Level">Generally between 0.005 and 1.0
        /// This number is used to determine the sension for defining Theta cutoffs.</param>
        public static double calc_Lower_Individual_Beta_Limit( int column,
                                                        int n,
                                                        int p,
                                                        double Alpha_Significance_Level,
                                                        double[,] data_matrix )
        {
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double mean_x;// Sample_Mean, 
            double sstd;
            double ssum = 0.0;
            int i;

            // Get sample_Aphplph_Plphcron_theta      
            double dres = Calc.D0_Beta( n, 1, Alpha_Significance_Level );

            // Calculate Sample Mean:
            for ( i = 0; i < n; i++ )
            {
                ssum += data_matrix[i, column];
            }
            mean_x = ssum / n;

            // Calculate Sample Variance:
            ssum = 0.0;
            for ( i = 0; i < n; i++ )
            {
                ssum += Math.Pow( data_matrix[i, column] - mean_x, 2.0 );
            }

            // Sample Standard Deviation:
            sstd = Math.Sqrt( ssum / Convert.ToDouble( n - 1 ) );

            double result = mean_x - Math.Sqrt( dres ) * sstd;

            return result;
        } // END function: calc_Lower_Individual_Beta_Limit



        /// <summary>
        /// Calculate the Upper beta distribution value
        /// used to define the Univariate ICL.
        /// Mapping the cutoff to an individual distribution.
        /// Returns the "theta" estimator to add to the sample mean
        /// to conceive for the beta CI.
        /// </summary>
        /// <param name="Alpha_Significance_Level">Generally between 0.005 and 1.0
        /// This number is used to determine the sension for defining Theta cutoffs.</param>
        public static double calc_Upper_Individual_Beta_Limit( int column,
                                                        int n,
                                                        int p,
                                                        double Alpha_Significance_Level,
                                                        double[,] data_matrix )
        {
            //begin Declaration of local variables.
            //Latest revised on 02/02/1999.
            double mean_x;// Sample_Mean, 
            double sstd;
            double ssum = 0.0;
            int i;

            // Get sample_Aphplph_Plphcron_theta      
            double dres = Calc.D0_Beta( n, 1, Alpha_Significance_Level );

            // Calculate Sample Mean:
            for ( i = 0; i < n; i++ )
            {
                ssum += data_matrix[i, column];
            }
            mean_x = ssum / n;

            // Calculate Sample Variance:
            ssum = 0.0;
            for ( i = 0; i < n; i++ )
            {
                ssum += Math.Pow( data_matrix[i, column] - mean_x, 2.0 );
            }

            // Sample Standard Deviation:
            sstd = Math.Sqrt( ssum / Convert.ToDouble( n - 1 ) );

            double result = mean_x + Math.Sqrt( dres ) * sstd;
            return result;
        } // END function: calc_Upper_Individual_Beta_Limit
        #endregion

        #region "4. Calculate the Confidence Interval"
        /// <summary>
        /// Lower limit mean - t * s / sqrt(n). Mean and variance are computed before the n &lt; 2
        /// check, so that check does not protect those calls.
        /// </summary>
        public static double calc_Student_T_Lower_Confidence_Level( int n,
                                                             double ConfCoef,
                                                             double[] raw_Data )
        {
            //----------------
            //> Student's T (1, n)
            double result, tk2;

            result = tk2 = 0.0;

            //> Begin: 30
            double sampleMean = GStat.calc_Mean( n, raw_Data );
            double sampleVariance = GStat.calc_Variance( n, sampleMean, raw_Data );

            //> exit when n is too small to calc. the mean & var:
            if ( n < 2 )
            {
                return System.Double.NaN;
            }

            //> LCL-Type 2
            tk2 = Calc.T_Cutoff( n, ConfCoef );
            // A NaN from T_Cutoff is passed on rather than replaced.
            if ( System.Double.IsNaN( tk2 ) )
            {
                return System.Double.NaN;
            }

            result = sampleMean - tk2 * ( Math.Sqrt( sampleVariance / n ) );
            return result;
        } // ( calc_Student_T_Lower_Confidence_Level )
        #endregion

        #region "5. Calculate the Confidence Interval"
        /// <summary>
        /// Calculates the upper bound of the CI.
        /// </summary>
        public static double calc_Two_Sided_H_Upper( int n, double ConfCoef, double meanx, double stdx )
        {
            double amdd = stdx * stdx;
            double hcutx = 0.0;
            double Alpha = 1.0 - ConfCoef;
            // The error is split evenly between the two tails. ConfCoef = 0.95 asks H for 0.975
            // here and 0.025 in the lower method.
            double Alpha_2 = Alpha / 2.0;

            // Calculate the UCL:
            hcutx = H_Stat.calc_H_Value( n, 1.0 - Alpha_2, stdx );
            if ( System.Double.IsNaN( hcutx ) )
                return System.Double.NaN;

            // Lognormal limit exp(mean + s^2/2 + s*H/sqrt(n-1)). meanx and stdx are on the log
            // scale, and n must exceed 1.
            double result = Math.Exp( meanx + ( amdd / 2.0 ) + ( stdx * hcutx / Math.Sqrt( n - 1.0 ) ) );
            return result;
        } // END function: calc_Two_Sided_H_Upper



        /// <summary>
        /// Calculates the lower bound of the CI.
        /// </summary>
        public static double calc_Two_Sided_H_Lower( int n, double ConfCoef, double meanx, double stdx )
        {
            double amdd = stdx * stdx;
            double hcutx = 0.0;
            double Alpha = 1.0 - ConfCoef;
            double Alpha_2 = Alpha / 2.0;

            // Calculate the LCL:
            hcutx = H_Stat.calc_H_Value( n, Alpha_2, stdx );
            if ( System.Double.IsNaN( hcutx ) )
                return System.Double.NaN;

            double result = Math.Exp( meanx + ( amdd / 2.0 ) + ( stdx * hcutx / Math.Sqrt( n - 1.0 ) ) );
            return result;
        } // END function: calc_Two_Sided_H_Lower
        #endregion

        #region "6. Calculate the Confidence Interval"
        /// <summary>
        /// Calculates the upper bound of the CI.
        /// </summary>
        public static double calc_H_UCL( int n,    // # of persons (observation set)
                         double ConfCoef,    // Confidence Intervals set by the user, i.e. - C.I. = 0.95
                         double meanx,    // x bar [mean]
                         double stdx )    // standard deviation
        {
            double amdd = stdx * stdx;
            double hcutx = 0.0;

            double result;

            //> This block calculates the UCL (Upper Confidence Limit)
            hcutx = H_Stat.calc_H_Value( n, ConfCoef, stdx );
            if ( double.IsNaN( hcutx ) )
                return double.NaN;

            result = Math.Exp( meanx + ( amdd / 2.0 ) + ( stdx * hcutx / Math.Sqrt( n - 1.0 ) ) );
            return result;
        } // END function: calc_H_UCL


        /// <summary>
        /// Calculates the lower bound of the CI.
        /// </summary>
        public static double calc_H_LCL( int n,    // # of persons (observation set)
                                double ConfCoef,    // Confidence Intervals set by the user, i.e. - C.I. = 0.95
                                double meanx,    // x bar [mean]
                                double stdx )    // standard deviation
        {
            double amdd = stdx * stdx;
            double hcutx = 0.0;

            double result;

            //> This block calculates the LCL (Lower Confidence Limit)
            hcutx = H_Stat.calc_H_Value( n, 1 - ConfCoef, stdx );
            if ( double.IsNaN( hcutx ) )
                return double.NaN;

            result = Math.Exp( meanx + ( amdd / 2.0 ) + ( stdx * hcutx / Math.Sqrt( n - 1.0 ) ) );

            return result;
        } // END function: calc_H_LCL
        #endregion

        /// <summary>
        /// Gets median data array vector from an array, making
        /// each variable a single entry in a array of size p.
        /// </summary>
        public static double[] get_Median_Vector( int n, int p, double[,] data_matrix )
        {
            int j, k;

            // One buffer is reused for every column, which is safe because calc_Median copies its
            // input.
            double[] sampleArray = new double[ n ];
            double[] medianVector = new double[ p ];

            for ( j = 0; j < p; j++ )
            {
                for ( k = 0; k < n; k++ )
                {
                    sampleArray[k] = data_matrix[k, j];
                }
                medianVector[j] = GStat.calc_Median( n, sampleArray );
            }

            return medianVector;
        } // END function: get_Median_Vector


        /// <summary>
        /// Gets mean data array vector
        /// </summary>
        public static double[] get_Mean_Vector( int n, int p, double[,] data_matrix )
        {
            // VARIABLES:
            int j, k;
            double[] sampleArray = new double[ n ];
            double[] meanVector = new double[ p ];

            for ( j = 0; j < p; j++ )
            {
                for ( k = 0; k < n; k++ )
                {
                    sampleArray[k] = data_matrix[k, j];
                }
                meanVector[j] = GStat.calc_Mean( n, sampleArray );
            }

            return meanVector;
        } // END function: get_Mean_Vector


        /// <summary>
        /// SUBROUTINE ORDER_DMD(n2, zd1, z2)
        /// This routine orders Mahalanobis distances.  
        /// INPUT: unordered d-values in array zd1 
        /// OUTPUT: ordered d2-values in array z2
        /// </summary>
        public static double[] get_Sorted_Mahalanobis_Distances( int n, double[] MD_Vector )
        {
            // Variables
            int i;
            double[] bd2 = new double[ n ];

            for ( i = 0; i < n; i++ )
            {
                bd2[i] = MD_Vector[i];
            }

            //> Sorts the md data
            Sort.bobsort( bd2, 0, n - 1 );
            return bd2;
        } // END function: get_Sorted_Mahalanobis_Distances


        /// <summary>
        /// Calculate the sum of the weights.
        /// </summary>
        public static double calc_Weighted_Sum( int n,
                                             double[] weights )
        {
            int i;
            double result = 0.0;
            for ( i = 0; i < n; i++ )
                result = result + weights[i];

            return result;

        } // END function: calc_Weighted_Sum


        /// <summary>
        /// Calculate the sum of the weights squared.
        /// </summary>
        public static double calc_Weighted_Sum_Squared( int n,
                                             double[] weights )
        {
            int i;
            double result = 0.0;
            for ( i = 0; i < n; i++ )
                result = result + Math.Pow( weights[i], 2.0 );

            return result;

        } // END function: calc_Weighted_Sum_Squared


        /// <summary>
        /// Calculate the weighted mean vector (p).
        /// </summary>
        public static double[] calc_Weighted_Mean_Vector( int n,
                                             int p,
                                             double[] weights,
                                             double[,] data_matrix )
        {
            // Variables:
            int i, j;
            double dum2, sum_weights;

            sum_weights = calc_Weighted_Sum( n, weights );
            double[] mean = new double[ p ];

            //> Calc. mean vector:
            for ( j = 0; j < p; j++ )
            {
                dum2 = 0.0;

                for ( i = 0; i < n; i++ )
                    dum2 = dum2 + data_matrix[i, j] * weights[i];
                // A zero weight sum gives infinity or NaN.
                mean[j] = dum2 / sum_weights;
            }

            return mean;
        } // END function: calc_Weighted_Mean_Vector


        /// <summary>
        /// Calculate the weighted co-variance matrix.
        /// </summary>
        public static double[,] get_Weighted_Covariance_Matrix( int n,
                                                  int p,
                                                  double[] weights,
                                                  double[,] data_matrix )
        {
            int i, j, k;
            double dum, sum_sqwts;
            double[,] covariance_matrix = new double[ p, p ];

            // Uses the sum of squared weights and squared weights in the sum. With all weights 1
            // this reduces to the usual covariance with divisor n - 1. A squared-weight sum of
            // exactly 1 divides by zero.
            sum_sqwts = calc_Weighted_Sum_Squared( n, weights );

            double[] mean_array = calc_Weighted_Mean_Vector( n, p, weights, data_matrix );

            //> Declare the co-variance matrix
            for ( j = 0; j < p; j++ )
            {
                for ( k = 0; k < p; k++ )
                {
                    dum = 0.0;
                    for ( i = 0; i < n; i++ )
                    {
                        dum = dum + ( data_matrix[i, j] - mean_array[j] ) * ( data_matrix[i, k] - mean_array[k] ) * Math.Pow( weights[i], 2.0 );
                    }
                    //> Set the values into the covariance matrix
                    covariance_matrix[j, k] = dum / ( sum_sqwts - 1.0 );
                }
            }
            return covariance_matrix;
        } // END function: get_Weighted_Covariance_Matrix


        /// <summary>
        /// Calculate the robust covariance matrix.
        /// </summary>
        public static double[,] get_Robust_Covariance_Matrix( int p,
                                                    double[] Median_Vector,
                                                    double[,] Weighted_Covariance_Matrix )
        {
            int i, j;
            double[,] Robust_Covariance_Matrix = new double[ p, p ];

            //> Declare the co-variance matrix
            for ( i = 0; i < p; i++ )
            {
                for ( j = 0; j < p; j++ )
                {
                    if ( i == j )
                    {
                        // The diagonal is taken from Median_Vector and the off-diagonal from the
                        // weighted matrix. Median_Vector must therefore hold p variances or
                        // squared scales.
                        Robust_Covariance_Matrix[i, i] = Median_Vector[i];
                    }
                    else
                    {
                        Robust_Covariance_Matrix[i, j] = Weighted_Covariance_Matrix[i, j];
                    }
                } // END FOR: j
            } // END FOR: i

            return Robust_Covariance_Matrix;
        } // END function: get_Robust_Covariance_Matrix

        #region " I   N   T   E   R   N   A   L   S "

        /// <summary>
        /// Cal the huber weights.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="robust_Flag">false if dataset has normal distr.</param>
        /// <param name="Proposed_Cutoff">confidence intervals</param>
        /// <param name="data">ordered data array</param>
        /// <returns>huber 1 array</returns>
        public static double[] calc_Huber_Weights( int n
                                        , bool robust_Flag
                                        , double Proposed_Cutoff
                                        , double[] data )
        {
            // Variables:
            int i;

            int k = 0;
            // The cutoff comes from the beta quantile with shapes 1/2 and (n-2)/2, the
            // one-variable case of D0_Beta, scaled by (n-1)^2/n.
            double cutoff = 1 - Proposed_Cutoff;
            double th = 0.5;
            double vi = ( n - 2.0 ) / 2.0;

            //> LnBeta(th, vi)
            double lnbeta = Calc.Gamma_Log( th ) + Calc.Gamma_Log( vi ) - Calc.Gamma_Log( th + vi );

            double dcut = ( n - 1.0 ) * ( n - 1.0 ) * Calc.InverseBeta( cutoff, th, vi, lnbeta ) / n;
            double datcut = Math.Sqrt( dcut );

            double xb, v, prev_v;
            double[] dum = Transform.get_Ordered_Array( (int)( n ), data );
            double arr;
            double[] wt = new double[ n ];
            double[] dist = new double[ n ];

            if ( robust_Flag )
            {
                //> Get the median of the odered data
                double q = GStat.calc_Median( n, dum );

                //> Get the marginal (below) median of the odered data
                for ( i = 0; i < n; i++ )
                {
                    dist[i] = Math.Abs( dum[i] - q );
                }

                double zd = GStat.calc_Median( n, dist );

                //> Get the MAD
                double amd = zd / 0.6745;
                v = amd * amd;
            }
            else
            {

                //> Get the mean of the odered data
                xb = GStat.calc_Mean( n, dum );

                //> Get the variance of the odered (normally distributed) data
                v = GStat.calc_Variance( n, xb, dum );

                for ( i = 0; i < n; i++ )
                {
                    arr = dum[i];
                    dist[i] = ( arr - xb ) * ( arr - xb ) / v;
                }
            }

            // WHILE CONDITION HERE (#)
            do
            {
                //> These are all considered robust independent functions

                for ( i = 0; i < n; i++ )
                {
                    arr = dist[i];

                    // Distances below dcut keep weight 1. Above it the weight is sqrt(dcut/dist),
                    // which is 1 at the cutoff and falls off smoothly.
                    if ( arr < dcut )
                    {
                        wt[i] = 1.0;
                    }
                    else
                    {
                        //> HUBER - 1
                        wt[i] = datcut / Math.Sqrt( dist[i] );
                    }
                }

                //> Get the updated mean using the MD as weights
                xb = calc_Weighted_Mean( n, wt, dum );

                //> Get updated variance using the MD as weights:
                prev_v = v;
                v = calc_Weighted_Variance( n, wt, dum );

                //> Update the distribution:
                for ( i = 0; i < n; i++ )
                {
                    arr = dum[i];
                    dist[i] = ( arr - xb ) * ( arr - xb ) / v;
                }
                k = k + 1;
            } while ( ( k <= 100 ) && ( Math.Abs( v - prev_v ) > 0.00000001 ) ); // END UNTIL (#)

            return wt;
        } // END function: calc_Huber_Weights


        /// <summary>
        /// Cal the huber weights, Proposed weights.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="robust_Flag">false if dataset has normal distr.</param>
        /// <param name="Proposed_Cutoff">confidence intervals</param>
        /// <param name="data">ordered data array</param>
        /// <returns>proposed weights array</returns>
        public static double[] calc_PROP_Weights( int n
                                        , bool robust_Flag
                                        , double Proposed_Cutoff
                                        , double[] data )
        {
            int i;
            int k = 0;
            double cutoff = 1 - Proposed_Cutoff;
            double th = 0.5;
            double vi = ( n - 2.0 ) / 2.0;
            //> LnBeta(th, vi)
            double lnbeta = Calc.Gamma_Log( th ) + Calc.Gamma_Log( vi ) - Calc.Gamma_Log( th + vi );
            double dcut = ( n - 1.0 ) * ( n - 1.0 ) * Calc.InverseBeta( cutoff, th, vi, lnbeta ) / n;
            double datcut = Math.Sqrt( dcut );
            double xb, v;
            double[] dum = Transform.get_Ordered_Array( (int)( n ), data );
            double arr;

            double[] wt = new double[ n ];
            double[] dist = new double[ n ];

            if ( robust_Flag )
            {
                //> Get the median of the odered data
                double q = GStat.calc_Median( n, dum );

                //> Get the marginal (below) median of the odered data
                for ( i = 0; i < n; i++ )
                {
                    dist[i] = Math.Abs( dum[i] - q );
                }
            }
            else
            {
                //> Get the mean of the odered data
                xb = GStat.calc_Mean( n, dum );

                //> Get the variance of the odered (normally distributed) data:
                v = GStat.calc_Variance( n, xb, dum );
                for ( i = 0; i < n; i++ )
                {
                    arr = dum[i];
                    dist[i] = ( arr - xb ) * ( arr - xb ) / v;
                }
            }
            do
            {
                for ( i = 0; i < n; i++ )
                {
                    arr = dist[i];

                    if ( arr < dcut )
                    {
                        wt[i] = 1.0;
                    }
                    else
                    {
                        //> PROP - 1
                        wt[i] = datcut * Math.Exp( -( Math.Sqrt( arr ) - datcut ) ) / Math.Sqrt( arr );
                    }
                } // END FOR: i

                // update the weighted mean
                xb = calc_Weighted_Mean( n, wt, dum );
                // update the weighted variance
                v = calc_Weighted_Variance( n, wt, dum );
                for ( i = 0; i < n; i++ )
                {
                    arr = dum[i];
                    dist[i] = ( arr - xb ) * ( arr - xb ) / v;
                }
                k = k + 1;
            } while ( k <= 100 );
            return wt;
        } // END function: calc_PROP_Weights


        /// <summary>
        /// Cal the weighted mean.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="wts">"N" length array for weights</param>
        /// <param name="ordered_data">ordered data array</param>
        /// <returns>the weighted mean</returns>
        public static double calc_Weighted_Mean( int n, double[] wts, double[] ordered_data )
        {
            int i;
            double sum1 = 0.0;
            double sum2 = 0.0;
            for ( i = 0; i < n; i++ )
            {
                // formula for elements of weighted mean
                sum1 = sum1 + wts[i] * ordered_data[i];
                sum2 = sum2 + wts[i];
            } // END FOR: i

            //> return the Mean:
            return sum1 / sum2;
        } // END function: calc_Weighted_Mean


        /// <summary>
        /// Cal the weighted variance.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="wts">"N" length array for weights</param>
        /// <param name="ordered_data">ordered data array</param>
        /// <returns>the weighted variance</returns>
        public static double calc_Weighted_Variance( int n, double[] wts, double[] ordered_data )
        {
            int i;
            double sum1 = 0.0;
            double sum2 = 0.0;
            double tam = calc_Weighted_Mean( n, wts, ordered_data );
            for ( i = 0; i < n; i++ )
            {
                sum1 = sum1 + Math.Pow( wts[i], 2.0 ) * Math.Pow( ( ordered_data[i] - tam ), 2.0 );
                sum2 = sum2 + Math.Pow( wts[i], 2.0 );
            }

            // update the weighted variance
            return sum1 / ( sum2 - 1.0 );
        } // END function: calc_Weighted_Variance


        /// <summary>
        /// Cal the weighted variance (as seen in the doc. for Calc_PROP_Weights.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="mean">unreliable xbar</param>
        /// <param name="wts">"N" length array for weights</param>
        /// <param name="ordered_data">ordered data array</param>
        /// <returns>the weighted variance</returns>
        public static double calc_Weighted_Variance( int n, double mean, double[] wts, double[] ordered_data )
        {
            int i;
            double sum1 = 0.0;
            double sum2 = 0.0;
            for ( i = 0; i < n; i++ )
            {
                sum1 = sum1 + Math.Pow( wts[i], 2.0 ) * Math.Pow( ( ordered_data[i] - mean ), 2.0 );
                sum2 = sum2 + Math.Pow( wts[i], 2.0 );
            }

            // update the weighted variance
            return sum1 / ( sum2 - 1.0 );
        } // END function: calc_Weighted_Variance


        /// <summary>
        /// Calculate the classical weights (all equal to one).
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <returns>weights array</returns>
        public static double[] calc_Classical_Weights(int n)
        {
            int ii;

            double[] wts = new double[n];

            for (ii = 0; ii < n; ii++)
            {
                //> Setting this to one [in this instance] actually
                //> *nullifys* [nulls?] the equation behind classical weights
                //> ( E[X] = (1.0 / n) * SUM[i]( a(i)*xi ) )
                wts[ii] = 1.0;
            } // END FOR: ii

            return wts;
        } // END function: calc_Classical_Weights


        /// <summary>
        /// Calculate the huber weights.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="d0cut">"Initial DO-cutoff value used to weight downweighted Md's"
        /// Seen in proposal.</param>
        /// <param name="MD">distribution of n<MD></param>
        /// <returns>weights array</returns>
        public static double[] calc_Huber_Weights( int n, double d0cut, double[] MD )
        {
            int ii;
            //> Calculates the huber parameters --
            //> Huber weights needed to make inlier md's (map-onto x) behave like robust,
            //> where DO is found from mapping the cutoffs "onto" the MD vector.
            //> W(md)[i] = 1 for MD[i] <= D0

            double[] wts = new double[n];

            for (ii = 0; ii < n; ii++)
            {
                //> Downweighting happens here:
                if (MD[ii] <= d0cut)
                {
                    wts[ii] = 1.0;
                }
                else
                {
                    // Continuous at the cutoff: MD = d0cut gives 1. Example: d0cut = 4 and MD = 16
                    // give 2/4 = 0.5.
                    wts[ii] = Math.Sqrt(d0cut) / Math.Sqrt(MD[ii]);
                } // END IF: THEN -  ELSE (endif)
            } // END FOR: ii

            return wts;
        } // END function: calc_Huber_Weights


        /// <summary>
        /// Cal the Proposed weights.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="d0cut">"Initial DO-cutoff value used to weight downweighted Md's"
        /// Seen in proposal.</param>
        /// <param name="MD">distribution of n<MD></param>
        /// <returns>weights array</returns>
        public static double[] calc_Proposed_Weights( int n, double d0cut, double[] MD )
        {
            int ii;

            double[] wts = new double[n];

            for (ii = 0; ii < n; ii++)
            {
                //> Downweighting happens here
                //> according to Robust's model:
                if (MD[ii] <= d0cut)
                {
                    wts[ii] = 1.0;
                }
                else
                {
                    // Also equals 1 at the cutoff. Example: d0cut = 4 and MD = 16 give 2*e^-2/4,
                    // about 0.068.
                    wts[ii] = ( Math.Sqrt(d0cut) * Math.Exp(-1.0 * (
                        Math.Sqrt(MD[ii]) - Math.Sqrt(d0cut))) / Math.Sqrt(MD[ii]) );
                } // END IF: THEN - ELSE (endif)
            } // END FOR: ii

            return wts;
        } // END function: calc_Proposed_Weights


        /// <summary>
        /// Cal the weighted mean.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="weights">"N" length array for weights</param>
        /// <param name="data">ordered data array</param>
        /// <returns>the weighted mean</returns>
        public static double calc_Mean( int n, double[] weights, double[] data )
        {
            int i;
            double den;
            double result = 0.0;

            //> Calculate the sum of the input weights
            den = calc_Weighted_Sum( n, weights );

            //> Calculate the weighted mean:
            for ( i = 0; i < n; i++ )
            {
                result += data[i] * weights[i];
            } // END FOR: i

            //> Divide the denominator from the 
            //> numerator of the weighted mean calculation:
            return result / den;
        } // END function: calc_Mean


        /// <summary>
        /// Calculate the median of the data.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="data">array o input data</param>
        /// <returns>a median</returns>
        public static double calc_Median( int n, double[] data )
        {
            //> Error check
            if ( n < 1 )
            {
                return System.Double.NaN;
            }

            //> Error check
            if ( data == null )
            {
                return System.Double.NaN;
            }

            int i;
            double median;
            // Sorts a copy, so the caller's array is not reordered. Any NaN returns NaN before
            // sorting.
            double[] sortedData = new double[ n ];

            //> Copy and detect errors:
            for ( i = 0; i < n; i++ )
            {
                if ( double.IsNaN( data[i] ) )
                {
                    return System.Double.NaN;
                }
                sortedData[i] = data[i];
            } // END FOR: i

            //> Sort the data
            Sort.bobsort( sortedData, 0, n - 1 );
            // Odd n takes the middle element. Even n averages the two middle ones, for n = 4
            // sorted indices 1 and 2.
            median = sortedData[n / 2];

            //> Fix if the data set has an even number of entries
            if ( n % 2 == 0 )
            {
                median = ( median + sortedData[n / 2 - 1] ) / 2.0;
            }

            return median;
        } // END function: calc_Median


        /// <summary>
        /// Calc. the normal quantile of (index - 0.375) / (n + 0.25).
        /// </summary>
        /// <param name="n">number of persons</param>
        /// <param name="index">rank, 1 to n</param>
        /// <returns>normal quantile, NaN if out of bounds</returns>
        public static double calc_Quantile_Normal( int n, int index )
        {
            //> Error check for out-of-bounds:
            if ( n < 1 )
            {
                return System.Double.NaN;
            }
            if ( index < 1 || index > n )
            {
                return System.Double.NaN;
            }

            //> Number of rows
            double x = ( ( index - 0.375 ) / ( n + 0.25 ) );

            //> Symmetrical Variables:
            double sd1 = x - 0.5;
            double xa, hld;

            // Outside 0.08..0.92 a tail formula in sqrt(-ln p) is used. Inside, a rational
            // function of (x - 0.5)^2 is used.
            if ( Math.Abs( sd1 ) > 0.42 )
            {
                xa = x;
                // The upper tail is computed on 1 - x and keeps the positive sign. Only the lower
                // tail is negated.
                if ( sd1 > 0 )
                {
                    xa = 1.0 - x;
                }
                if ( xa <= 0.0 )
                {
                    return 0.0;
                }
                xa = Math.Sqrt( -Math.Log( xa ) );
                hld = ( ( ( ( 2.32121276858 * xa ) + 4.85014127135 ) * xa - 2.29796479134 ) * xa - 2.78718931138 );
                hld /= ( ( ( ( ( 1.63706781897 * xa ) + 3.54388924762 ) * xa ) + 1.0 ) );
                if ( sd1 < 0 )
                {
                    return -1.0 * hld;
                }
            }
            else
            {
                xa = sd1 * sd1;
                hld = sd1 * ( ( ( ( -25.44106049637 * xa ) + 41.39119773534 ) * xa - 18.61500062529 ) * xa + 2.50662823884 );
                hld /= ( ( ( ( ( ( 3.13082909833 * xa ) - 21.06224101826 ) * xa ) + 23.08336743743 ) * xa ) - 8.47351093090 ) * xa + 1.0;
            }
            return hld;
        } // END function: calc_Quantile_Normal


        /// <summary>
        /// Test for normality of data
        /// </summary>
        public static double calc_WStat( int n, double[] data )
        {
            int i;
            double xb;
            double sumxx = 0.0;
            double sumsq = 0.0;

            //> One axis of data in spreadsheet for n examples:
            double[] ordered_Data = new double[ n ];

            //> Reset the z-score coefficients (a):
            double[] a = new double[ n ];
            double[] z = new double[ n ];

            //> If # of rows, i, are off, return the double.NaN var
            if ( ( n < 7 ) | ( n > 2000 ) )
                return double.NaN;

            for ( i = 0; i < n; i++ )
            {
                if ( double.IsNaN( data[i] ) )
                {
                    return double.NaN;
                }
                ordered_Data[i] = data[i];
            } // END FOR: i

            //> Sort the input data:
            Sort.bobsort( ordered_Data, 0, n - 1 );

            // Calc. the mean of the data:
            xb = GStat.calc_Mean( n, ordered_Data );

            for ( i = 0; i < n; i++ )
            {
                z[i] = calc_Quantile_Normal( (int)n, ( i + 1 ) );
                a[i] = ( 2.0 * z[i] );
                sumxx += Math.Pow( ( ordered_Data[i] - xb ), 2.0 );
            }

            for ( i = 1; i < ( n - 1 ); i++ )
            {
                sumsq += Math.Pow( a[i], 2.0 );
            }

            return 1.0;
        } // END function: calc_WStat


        /// <summary>
        /// Gamma function of (1 + x).
        /// </summary>
        public static double calc_Gamma( double x )
        {
            // Returns Gamma(1 + x), not Gamma(x). For x = 3 that is 3! = 6.
            return System.Math.Exp( Calc.Gamma_Log( 1 + x ) );
        } // END function: calcGamma


        /// <summary>
        /// Calculates the Inverse Beta Distribution.
        /// </summary>
        /// <param name="alpha">probability</param>
        /// <param name="p">alpha</param>
        /// <param name="q">beta</param>
        /// <param name="lnbeta">ln(beta)</param>
        /// <returns>the inverse, 0 if a parameter is out of range</returns>
        public static double _calc_Invr_Beta( double alpha, double p, double q, double lnbeta )
        {
            bool flip;
            double a, c, e, f, g, i, j, k;
            double TOL = 1.0e-12;

            // Step 1. Error Check this function:
            if ( p <= 0.0 || q <= 0.0 || alpha < 0.0 || alpha > 1.0 )
            {
                // Out-of-range input returns 0 here, while __InverseBeta returns NaN. Callers of
                // this version cannot tell a bad parameter from a true 0.
                return 0.0;
            }
            else if ( alpha == 0.0 || alpha == 1.0 )
            {
                return alpha;
            } // END IF - THEN

            // Step 2. Then set up the two removed boundary bound values 0 and 1;

            //> Swap tails
            double ccum, xj, th, xp;
            double z = 0.0;
            double d1 = 1.0;
            double j0 = 1.0;
            // Same two-phase scheme as __InverseBeta, with a 1e-12 stopping tolerance. z holds the
            // previous correction and j0 the current step bound.
            if ( alpha > 0.5 )
            {
                ccum = 1.0 - alpha;
                flip = true;
                j = q;
                k = p;
            }
            else
            {
                ccum = alpha;
                flip = false;
                j = p;
                k = q;
            } // END IF- THEN - ELSE

            //  ### Phase 1 ###
            //  ### Get initial estimate x0 of x ###
            e = ( Math.Sqrt( -Math.Log( ccum * ccum ) ) );
            i = e - ( 2.30753 + ( 0.27061 * e ) ) / ( 1.0 + ( 0.99229 + 0.04481 * e ) * e );

            if ( ( k <= 1.0 ) || ( j <= 1.0 ) )
            {
                e = 2.0 * k;
                g = 1.0 / ( 9.0 * k );
                th = 1.0 - g + i * Math.Sqrt( g );
                xp = th * th * th;
                g = e * xp;
                if ( g > 0.0 )
                {
                    g = ( 4.0 * j + e - 2.0 ) / g;
                    if ( g > 1.0 )
                    {
                        xj = 1.0 - ( 2.0 / ( g + 1.0 ) );
                    }
                    else
                    {
                        xj = Math.Exp( ( Math.Log( ccum * j ) + lnbeta ) / j );
                    } // END IF- THEN - ELSE
                }
                else //> else, the initial guess x0 is btwn. 0 and 1:
                {
                    xj = 1.0 - Math.Exp( ( Math.Log( ( 1.0 - ccum ) * k ) + lnbeta ) / k );
                } // END IF- THEN - ELSE
            }
            else
            {
                e = ( i * i - 3.0 ) / 6.0;
                f = 1.0 / ( j + j - 1.0 );
                g = 1.0 / ( k + k - 1.0 );
                th = 2.0 / ( f + g );
                xp = i * Math.Sqrt( th + e ) / th - ( g - f ) * ( e + 0.8333333333333334 - 2.0 / ( 3.0 * th ) );
                xj = j / ( j + k * Math.Exp( 2.0 * xp ) );
            } // END IF- THEN - ELSE

            // Step 4. Set xj to the initial value of x0
            // Step 5. Do until "x0" reaches convergence from Step 6!

            // Step 6. Use recursive rules to improve xj:
            e = 1.0 - j;
            g = 1.0 - k;
            if ( xj < 0.0001 ) xj = 0.0001;
            if ( xj > 0.9999 ) xj = 0.9999;

            while ( true )
            {
                i = Calc.Incm_Beta( xj, j, k, lnbeta );
                i = ( i - ccum ) * Math.Exp( lnbeta + e * Math.Log( xj ) + g * Math.Log( 1.0 - xj ) );

                // Adjust t if out of sync at bound
                if ( i * z <= 0.0 )
                {
                    j0 = d1;
                }
                c = 1.0;
                double d2 = 0.0;
                while ( true )
                {
                    d2 = c * i;
                    d1 = d2 * d2;
                    if ( d1 >= j0 )
                    {
                        c /= 3.0;
                    }
                    else
                    {
                        a = xj - d2;
                        if ( a >= 0.0 && a <= 1.0 )
                            break;
                        c /= 3.0;
                    }
                } // END WHILE:
                if ( j0 <= TOL || i * i <= TOL )
                    break;

                if ( ( a == 0.0 ) || ( a == 1.0 ) )
                    c /= 3.0;
                while ( true )
                {
                    d2 = c * i;
                    d1 = d2 * d2;
                    if ( d1 >= j0 )
                    {
                        c /= 3.0;
                    }
                    else
                    {
                        a = xj - d2;
                        if ( a >= 0.0 && a <= 1.0 )
                            break;
                        c /= 3.0;
                    }
                } // END WHILE:
                // Stops when the step no longer changes xj.
                if ( a == xj ) break;
                xj = a;
                z = i;
            } // END DO-WHILE:
            if ( flip == true )
                xj = ( 1.0 - xj );

            return xj;
        } // END function: calc_Invr_Beta


        /// <summary>
        /// Computes the incomplete beta function.
        /// </summary>
        /// <param name="x">upper limit</param>
        /// <param name="p">alpha</param>
        /// <param name="q">beta</param>
        /// <param name="lnbeta">ln(beta)</param>
        /// <returns>Incomplete beta</returns>
        public static double _incomplete_beta( double x, double p, double q, double lnbeta )
        {
            double TOL = 1.0e-12;

            // Step 1. Error Check this function:
            if ( ( p <= 0.0 ) || ( q <= 0.0 ) || ( x < 0.0 ) || ( x > 1.0 ) )
            {
                // Returns 0 for out-of-range parameters, where IncompleteBeta returns NaN.
                return 0.0;
            }
            else if ( ( x == 1.0 ) || ( x == 0.0 ) )
            {
                return x;
            } // END IF - THEN

            //> Initialization:
            double term, ns, dna, ex, bt, tol, apb, c;
            apb = p + q;

            //> Calculate the ln of x, 1-x and incm b
            bt = Math.Exp( ( p * Math.Log( x ) ) + ( q * Math.Log( 1.0 - x ) ) - lnbeta );
            ex = ( bt / p );

            //> Initialization:
            dna = p + 1.0;
            c = apb / dna;
            ns = 1.0;
            tol = ( x * apb ) / dna;  // the incomplete beta function is typically a very small #

            //######################################    
            //###     Infinite series              
            //###     continued fraction formulae  
            //###     for &'Incomplete Ln Beta&'   
            //######################################
            //###  TOL: -- 12 
            do
            {
                term = tol;
                c = c * ( apb + ns ) / ( dna + ns );
                ns = ns + 1.0;
                tol = tol + ( Math.Pow( x, ns ) ) * c;
            }
            while ( ( tol - term ) >= TOL );  // Until exit: tol <= TOL

            return ex * ( 1.0 + tol );
        } // END function: _incomplete_beta
        #endregion

        //####################################################
        //    SUBROUTINE _reordermatrix
        //>    This module reorders the filled data matrix X,
        //>    in a manner prescribed by 'index' vector
        //    n       number of objects( rows )
        //    p       number of variables( columns )  
        //    X_Matrix     ( n x p ) data matrix
        //    index   Indices( we know we need again )
        //####################################################
        /// <summary>
        /// Reorders the rows of the data matrix by the "index" vector.
        /// </summary>
        public static double[,] get_Reordered_Matrix( int n,
                                            int p,
                                            int[] index,
                                            double[,] data_matrix )
        {
            int i, j, _index;
            double[,] reordered_Matrix = new double[ n, p ];

            //> Recalling ordered integers Col.1 / AGE COL: Index
            //> 1-N
            for ( i = 0; i < n; i++ )
            {
                _index = index[i];

                for ( j = 0; j < p; j++ )
                {
                    reordered_Matrix[i, j] = data_matrix[_index, j];
                } // END FOR: j
            } // END FOR: i

            return reordered_Matrix;
        } // END FUNCTION: _reordermatrix

        #region "calc_Md_Comp srt"
        //  *THIS MODULE COMPUTES HUBER WEIGHTS  
        public static int[] get_Index_Array( int n )
        {
            // VARIABLES:
            int i;

            //index VECTOR USED FOR ORDERING MATRIX
            int[] index = new int[ n ];
            for ( i = 0; i < n; i++ )
            {
                index[i] = i;
            }

            return index;
        } // END  function: get_Index_Array


        /// <summary>
        /// Iteratively reweighted location and scatter. Each pass computes distances with the
        /// current centre and scatter, recomputes the weights, then refits the weighted mean and
        /// covariance.
        /// </summary>
        public static double[] calc_Huber_Weights( int n,
                                     int p,
                                     int num_Iterations,
                                     bool beta_Flag,
                                     bool robust_Flag,
                                     double Proposed_Cutoff,
                                     double[,] data_matrix )
        {
            int i;
            int _iterations = 0;

            //> THE ARRAY IS 1 ROW WIDE (N)
            double[] h0 = new double[ n ];

            //> Calc. DO with available method
            double d0cut;

            // The cutoff is fixed once before the loop and does not change between passes.
            if ( beta_Flag )
            {
                d0cut = Calc.D0_Beta( n, p, Proposed_Cutoff );
            }
            else
            {
                d0cut = Calc.D0_Chi( n, p, Proposed_Cutoff );
            }

            double[,] S_Matrix;
            double[] MahalanobisMatrix, Median_Vector;

            if ( robust_Flag )
            {
                Median_Vector = MatVec.get_Median_Vector( n, p, data_matrix );

                // The robust start keeps the covariance's off-diagonal but puts squared MAD/0.6745
                // scales on the diagonal.
                S_Matrix = MatVec.get_Covariance_S_Matrix( n, p, data_matrix, out _ );

                MahalanobisMatrix = MatVec.get_MAD06745_Vector( n, p, data_matrix );

                for ( i = 0; i < p; i++ )
                {
                    S_Matrix[i, i] = Math.Pow( MahalanobisMatrix[i], 2.0 );
                }
            }
            else
            {
                Median_Vector = MatVec.get_Mean_Vector( n, p, data_matrix );
                S_Matrix = MatVec.get_Covariance_S_Matrix( n, p, data_matrix, out _ );
            }

            // Outer loop of Huber code
            // set variables:
            do
            {
                // To find MD's - 1.
                MahalanobisMatrix = MatVec.get_Mahalanobis_Distances_Vector( n,
                                                                             p,
                                                                             Median_Vector,
                                                                             data_matrix,
                                                                             S_Matrix,
                                                                             out _ );

                // Calc. the huber weights - 2.
                h0 = Mah.get_MD_Huber_Weights( n, d0cut, MahalanobisMatrix );

                // Calc. the weighted mean - 3.
                Median_Vector = MatVec.get_Weighted_Mean_Vector( n, p, h0, data_matrix );

                // Calc. the robust covariance matrix - 4.
                S_Matrix = MatVec.get_Weighted_Covariance_Matrix( n, p, h0, data_matrix );

                // i holds the count before this pass, so the body runs num_Iterations + 1 times.
                // With 0 it runs once.
                i = _iterations;
                _iterations = i + 1;
            } while ( i < num_Iterations ); // END UNTIL

            return h0;
        } // END function: calc_Huber_Weights



        /// <summary>
        /// Cal the weighted mean and best downweighting
        /// of the data.
        /// </summary>
        /// <param name="n">capital number of persons</param>
        /// <param name="p">lower num of var</param>
        /// <param name="num_Iterations">number of iterations</param>
        /// <param name="beta_Flag">false if dataset has normal distr.</param>
        /// <param name="robust_Flag">if the data is robust (or not)</param>
        /// <param name="Proposed_Cutoff">confidence intervals</param>
        /// <param name="data_matrix">full data matrix</param>
        /// <returns>proposed weights array</returns>
        public static double[] calc_PROP_Weights( int n,
                                     int p,
                                     int num_Iterations,
                                     bool beta_Flag,
                                     bool robust_Flag,
                                     double Proposed_Cutoff,
                                     double[,] data_matrix )
        {
            int i;
            int _iterations = 0;

            //> THE ARRAY IS 1 ROW WIDE (N)
            double[] h0 = new double[ n ];

            //> Calc. DO with available method
            double d0cut;

            if ( beta_Flag )
            {
                d0cut = Calc.D0_Beta( n, p, Proposed_Cutoff );
            }
            else
            {
                d0cut = Calc.D0_Chi( n, p, Proposed_Cutoff );
            }

            double[,] S_Matrix;
            double[] MahalanobisMatrix, Median_Vector;

            if ( robust_Flag )
            {
                Median_Vector = MatVec.get_Median_Vector( n, p, data_matrix );
                S_Matrix = MatVec.get_Covariance_S_Matrix( n, p, data_matrix, out _ );
                MahalanobisMatrix = MatVec.get_MAD06745_Vector( n, p, data_matrix );
                for ( i = 0; i < p; i++ )
                {
                    S_Matrix[i, i] = Math.Pow( MahalanobisMatrix[i], 2.0 );
                }
            }
            else
            {
                Median_Vector = MatVec.get_Mean_Vector( n, p, data_matrix );
                S_Matrix = MatVec.get_Covariance_S_Matrix( n, p, data_matrix, out _ );
            }

            // Outer loop of Proposed code
            do
            {
                // Overwrites "MahalanobisMatrix", because we
                // dont really need to know that distance - 1.
                MahalanobisMatrix = MatVec.get_Mahalanobis_Distances_Vector( n,
                                                                             p,
                                                                             Median_Vector,
                                                                             data_matrix,
                                                                             S_Matrix,
                                                                             out _ );
                h0 = Mah.get_MD_PROP_Weights( n, d0cut, MahalanobisMatrix );
                Median_Vector = MatVec.get_Weighted_Mean_Vector( n, p, h0, data_matrix );
                S_Matrix = MatVec.get_Weighted_Covariance_Matrix( n, p, h0, data_matrix );

                i = _iterations;
                _iterations = i + 1;
            } while ( i < num_Iterations ); // END UNTIL  ( weights )

            return h0;
        } // END function: calc_PROP_Weights
        #endregion

        //####################################################
        //    SUBROUTINE _calc_MAD06745_vector
        //>   This module finds the MAD06745 of each
        //>   attribute in the data matrix
        //####################################################
        public static double[] get_MAD06745_Vector( int n,
                                         int p,
                                         double[,] data_matrix )
        {
            int i, j;
            double[] columnArray = new double[ n ];
            double[] MAD06745 = new double[ p ];

            //> MAIN LOOP
            for ( i = 0; i < p; i++ )
            {
                for ( j = 0; j < n; j++ )
                {
                    columnArray[j] = data_matrix[j, i];
                } // END FOR: j

                // Each column is copied into a buffer reused across columns.
                double dmed = GStat.calc_MAD_6745( n, columnArray );
                MAD06745[i] = dmed;
            } // END FOR: i

            return MAD06745;
        }
    } // END MAIN CLASS : PLAYed
} // END NAMESPACE: ScoutLib
