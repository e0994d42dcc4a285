/*
 * Generates random samples from uniform, normal, lognormal, gamma and multivariate normal
 * distributions, each public method returning a new array of draws. All randomness comes from
 * Utility.Rand().NextDouble(). The normal and lognormal samplers scale a Box-Muller deviate. The
 * multivariate sampler builds a square root of the covariance matrix once, then passes it to
 * get_MultiNormal_Vector for each row, which draws from gasdev. gasdev keeps static state in iset
 * and gset, so its output depends on every earlier call from any caller.
 */
using System;
using CenterSpace.NMath.Core;
using CenterSpace.NMath.Stats;

namespace ScoutLib
{
    // -------------------------------------------------------------------------
    // Environmental Statistics method library
    // -------------------------------------------------------------------------
    public class GEN
    {
        /// <summary>
        /// Each value is lowerLimit plus range times one draw. With draws in [0,1), lower 2 and
        /// upper 5, a draw of 0.5 gives 3.5.
        /// </summary>
        public static Double[] get_Uniform_Distribution(Int32 n, 
                                                        Double lowerLimit, 
                                                        Double upperLimit)
        {
            Double range = upperLimit - lowerLimit;
            Double[] data = new Double[n];

            for (Int32 i = 0; i < n; i++)
            {
                data[i] = lowerLimit + range * Utility.Rand().NextDouble();
            }

            return data;
        }

        public static Double[] get_Normal_Distribution(Int32 n, 
                                                       Double mean, 
                                                       Double stdv)
        {
            Int32 i;
            Double[] normal_deviates = new Double[n];

            for (i = 0; i < n; i++)
            {
                normal_deviates[i] = mean + stdv * normal_distributed_deviate();
            }

            return normal_deviates;
        }

        /// <summary>
        /// mean and stdv describe the logarithm of the values, not the values themselves. Each
        /// entry is exp of a normal draw, so every entry is positive; mean 0, stdv 1 and a deviate
        /// of 0 give 1.
        /// </summary>
        public static Double[] get_Lognormal_Distribution(Int32 n, 
                                                          Double mean, 
                                                          Double stdv)
        {
            Int32 i;
            Double[] logn = new Double[n];

            for (i = 0; i < n; i++)
            {
                logn[i] = Math.Exp(mean + stdv * normal_distributed_deviate());
            }

            return logn;
        }

        /// <summary>
        /// Splits shape into its whole part mm and its fraction tempNum, and adds two gamma
        /// variables with the same scale. With shape 2.5, mm is 2 and both exponents are 1/0.5 = 2.
        /// </summary>
        public static Double[] get_Gamma_Distribution(Int32   n, 
                                                     Double  shape, 
                                                     Double  scale)
        {
            Int32 j, mm,
                  i = 0;

            Double rv1, rv2, x, y, 
                   ret_val, p, 
                   tempNum, tempDen;

            Double[] gamma = new Double[n];

            mm = (Int32)shape;
            tempNum = shape - mm;
            tempDen = 1.0 - tempNum;

            // i advances only when a sample is accepted, so values that fail the bounds check are
            // redrawn until n values are stored.
            while (i < n)
            {
                // Keeps the pair only when rv1 + rv2 is below 1. For a whole-number shape tempNum
                // is 0, so rv2 becomes 0 for draws below 1 and y adds nothing.
                do
                {
                    rv2 = Math.Pow(Utility.Rand().NextDouble(), 1.0 / tempNum);
                    rv1 = Math.Pow(Utility.Rand().NextDouble(), 1.0 / tempDen);
                }
                while (rv1 + rv2 >= 1.0);

                x = 1.0;
                if (mm > 0)
                {
                    for (j = 0; j < mm; j++)
                    {
                        x *= Utility.Rand().NextDouble();
                    }
                }
                // p is minus scale times the log of a product of mm uniforms, which is a sum of mm
                // exponentials. With mm of 0, x stays 1 and p is 0.
                p = -1.0 * scale * Math.Log(x);
                y = -1.0 * scale * (rv2 * Math.Pow(rv2 + rv1, -1.0)) *
                    Math.Log(Utility.Rand().NextDouble());
                ret_val = (y + p);

                // Keeps only results between 1e-9 and 1e31. A NaN result fails both comparisons
                // and is dropped.
                if ((ret_val > 0.000000001) &&
                    (ret_val < 1.0E+31))
                {
                    gamma[i++] = ret_val;
                }
            }
            return gamma;
        }

        /// <summary>
        /// Rows are independent draws with mean mean_Vector and covariance Covariance_S_Matrix. The
        /// covariance is factored as V*D*V^T, and V*sqrt(D)*V^T is formed so that it maps standard
        /// normals to that covariance.
        /// </summary>
        public static Double[,] get_MultiNormal_Distribution(Int32 n,
                                                             Int32 p,
                                                             Double[] mean_Vector,
                                                             Double[,] Covariance_S_Matrix)
        {
            Int32 i;
            Double[] multiDevs;

            Double[] eigenValues =
                Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, Covariance_S_Matrix);
            Double[,] eigenMatrix =
                Eigen.get_Symmetric_Eigen_Matrix(p, Covariance_S_Matrix);
            Double[,] multiNormal = new Double[n, p];

            DoubleVector eigenVector = new DoubleVector(eigenValues);
            DoubleMatrix eigenMatrix2 = new DoubleMatrix(eigenMatrix);

            DoubleMatrix diagonalMat = new DoubleMatrix(p, p, 0.0);
            
            for( i = 0; i < p; i++ )
            {
                // A negative eigenvalue makes Math.Sqrt return NaN, which then spreads into every
                // row.
                diagonalMat[i,i] = Math.Sqrt( eigenVector[i] );
            }

            DoubleMatrix trialOne = NMathFunctions.Product( diagonalMat, 
                                                            eigenMatrix2.Transpose() );

            trialOne = NMathFunctions.Product( eigenMatrix2, trialOne );

            eigenMatrix = MatVec.get_Matrix_Array(p, p, trialOne);

            for (i = 0; i < n; i++)
            {
                multiDevs = get_MultiNormal_Vector(p, mean_Vector, eigenMatrix);

                for (Int32 j = 0; j < p; j++)
                {
                    multiNormal[i, j] = multiDevs[j];
                }
            }
            return multiNormal;
        }

        /// <summary>
        /// Cache for gasdev: when iset is 1, gset holds the unused second deviate of the last pair.
        /// </summary>
        private static Int32 iset = 0;
        private static Double gset = 0.0;

        /// <summary>
        /// Polar method: picks points in [-1,1] squared until one lies inside the unit circle and
        /// off the origin. Scaling both coordinates by sqrt(-2 ln r / r) gives two standard
        /// normals. One is returned now, and the other is returned by the next call.
        /// </summary>
        private static Double gasdev()
        {
            Double x1, x2, r, factor;

            if (iset == 0)
            {
                do
                {
                    x1 = 2.0 * Utility.Rand().NextDouble() - 1.0;
                    x2 = 2.0 * Utility.Rand().NextDouble() - 1.0;

                    r = x1 * x1 + x2 * x2;
                }
                while (r == 0.0 || r >= 1.0);

                factor = Math.Sqrt(-2.0 * Math.Log(r) / r);

                gset = x1 * factor;
                iset = 1;

                return x2 * factor;
            }

            iset = 0;
            return gset;
        }

        /// <summary>
        /// Box-Muller with only the sine branch, so each call uses two uniforms to make one
        /// deviate. A draw of 0 is rejected because the log of 0 is infinite.
        /// </summary>
        private static Double normal_distributed_deviate()
        {
            Double v1, v2;

            do
            {
                v1 = Utility.Rand().NextDouble();
                v2 = Utility.Rand().NextDouble();

            } while (v1 == 0.0 || v1 >= 1.0 || v2 == 0.0 || v2 >= 1.0 );

            return Math.Sqrt(-2.0 * Math.Log(v1)) * Math.Sin(6.283185308 * v2);
        }
                                                                                   
        /// <summary>
        /// Returns mean_Vector plus EigenMatrix times p gasdev deviates. EigenMatrix must be the
        /// square-root matrix, not the raw eigenvectors.
        /// </summary>
        private static Double[] get_MultiNormal_Vector(Int32 p, 
                                                       Double[] mean_Vector,
                                                       Double[,] EigenMatrix)
        {
            Int32 i;
            DoubleVector trialTwo;

            DoubleVector rndVector = new DoubleVector(p);
            DoubleMatrix eigenMatrix = new DoubleMatrix(EigenMatrix);
            DoubleVector mean_vector = new DoubleVector(mean_Vector);

            for( i = 0; i < p; i++ )
            {
                rndVector[i] = gasdev();
            }
            
            trialTwo = mean_vector + NMathFunctions.Product(eigenMatrix, rndVector);

            return MatVec.get_Vector_Array(p, trialTwo);
        }
    }
}
