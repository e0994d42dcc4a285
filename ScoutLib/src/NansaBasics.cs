/*
 * Generates arrays of random variates from normal, lognormal and gamma distributions for the
 * simulations. The normal and lognormal builders each draw one standard normal deviate per element
 * from normal_distributed_deviate, then shift and scale it; the lognormal one also exponentiates
 * the result. The gamma builder and the deviate routines take their uniforms from Utility.Rand(),
 * while Rand() keeps its own lazily created generator in the static field.
 */
using System;

//ABOUT: FILE NANSA_BASICS.CS CONTAINS FUNCTIONS FOR BASIC COMPUTATIONS
//       USED THROUGHOUT THE SIMULATIONS.

namespace ScoutLib 
{
	public class NansaBasics
	{
        private static Random rand;
        /// <summary>
        /// Creates the generator on first call, seeded from the low 32 bits of the current tick
        /// count, and returns that same instance on every later call.
        /// </summary>
        public static Random Rand()
        {
            if (rand == null) rand = new Random((int)DateTime.Now.Ticks);
            return rand;
        }

        #region get_distribution
        /// <summary>
        /// Each element is mean + stdv * z; for example mean 10, stdv 2 and z = -0.5 give 9.
        /// </summary>
        public static double[] get_Normal_Distribution(int n, double mean, double stdv)
        {
            int i;
            double[] result = new double[n];

            for (i = 0; i < n; ++i)
            {
                result[i] = mean + stdv * normal_distributed_deviate();
            }
            return result;
        }

        /// <summary>
        /// Here mean and stdv apply on the log scale, because each element is exp(mean + stdv * z);
        /// mean 0, stdv 1 and z = 0 give 1.
        /// </summary>
        public static double[] get_Lognormal_Distribution(int n, double mean, double stdv)
        {
            int i;
            double[] result = new double[n];

            for (i = 0; i < n; ++i)
            {
                result[i] = Math.Exp(mean + stdv * normal_distributed_deviate());
            }
            return result;
        }

        // Function for calculating gamma distributed random number. The variate ALPHA must be
        // larger than 0. By changing BETA also scale of distribution changes.
        public static double[] get_Gamma_Distribution(int n, double alpha, double beta)
        {
            int i, j;
            int data_counter = 0;
            double scratch, alpha2, u1, u2, output1, output2;
            double[] result = new double[n];

            if (n < 1)
            {
                return null;
            }

            // Splits alpha into an integer part j and a fractional part alpha2; alpha 2.5 gives j
            // = 2 and alpha2 = 0.5.
            j = (int)alpha;
            alpha2 = alpha - j;

            do
            {
                u1 = Math.Pow(Utility.Rand().NextDouble(), 1.0 / alpha2);
                u2 = Math.Pow(Utility.Rand().NextDouble(), 1.0 / (1.0 - alpha2));
                // Accepted pairs make u1 / (u1 + u2) beta distributed with the fractional shape,
                // and that ratio times an exponential variate gives the fractional gamma part;
                // rejected pairs are redrawn.
                if ((u1 + u2) < 1)
                {
                    scratch = 1;
                    if (j > 0)
                    {
                        for (i = 0; i < j; ++i)
                        {
                            scratch = scratch * Utility.Rand().NextDouble();
                        }
                    }
                    // -beta times the log of a product of j uniforms is a sum of j exponential
                    // variates, which is the integer-shape part; with j = 0 the product stays 1
                    // and this part is 0.
                    output1 = -beta * Math.Log(scratch);
                    output2 = -beta * (u1 * Math.Pow((u1 + u2), -1)) * Math.Log(Utility.Rand().NextDouble());
                    // Sums outside the open range from 1e-9 to about 1e31 are dropped, so the loop
                    // keeps drawing until n values are stored.
                    if ((output2 + output1 > 0.000000001) && (output2 + output1 < 10000000000000000000000000000000.0))
                    {
                        result[data_counter++] = output2 + output1;
                    }
                }
            } while (data_counter < n);

            return result;
        }
        #endregion

        //FUNCTIONS FOR CREATING RANDOM NUMBERS WITH GIVEN DISTRIBUTION.

        private static double old_normal_distributed_deviate()
        {
        	double x1, w;
            double dlub;

            do 
            {
                x1 = 2.0 * Utility.Rand().NextDouble() - 1.0;
                dlub = 2.0 * Utility.Rand().NextDouble() - 1.0;
        	    w = x1 * x1 + dlub * dlub;
            } while ( w == 0.0 || w >= 1 );

            w = Math.Sqrt( (-2.0 * Math.Log( w ))  /  w );
            return x1 * w;
        }


        private static double normal_distributed_deviate()
        {
            // Polar coordinate transformation (Box-Müller)
            double rand1, rand2, mag, var;

            // A number that is neither 0 nor 1 must be produced.
            do
            {
                rand1 = Utility.Rand().NextDouble();
                rand2 = Utility.Rand().NextDouble();
            }
            while (rand1 == 0 || rand1 >= 1 || rand2 == 0 || rand2 >= 1);

            // Log() is natural logarithm
            mag = Math.Sqrt(-2.0 * Math.Log(rand1));
            // 6.283185308 approximates 2π, so var is a uniform angle in (0, 2π).
            var = 6.283185308 * rand2;

            return mag * Math.Sin(var);
        }
    }
}
