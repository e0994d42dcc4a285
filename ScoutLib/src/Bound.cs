/*
 * Computes percentile bounds on summary statistics and confidence limits for data that contain
 * non-detects. Each public method runs bBoot rounds. In each round it builds a working copy of the
 * data, replacing each value flagged as a non-detect with a uniform random fraction of its
 * reported value, and passes that copy to a GStat, GAM or Conf routine. The per-round results are
 * sorted with Sort.bobsort, and the entries at the alpha and 1 - alpha ranks are returned through
 * out parameters. The methods share no fields, and each call allocates its own arrays.
 */
using System;

namespace ScoutLib
{
    /// <summary>
    /// Static methods only, with no instance state. Every method reads just the first n entries of
    /// data and detect, so both arrays need at least n elements. It also needs bBoot large enough
    /// that alpha * bBoot is at least 1; otherwise the cast yields 0, LL_index becomes -1 and the
    /// final array read throws IndexOutOfRangeException.
    /// </summary>
    public class Bound
    {
        //-------------------------
        // MEAN
        //-------------------------
        public static void Mean(int n, int bBoot, double BoundPercent,
                                double[] data, double[] detect,
                                out double lower_bound_Mean, out double upper_bound_Mean)
        {
            int I, ii, LL_index, UL_index;
            double alpha;
            // Scratch copy reused in every round. Each round rewrites all n entries before the
            // statistic is taken, so no value from an earlier round carries into the next.
            double[] test = new double[n];

            // Holds one mean per round, and its length is what the rank arithmetic below is scaled
            // by.
            double[] bootstrapMEAN = new double[(int)bBoot];

            // Splits the excluded share evenly between the two tails: BoundPercent = 0.95 gives
            // alpha = (1 - 0.95) / 2 = 0.025 below the lower pick and 0.025 above the upper pick.
            alpha = (1.0 - BoundPercent) / 2.0;

            // One random source per call, used for every substitution in every round of this
            // method.
            Random rand = Utility.Rand();
            for (ii = 0; ii < bBoot; ii++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    // Only a flag exactly equal to 0 marks a non-detect. Any other value,
                    // including fractions or negatives, counts as detected and is copied
                    // unchanged.
                    if (detect[I] == 0)
                    {
                        // NextDouble returns a value in [0, 1), so for a positive reported value
                        // the substitute lies in [0, data[I]). For example, a reported 5.0 with a
                        // draw of 0.46 becomes 2.3.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        // Detected values are the same in every round; they are not resampled. All
                        // variation between rounds therefore comes from the non-detect draws.
                        test[I] = data[I];
                    }

                }

                // For example, with data {4.0, 1.0, 6.0}, detect {1, 0, 1} and a draw of 0.3, the
                // copy is {4.0, 0.3, 6.0} and this round stores a mean of 10.3 / 3 = 3.433.
                bootstrapMEAN[ii] = GStat.calc_Mean(n, test);
            }

            // Sorts the full index range 0..bBoot-1 so that array positions become ranks. The
            // picks below rely on the lower bound sitting at the smaller index.
            Sort.bobsort(bootstrapMEAN, 0, bBoot - 1);

            // The cast truncates and the - 1 turns a one-based rank into an index: with
            // BoundPercent 0.95 and bBoot 1000, (int)(0.975 * 1000) - 1 = 974, the 975th sorted
            // value.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            // With the same numbers, (int)(0.025 * 1000) - 1 = 24, the 25th sorted value. With
            // bBoot 30, 0.025 * 30 = 0.75 truncates to 0 and the index becomes -1.
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // If no entry is flagged as a non-detect, every round produces the same mean, so both
            // bounds equal the ordinary sample mean.
            lower_bound_Mean = bootstrapMEAN[LL_index];    //lower conf. limit mean
            upper_bound_Mean = bootstrapMEAN[UL_index];    //upper conf. limit mean
        } //Mean

        //------------------------------
        // STANDARD DEVIATION
        //------------------------------
        public static void Standard_Deviation(int n, int bBoot, double BoundPercent,
                                                double[] data, double[] detect,
                                                out double lower_bound_Stdv, out double upper_bound_Stdv)
        {
            int I, ii, LL_index, UL_index;
            double alpha;

            // Overwritten in full each round, so the same buffer serves all bBoot rounds.
            double[] test = new double[n];

            double[] bootstrapSTDV = new double[(int)bBoot];

            // Same two-tailed split as Mean. Keeping the formula identical across methods keeps
            // their bounds at the same percentiles.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (ii = 0; ii < bBoot; ii++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    // Uses the same zero-flag test as every other method here, so a dataset's
                    // non-detects are handled identically whichever statistic is bounded.
                    if (detect[I] == 0)
                    {
                        // Each round makes fresh draws, so the same non-detect usually gets a
                        // different substitute in every round.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Only the substituted entries differ between rounds. The spread of these standard
                // deviations therefore measures how much the unknown non-detect values can move
                // the result.
                bootstrapSTDV[ii] = GStat.calc_Standard_Deviation(n, test);

            }

            // Must come before the index picks below, since those treat array positions as ranks.
            Sort.bobsort(bootstrapSTDV, 0, bBoot - 1);

            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            // Identical rank arithmetic to Mean; with bBoot 2000 at 0.95 this gives indexes 49 and
            // 1949.
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Both outputs come from the same sorted list, so the lower output never exceeds the
            // upper one as long as LL_index is not above UL_index.
            lower_bound_Stdv = bootstrapSTDV[LL_index];    //lower conf. limit stdv
            upper_bound_Stdv = bootstrapSTDV[UL_index];    //upper conf. limit stdv



        }

        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Student's T
        //=============================================
        public static void Student_T_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            double mean;
            double variance;
            // Working copy shared by the mean, variance and both Conf calls within one round.
            double[] test = new double[n];

            // Two parallel lists, one per confidence limit, each filled at the same round index
            // before being sorted apart.
            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Two-sided split of the uncovered share; BoundPercent controls only the bounding
            // percentiles, while ConfCoef is passed through to Conf for the limits themselves.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // The mean must be computed first because calc_Variance takes it as an argument.
                mean = GStat.calc_Mean(n, test);
                // Variance is computed about this round's mean, not the raw data's, so it reflects
                // the same substituted values.
                variance = GStat.calc_Variance(n, mean, test);
                // Both Conf calls get the same n, ConfCoef, mean and variance, so a round's LCL
                // and UCL describe one substituted dataset.
                bootstrapLCL[iBoot] = Conf.calc_Student_T_LCL(n, ConfCoef, mean, variance);
                bootstrapUCL[iBoot] = Conf.calc_Student_T_UCL(n, ConfCoef, mean, variance);

            }

            // The LCL and UCL lists are sorted separately, so after sorting, bootstrapLCL[k] and
            // bootstrapUCL[k] no longer need to come from the same round.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);


            // Computed once and applied to both lists, so each pair of outputs uses the same
            // percentiles.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // The LCL pair gives the range in which the lower confidence limit falls across
            // substitution rounds.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // The UCL pair uses the same two indexes on its own sorted list.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit

        }

        //=============================================
        // GAMMA Statistics
        //=============================================
        public static void Gamma_Statistics(int n, int bBoot, double BoundPercent,
                                              double[] data, double[] detect,
                                              out double lower_bound_kStar, out double upper_bound_kStar,
                                              out double lower_bound_thetaStar, out double upper_bound_thetaStar,
                                              out double lower_bound_nuStar, out double upper_bound_nuStar)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            double mean, kHat, kStar;
            // One substituted copy per round feeds all three gamma quantities.
            double[] test = new double[n];

            // Three lists, each of length bBoot, all filled at index iBoot within a round.
            double[] kStar_Boot = new double[bBoot];
            double[] theta_Boot = new double[bBoot];
            double[] nu_Boot = new double[bBoot];


            // The same alpha serves all three lists, so all six outputs sit at matching
            // percentiles.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    // A non-detect gets a fresh draw in each round, as in the other methods.
                    if (detect[I] == 0)
                    {
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // The mean is needed only for the theta value below; kHat is computed from the
                // copy itself.
                mean = GStat.calc_Mean(n, test);
                // kHat comes straight from the substituted copy. kStar is then derived from n and
                // kHat alone, so it depends on this round's data only through kHat.
                kHat = GAM.calc_K_Hat(n, test);
                kStar = GAM.calc_K_Star(n, kHat);

                kStar_Boot[iBoot] = kStar;
                // Theta combines this round's mean with kStar, and nu combines n with kStar. All
                // three values therefore share one kStar before they are stored.
                theta_Boot[iBoot] = GAM.calc_Theta_Star(mean, kStar);
                nu_Boot[iBoot] = GAM.calc_NU_Star(n, kStar);

            }

            // Three independent sorts. After them, entries at one index no longer belong to one
            // round, so the outputs are separate percentiles for each quantity, not a matched set.
            Sort.bobsort(kStar_Boot, 0, bBoot - 1);
            Sort.bobsort(theta_Boot, 0, bBoot - 1);
            Sort.bobsort(nu_Boot, 0, bBoot - 1);


            // With bBoot 500 at 0.90, alpha * 500 is close to 25, and the cast makes the result
            // sensitive to tiny rounding in that product.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Each output pair is read from its own sorted list, using the shared indexes.
            lower_bound_kStar = kStar_Boot[LL_index];
            upper_bound_kStar = kStar_Boot[UL_index];

            lower_bound_thetaStar = theta_Boot[LL_index];
            upper_bound_thetaStar = theta_Boot[UL_index];

            lower_bound_nuStar = nu_Boot[LL_index];
            upper_bound_nuStar = nu_Boot[UL_index];


        }


        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Approximate Gamma
        //=============================================
        public static void Approximate_Gamma_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;

            // Buffer reused for every round and handed whole to Conf.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Same tail split as every other method in this class.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    // The copy must be fully built before the Conf calls, because both limits are
                    // computed from it.
                    if (detect[I] == 0)
                    {
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Unlike the Student's t method, no mean or variance is precomputed here. Conf
                // receives the whole copy and works from it, in one call for the LCL and another
                // for the UCL.
                bootstrapLCL[iBoot] = Conf.calc_Approximate_Gamma_LCL(n, ConfCoef, test);
                bootstrapUCL[iBoot] = Conf.calc_Approximate_Gamma_UCL(n, ConfCoef, test);

            }

            // Sorted apart, so a lower pick in one list and a lower pick in the other can come
            // from different rounds.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Shared by both lists; both indexes need to fall in 0..bBoot-1.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower and upper percentile of the lower confidence limit across substitution rounds.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Lower and upper percentile of the upper confidence limit across the same rounds.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }


        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Adjusted Gamma
        //=============================================
        public static void Adjusted_Gamma_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Scratch data for the adjusted-gamma limits, refreshed every round.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // alpha depends only on BoundPercent and is the same for every round.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // A reported value of 0 for a non-detect always yields a substitute of 0.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }
                // Same flow as Approximate_Gamma_CLs, but with the adjusted Conf routines. Both
                // calls see the identical copy built just above.
                bootstrapLCL[iBoot] = Conf.calc_Adjusted_Gamma_LCL(n, ConfCoef, test);
                bootstrapUCL[iBoot] = Conf.calc_Adjusted_Gamma_UCL(n, ConfCoef, test);

            }

            // Each list is sorted over its full range before the rank picks.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // For BoundPercent 0.99 and bBoot 1000, alpha is about 0.005, giving indexes 4 and
            // 994.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Percentile pair for the lower limit.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Percentile pair for the upper limit, read with the same indexes.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }


        //=============================================
        //     LOGNORMAL Statistics
        //=============================================
        public static void Log_Statistics(int n, int bBoot, double BoundPercent,
                                              double[] data, double[] detect,
                                              out double lower_bound_Meanx, out double upper_bound_Meanx,
                                              out double lower_bound_Stdvx, out double upper_bound_Stdvx)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            double meanx, stdvx;
            // One buffer shared by both statistics within a round.
            double[] test = new double[n];

            // Parallel lists filled at the same round index and later sorted separately.
            double[] meanx_Boot = new double[bBoot];
            double[] stdvx_Boot = new double[bBoot];

            // Same two-tailed split used throughout this class.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // The substitute may be exactly 0 when NextDouble returns 0, and that
                        // value is passed on unchanged.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Both GStat calls take the whole substituted copy; any transform they apply
                // happens inside GStat.
                meanx = GStat.calc_Meanx(n, test);
                stdvx = GStat.calc_Stdvx(n, test);

                // Stored at the same index in both lists before the independent sorts separate
                // them.
                meanx_Boot[iBoot] = meanx;
                stdvx_Boot[iBoot] = stdvx;

            }

            // After these sorts, meanx_Boot[k] and stdvx_Boot[k] can come from different rounds.
            Sort.bobsort(meanx_Boot, 0, bBoot - 1);
            Sort.bobsort(stdvx_Boot, 0, bBoot - 1);

            // UL_index is at least LL_index whenever BoundPercent is between 0 and 1, since 1 -
            // alpha is then at least alpha.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Bounds for the first statistic, from its own sorted list.
            lower_bound_Meanx = meanx_Boot[LL_index];
            upper_bound_Meanx = meanx_Boot[UL_index];

            // Bounds for the second statistic, read with the same indexes.
            lower_bound_Stdvx = stdvx_Boot[LL_index];
            upper_bound_Stdvx = stdvx_Boot[UL_index];
        }


        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Land's H
        //=============================================
        public static void Lands_H_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Buffer passed whole to the Land's H routines every round.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Sets the tails for the bounds only; ConfCoef separately sets the confidence level of
            // each H limit.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Each non-detect is redrawn per round, independently of its previous
                        // draws.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // The LCL and UCL are computed by separate Conf calls on the same copy, with no
                // shared intermediate values passed between them.
                bootstrapLCL[iBoot] = Conf.calc_Lands_H_LCL(n, ConfCoef, test);
                bootstrapUCL[iBoot] = Conf.calc_Lands_H_UCL(n, ConfCoef, test);
            }

            // Both lists are sorted before any index is read.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Same rank formula as the other methods.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit bounds.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit bounds.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }

        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Minimum Variance Unbiased Estimator Chebyshev
        //=============================================
        public static void MVUE_Chebyshev_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Scratch copy for the MVUE Chebyshev routines.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // With BoundPercent 0.80, alpha is 0.1, so the picks sit near the 10th and 90th
            // percentiles.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Substitutes never exceed the reported value for a positive entry, since
                        // the draw is below 1.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Two separate Conf calls per round; each takes n, ConfCoef and the copy.
                bootstrapLCL[iBoot] = Conf.calc_MVUE_Chebyshev_LCL(n, ConfCoef, test);
                bootstrapUCL[iBoot] = Conf.calc_MVUE_Chebyshev_UCL(n, ConfCoef, test);

            }


            // Each list is sorted over its full length bBoot.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // With bBoot 1000 and alpha 0.1, these give indexes 99 and 899.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Percentile pair of the lower limit.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Percentile pair of the upper limit.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }


        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Central Limit Theorem
        //=============================================
        public static void Central_Limit_Theorem_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // This round's mean and variance, recomputed from the copy each time.
            double mean;
            double variance;
            // Reused across rounds and fully overwritten each time.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Same alpha for both lists.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Non-detect substitution identical to the other methods.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Must run before calc_Variance, which takes this mean as input.
                mean = GStat.calc_Mean(n, test);
                variance = GStat.calc_Variance(n, mean, test);
                // Both limits share the round's mean and variance, computed in the two lines
                // above.
                bootstrapLCL[iBoot] = Conf.calc_Central_Limit_Theorem_LCL(n, ConfCoef, mean, variance);
                bootstrapUCL[iBoot] = Conf.calc_Central_Limit_Theorem_UCL(n, ConfCoef, mean, variance);
            }

            // Sorted separately; matched indexes no longer imply matched rounds.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Shared indexes for both sorted lists.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit percentile pair.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit percentile pair.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }

        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Jackknife
        //=============================================
        public static void Jackknife_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Working copy passed whole to the jackknife routines.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Tail share of the bounds, independent of ConfCoef.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Drawn fresh for each round and each non-detect.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // The jackknife routines get only n, ConfCoef and the copy; any leave-one-out work
                // happens inside Conf.
                bootstrapLCL[iBoot] = Conf.calc_Jackknife_LCL(n, ConfCoef, test);
                bootstrapUCL[iBoot] = Conf.calc_Jackknife_UCL(n, ConfCoef, test);

            }


            // Both lists are sorted in full before the picks.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Same truncating rank formula as the other methods.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Bounds on the lower limit.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Bounds on the upper limit.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }

        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Standard Bootstrap
        //=============================================
        public static void Standard_Bootstrap_CLs(int n, int nBoot, int bBoot,
                                          double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            // nBoot appears only in the Conf call below; bBoot alone sets the number of rounds and
            // array lengths here.
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Buffer handed to the Conf routine every round.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Split of the uncovered share between the two tails.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Substitution happens once per outer round, before the Conf routine is
                        // called.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // nBoot is passed through to Conf separately from bBoot. The out arguments write
                // this round's two limits directly into their slots, so no temporaries are needed.
                Conf.calc_Standard_Bootstrap_Confidence_Limits(n, nBoot, ConfCoef, test,
                                            out bootstrapLCL[iBoot], out bootstrapUCL[iBoot]);

            }

            // Sorting afterwards reorders those slots independently in each list.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Ranks taken over bBoot rounds, not over nBoot.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit percentile pair.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit percentile pair.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }


        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // T Bootstrap
        //=============================================
        public static void Bootstrap_T_CLs(int n, int nBoot, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Copy reused across rounds for the bootstrap-t call.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Same tail computation as Standard_Bootstrap_CLs.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Non-detect substitution, as in every method here.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // nBoot goes only to Conf. The two out arguments fill this round's entries in both
                // lists in one call.
                Conf.calc_Bootstrap_T_Confidence_Levels(n, nBoot, ConfCoef, test,
                         out bootstrapLCL[iBoot], out bootstrapUCL[iBoot]);

            }

            // Both lists are sorted over 0..bBoot-1.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Indexes depend on bBoot and BoundPercent only, not on nBoot.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Bounds on the lower limit.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Bounds on the upper limit.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }

        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Percentile Bootstrap
        //=============================================
        public static void Percentile_CLs(int n, int nBoot, int bBoot,
                                          double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Buffer passed to the percentile routine each round.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];


            // Tail share used to pick the bounds from the sorted lists.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Each round re-randomizes every non-detect before the Conf call.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Same calling shape as the other two bootstrap methods: nBoot goes to Conf, and
                // the out arguments land directly in slot iBoot of each list.
                Conf.Percentile_Bootstrap_Confidence_Limits(n, nBoot, ConfCoef, test,
                                                            out bootstrapLCL[iBoot], out bootstrapUCL[iBoot]);

            }

            // Independent sorts of the two lists.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Rank formula shared with every method in this class.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit percentile pair.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit percentile pair.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }


        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Chebyshev
        //=============================================
        public static void Chebyshev_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            // Copy handed to the Chebyshev routine each round.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Same alpha formula as elsewhere.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Substitute in [0, data[I]) for a positive reported value.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }


                // One Conf call returns both limits through out arguments written straight into
                // the two lists.
                Conf.calc_Chebyshev_Limits(n, ConfCoef, test,
                                            out bootstrapLCL[iBoot], out bootstrapUCL[iBoot]);

            }

            // Both lists are sorted before picking.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // With bBoot 100 at 0.95, alpha * 100 is 2.5, giving indexes 1 and 96.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit bounds.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit bounds.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }

        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Modified T
        //=============================================
        public static void Modified_T_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            double mean;
            double variance;
            // Scratch copy whose mean, variance and values all go to Conf.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // This method alone builds its own System.Random with the parameterless constructor
            // instead of taking one from Utility.Rand(), so its draws do not come from that
            // source.
            Random rand = new Random();

            // Tail split, computed after the random source is created; the order has no effect.
            alpha = (1.0 - BoundPercent) / 2.0;

            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Non-detect substitution drawing from the local Random.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }
                // The mean must come first, because calc_Variance needs it.
                mean = GStat.calc_Mean(n, test);
                variance = GStat.calc_Variance(n, mean, test);
                // The Modified T routines take the copy as well as its mean and variance, so the
                // mean and variance passed must be computed from this same copy.
                bootstrapLCL[iBoot] = Conf.calc_Modified_T_LCL(n, ConfCoef, mean, variance, test);
                bootstrapUCL[iBoot] = Conf.calc_Modified_T_UCL(n, ConfCoef, mean, variance, test);

            }

            // The two lists are sorted separately.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Same rank formula as the other methods.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit percentile pair.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit percentile pair.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit

        }



        //=============================================
        // Bound on Lower and Upper Confidence Limits
        // Adjusted CLT
        //=============================================
        public static void Adjusted_CLT_CLs(int n, int bBoot, double BoundPercent, double ConfCoef,
                                          double[] data, double[] detect,
                                          out double lower_bound_LCL, out double upper_bound_LCL,
                                          out double lower_bound_UCL, out double upper_bound_UCL)
        {
            int I, LL_index, UL_index, iBoot;
            double alpha;
            double mean;
            double variance;
            // Copy whose values, mean and variance are all passed to the adjusted CLT routines.
            double[] test = new double[n];

            double[] bootstrapLCL = new double[bBoot];
            double[] bootstrapUCL = new double[bBoot];

            // Tail share for the bounds.
            alpha = (1.0 - BoundPercent) / 2.0;

            Random rand = Utility.Rand();
            for (iBoot = 0; iBoot < bBoot; iBoot++)
            {
                for (I = 0; I < (int)n; I++)
                {
                    if (detect[I] == 0)
                    {
                        // Drawn once per non-detect per round.
                        test[I] = rand.NextDouble() * data[I];
                    }

                    else
                    {
                        test[I] = data[I];
                    }

                }

                // Computed before the variance, which depends on it.
                mean = GStat.calc_Mean(n, test);
                variance = GStat.calc_Variance(n, mean, test);
                // Like Modified_T_CLs, both Conf calls receive the raw copy along with its mean
                // and variance.
                bootstrapLCL[iBoot] = Conf.calc_Adjusted_CLT_LCL(n, ConfCoef, mean, variance, test);
                bootstrapUCL[iBoot] = Conf.calc_Adjusted_CLT_UCL(n, ConfCoef, mean, variance, test);
            }


            // After these sorts, the lists are no longer aligned by round.
            Sort.bobsort(bootstrapLCL, 0, bBoot - 1);
            Sort.bobsort(bootstrapUCL, 0, bBoot - 1);

            // Same index formula as the other methods, so these bounds sit at the same
            // percentiles.
            UL_index = (int)((1.0 - alpha) * (double)bBoot) - 1;
            LL_index = (int)(alpha * (double)bBoot) - 1;

            // Lower-limit percentile pair.
            lower_bound_LCL = bootstrapLCL[LL_index];    //lower bound lower conf. limit
            upper_bound_LCL = bootstrapLCL[UL_index];    //upper bound lower conf. limit

            // Upper-limit percentile pair.
            lower_bound_UCL = bootstrapUCL[LL_index];    //lower bound upper conf. limit
            upper_bound_UCL = bootstrapUCL[UL_index];    //upper bound upper conf. limit
        }


    }//class Bound
} //namespace
