using System;
using ScoutLib;
using Xunit;

namespace CyriRel.Tests
{
    // Critical-value tables against their exact null distributions, and the trend classes.
    public class ScoutLibTablesTests
    {
        [Fact]
        public void Sign_test_cutoffs_come_from_the_binomial_tails()
        {
            // n = 10: P(B >= 9) = 11/1024 <= 0.025 < P(B >= 8) = 56/1024.
            Assert.Equal(9.0, TBL.get_Sign_Upper(10, 0.05));
            Assert.Equal(2.0, TBL.get_Sign_Lower(10, 0.05));
            // n = 5: even P(B = 5) = 1/32 passes 0.025, so no count rejects.
            Assert.Equal(6.0, TBL.get_Sign_Upper(5, 0.05));
            Assert.Equal(0.0, TBL.get_Sign_Lower(5, 0.05));
        }

        [Fact]
        public void Signed_rank_cdf_and_cutoffs_come_from_its_exact_distribution()
        {
            // n = 3: T takes 0..6 with counts 1,1,1,2,1,1,1 of 8.
            Assert.Equal(5.0 / 8, TBL.WSR(3, 3), 12);
            // n = 10: P(T <= 10) = 43/1024 and P(T <= 11) = 53/1024.
            Assert.Equal(43.0 / 1024, TBL.WSR(10, 10), 12);
            Assert.Equal(10.0, TBL.Wilcoxon_Signed_Rank_W_Stat(10, 0.05));
            Assert.Equal(-1.0, TBL.Wilcoxon_Signed_Rank_W_Stat(5, 0.025));
            // Ties of |x - 2.5| share ranks: T+ = 1.5 + 3.5 + 5 with each rank kept with its sign.
            Assert.Equal(10.0, HT.calc_Wilcoxon_Signed_Rank_Tplus_Value(5, 2.5, new double[] { 1, 2, 3, 4, 5 }));
        }

        [Fact]
        public void Rank_sum_cutoffs_come_from_the_exact_U_distribution()
        {
            // n = m = 5: P(U <= 4) = 12/252 <= 0.05 < P(U <= 5) = 19/252, so U below 5 rejects.
            Assert.Equal(5.0, TBL.get_WMW_05_One_Sided_Critical_Value(5, 5));
            // n = m = 3: P(U = 0) = 1/20 is exactly 0.05.
            Assert.Equal(1.0, TBL.get_WMW_05_One_Sided_Critical_Value(3, 3));
            Assert.Equal(24.0, HT.calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(10, 10, 0.025));
            // Past the table (more than 20 values) and a level not tabled.
            Assert.True(double.IsNaN(TBL.get_WMW_05_One_Sided_Critical_Value(21, 5)));
            Assert.True(double.IsNaN(HT.calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(5, 5, 0.2)));
        }

        [Fact]
        public void Rank_sum_test_value_with_a_substantial_difference_shifts_the_background()
        {
            double[] site = { 1, 2, 3 }, back = { 0.5, 1.5, 2.5 };
            // Against 1.5, 2.5, 3.5 the site ranks are 1, 3, 5: W = 9, U = 3.
            Assert.Equal(3.0, HT.calc_Wilcoxon_Mann_Whitney_Table_Test_Value(3, site, 3, back, 1.0));
            Assert.Equal(9.0, HT.calc_Wilcoxon_Mann_Whitney_Table_Wstat(3, site, 3, back, 1.0));
        }

        [Fact]
        public void Quantile_test_r_and_k_reach_the_level_by_the_hypergeometric_tail()
        {
            // n = m = 10 at 0.05: all 4 largest from the site, alpha = C(10,4)/C(20,4) = 210/4845.
            Assert.Equal(4, HT.calc_Quantile_R_Value(10, 10, 0.95));
            Assert.Equal(4, HT.calc_Quantile_K_Value(10, 10, 0.95));
            Assert.Equal(210.0 / 4845, HT.calc_Quantile_Alpha_Value(10, 10, 0.95), 12);
            Assert.Equal(HT.calc_Quantile_Alpha_Value(10, 10, 0.95), HT.calc_Quantile_P_Value(4, 4, 10, 10), 12);
            // n = m = 3: all 3 largest from the site has probability 1/20, exactly the level.
            Assert.Equal(3, HT.calc_Quantile_K_Value(3, 3, 0.95));
            // One value each: no r and k reach 0.05.
            Assert.Equal(0.0, TBL.get_Quantile_R_05(1, 1));
            Assert.Equal(1.0, TBL.get_Quantile_K_05(1, 1));
        }

        [Fact]
        public void Mann_Kendall_S_and_its_standard_deviation_with_a_tie()
        {
            int[] ranks;
            // Pairs of {1, 3, 2, 2, 5}: 7 up, 2 down, 1 tied, so S = 5.
            int s = MannKendall.calc_S_Value(5, new double[] { 1, 3, 2, 2, 5 }, out ranks);
            Assert.Equal(5, s);
            // One tie of 2: sqrt((5*4*15 - 2*1*9) / 18).
            double sd = MannKendall.calc_SD_of_S(5, ranks);
            Assert.Equal(Math.Sqrt(282.0 / 18), sd, 12);
            Assert.Equal(4 / sd, MannKendall.calc_Standardized_S_Value(s, sd), 12);
            Assert.Equal(-4 / sd, MannKendall.calc_Standardized_S_Value(-s, sd), 12);
            // n = 4: 1, 3, 5, 6, 5, 3, 1 of 24 permutations have S = 6, 4, ..., -6.
            Assert.Equal(4.0 / 24, MannKendall.Mann_Kendall_Value(4, 4), 12);
            Assert.Equal(4.0 / 24, MannKendall.Mann_Kendall_Value(4, -4), 12);
            Assert.Equal(1.6449, MannKendall.MK_Large_Sample_Critical_Value(0.95), 4);
        }

        [Fact]
        public void Least_squares_fit_gives_intercept_a_and_slope_b()
        {
            double a, b;
            NR.bobfit(3, new double[] { 0, 1, 2 }, new double[] { 1, 3, 5 }, out a, out b);
            Assert.Equal(1.0, a, 12);
            Assert.Equal(2.0, b, 12);
        }

        [Fact]
        public void BCA_bootstrap_UTL_bounds_the_upper_percentile()
        {
            double[] data = new double[30];
            for (int i = 0; i < 30; i++) data[i] = i + 1;
            // The sample 90th percentile is 27.1; its upper 95% limit lies above it, within the data.
            double utl = UBS.calc_BCA_Bootstrap_UTL(30, 1000, 0.95, 0.90, data);
            Assert.InRange(utl, 27.1, 30.0);
            Assert.True(double.IsNaN(UBS.calc_BCA_Bootstrap_UTL(4, 1000, 0.95, 0.90, data)));
        }

        [Fact]
        public void Bootstrap_t_UPL_scales_the_lowest_t_by_s_sqrt_1_plus_1_over_n()
        {
            // {2, 2, 5, 5}: mean 3.5, s = sqrt(3). The lowest t, three 2s against a new 5, is
            // (2.75 - 5) / (1.5 sqrt(1.25)); it is 1 draw in 7, so index 99 of 2000 holds it.
            // UPL = 3.5 + 1.5 / sqrt(1.25) * sqrt(3) * sqrt(1.25) = 3.5 + 1.5 sqrt(3) = 6.098076.
            double upl = UPL.calc_Bootstrap_T_UPL(4, 2000, 0.95, new double[] { 2, 2, 5, 5 });
            Assert.Equal(3.5 + 1.5 * Math.Sqrt(3.0), upl, 9);
        }

        [Fact]
        public void Lower_tolerance_factors_are_noncentral_t_quantiles_over_root_n()
        {
            // n = 10, coverage 0.80, lower tail 0.05: t'(0.05; 9, z(0.80) sqrt(10)) / sqrt(10) = 0.316.
            Assert.Equal(0.316, Tol.calc_Tolerance_K_Factor_Lower(10, 0.80, 0.05));
            // Lower tails 0.025 and 0.20 (the columns reached by 0.10 and 0.01).
            Assert.Equal(0.847, Tol.calc_Tolerance_K_Factor_Lower(8, 0.95, 0.10));
            Assert.Equal(0.958, Tol.calc_Tolerance_K_Factor_Lower(3, 0.99, 0.10));
            Assert.Equal(1.760, Tol.calc_Tolerance_K_Factor_Lower(4, 0.99, 0.01));
        }

        [Fact]
        public void Nonparametric_lower_limit_interpolates_at_the_1_based_rank()
        {
            // Sorted: 1.9, 2.1, 2.5, 2.8, ... ConfCoef 0.6: rank 0.2 * 13 = 2.6, 2.1 + 0.6 * 0.4 = 2.34.
            double[] data = { 2.1, 3.4, 1.9, 5.6, 4.4, 3.3, 2.8, 6.1, 3.9, 4.8, 2.5, 7.0 };
            Assert.Equal(2.34, Pred.calc_Nonparametric_Lower_Limit(12, 0.6, data), 10);
            // ConfCoef 0.9: rank 0.05 * 13 = 0.65 is below 1, so the minimum.
            Assert.Equal(1.9, Pred.calc_Nonparametric_Lower_Limit(12, 0.9, data));
        }
    }
}
