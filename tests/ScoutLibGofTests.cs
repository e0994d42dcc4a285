/*
 * Tests ScoutLib's single-sample statistics through their public entry points: nondetect
 * bookkeeping by a 0/1 flag, gamma estimates and limits, Land's H values, Shapiro-Wilk and
 * Lilliefors normality tests, gamma goodness of fit, normal QQ arrays, percentiles with nondetects
 * and tie counts. Most facts share the static Data and Flags arrays. Expected values come either
 * from a closed formula recomputed in the test or from published tables. Several facts also pin
 * down the NaN or null result for inputs outside the supported range.
 */
using System;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using ScoutLib;
using Xunit;

namespace CyriRel.Tests
{
    public class ScoutLibGofTests
    {
        // Ten values, the third and sixth nondetects (flag 0) at limits 1.9 and 3.3.
        static readonly double[] Data = { 2.1, 3.4, 1.9, 5.6, 4.4, 3.3, 2.8, 6.1, 3.9, 4.8 };
        static readonly double[] Flags = { 1, 1, 0, 1, 1, 0, 1, 1, 1, 1 };

        [Fact]
        public void NDStat_splits_detects_from_nondetects_by_the_flag()
        {
            // Each call takes the sample size first; Flags holds eight ones and two zeros.
            Assert.Equal(8, NDStat.get_Detect_Count(10, Flags));
            Assert.Equal(2, NDStat.get_Nondetect_Count(10, Flags));
            Assert.Equal(new[] { 1.9, 3.3 }, NDStat.get_Non_Detect_Array(10, Data, Flags));
            Assert.Equal(3.3, NDStat.calc_Maximum_Nondetect(10, Data, Flags));
            // The minimum detect is 2.1, not the data minimum 1.9, because 1.9 is flagged as a
            // nondetect.
            Assert.Equal(2.1, NDStat.calc_Minimum_Detect(10, Data, Flags));
            // The eight detects sorted are 2.1, 2.8, 3.4, 3.9, 4.4, 4.8, 5.6, 6.1, so the median
            // is (3.9 + 4.4) / 2 = 4.15.
            Assert.Equal(4.15, NDStat.calc_Median_Detect(10, Data, Flags), 10);
            // The detects sum to 33.1, and the mean divides by the detect count 8, not by 10.
            Assert.Equal(33.1 / 8, NDStat.calc_Observed_Mean(10, Data, Flags), 10);
            // Detects above the largest limit 3.3: 3.4, 5.6, 4.4, 6.1, 3.9, 4.8.
            Assert.Equal(new[] { 3.4, 5.6, 4.4, 6.1, 3.9, 4.8 }, NDStat.get_Rightmost_Uncensored_Array(10, Data, Flags));
        }

        [Fact]
        public void NDStat_all_nondetects_leave_no_detect_statistics_and_no_nondetects_keep_every_value()
        {
            // An all-zero flag array marks all ten values as nondetects.
            double[] none = new double[10];
            Assert.Equal(10.0, NDStat.get_Number_of_Censored(10, none));
            Assert.Null(NDStat.get_Detection_Array(10, Data, none));
            // With no detects the variance is NaN, while the empty side's array comes back null
            // rather than as a zero-length array.
            Assert.True(double.IsNaN(NDStat.calc_Observed_Variance(10, Data, none)));
            Assert.Equal(0, NDStat.get_Rightmost_Uncensored_Count(10, Data, none));

            double[] all = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            Assert.Null(NDStat.get_Non_Detect_Array(10, Data, all));
            // With no nondetects there is no limit to exceed, so all ten values count as rightmost
            // uncensored.
            Assert.Equal(10, NDStat.get_Rightmost_Uncensored_Count(10, Data, all));
        }

        [Fact]
        public void GAM_k_hat_solves_the_gamma_likelihood_equation_and_k_star_corrects_it()
        {
            double[] x = { 1, 2, 3, 4, 5 };
            // A is the log of the mean minus the mean of the logs: ln 3 - ln(1*2*3*4*5) / 5 = ln 3
            // - ln 120 / 5.
            double A = Math.Log(3.0) - Math.Log(120.0) / 5.0;
            double k = GAM.calc_K_Hat(5, x);
            // The maximum-likelihood shape k must satisfy ln k - digamma(k) = A, checked to 9
            // places.
            Assert.Equal(A, Math.Log(k) - SpecialFunctions.DiGamma(k), 9);
            // With n = 5, (n - 3) k / n + 2 / (3n) becomes 2k/5 + 2/15.
            Assert.Equal(2.0 / 5.0 * k + 2.0 / 15.0, GAM.calc_K_Star(5, x), 12);
            // Theta is the mean over k, and nu is 2nk, which is 10k for n = 5.
            Assert.Equal(3.0 / k, GAM.calc_Theta_Hat(3.0, k), 12);
            Assert.Equal(10.0 * k, GAM.calc_NU_Hat(5, k), 12);
            // A zero value has no logarithm, so the shape estimate is NaN.
            Assert.True(double.IsNaN(GAM.calc_K_Hat(3, new[] { 1.0, 0.0, 2.0 })));
        }

        [Fact]
        public void GAM_Wilson_Hilferty_UPL_is_the_cubed_normal_UPL_of_cube_roots_and_the_adjusted_level_needs_a_tabled_coefficient()
        {
            double[] y = new double[10];
            double m = 0, ss = 0;
            // Wilson-Hilferty works on cube roots: y holds them and m is their mean.
            for (int i = 0; i < 10; i++) { y[i] = Math.Pow(Data[i], 1.0 / 3.0); m += y[i] / 10; }
            for (int i = 0; i < 10; i++) ss += (y[i] - m) * (y[i] - m);
            // This is the normal UPL on the cube-root scale, m + t(0.95, 9) s sqrt(1 + 1/n), with
            // sqrt(1.1) for n = 10; cubing it returns to the data scale.
            double upl = m + StudentT.InvCDF(0, 1, 9, 0.95) * Math.Sqrt(ss / 9) * Math.Sqrt(1.1);
            Assert.Equal(Math.Pow(upl, 3), GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UPL(10, 0.95, Data), 4);

            Assert.False(double.IsNaN(GAM.calc_Adjusted_Chi_Square_Value(10, 0.95, Data)));
            // A level of 0.93 has no tabled coefficient, so the result is NaN.
            Assert.True(double.IsNaN(GAM.calc_Adjusted_Chi_Square_Value(10, 0.93, Data)));
        }

        [Fact]
        public void H_Stat_reproduces_Lands_table()
        {
            // Land (1975) as printed in Gilbert (1987), Tables A10 and A12.
            Assert.Equal(2.750, H_Stat.calc_H_Value(3, 0.95, 0.1), 3);
            // A larger log standard deviation raises H: 0.5 gives 6.495 against 2.750 at 0.1.
            Assert.Equal(6.495, H_Stat.calc_H_Value(3, 0.95, 0.5), 3);
            Assert.Equal(2.035, H_Stat.calc_H_Value(5, 0.95, 0.1), 3);
            // A lower level of 0.05 yields a negative H.
            Assert.Equal(-2.130, H_Stat.calc_H_Value(3, 0.05, 0.1), 3);
            // Both n = 1 and a log standard deviation of 0 give NaN.
            Assert.True(double.IsNaN(H_Stat.calc_H_Value(1, 0.95, 0.5)));
            Assert.True(double.IsNaN(H_Stat.calc_H_Value(10, 0.95, 0.0)));
        }

        [Fact]
        public void Shapiro_Wilk_rejects_the_textbook_weights_and_has_no_critical_value_off_the_table()
        {
            // Shapiro and Wilk (1965): W = 0.79 for these 11 weights, below the 1% point 0.792.
            double[] w11 = { 148, 154, 158, 160, 161, 162, 166, 170, 182, 195, 236 };
            double W, p;
            GOF.Derive_Shapiro_Wilk(11, w11, out W, out p);
            Assert.Equal(0.789, W, 3);
            Assert.True(p < 0.01);
            Assert.Equal(0.792, GOF.calc_Shapiro_Wilk_Critical(11, 0.99));
            Assert.Equal(0.850, GOF.calc_Shapiro_Wilk_Critical(11, 0.95));
            // The W from this entry point must agree with the 0.789 from Derive_Shapiro_Wilk,
            // lying between 0.775 and the 1% point.
            Assert.InRange(GOF.calc_Shapiro_Wilk_Test(11, w11), 0.775, 0.792);
            // W = 0.789 is below the 5% critical value 0.850, so normality is rejected.
            Assert.False(Test.is_Normal_Distribution(11, 0.95, w11));
            // Royston's large-sample form: 0, 1, ..., 99 are evenly spread, not normal; the p-value is
            // the upper normal tail of the transformed W.
            double[] even = new double[100];
            for (int i = 0; i < 100; i++) even[i] = i;
            PLAYed._Shapiro_Wilk_Large_N_Values(100, even, out W, out p);
            Assert.True(p < 0.01);

            // A level of 0.93 and a size of n = 51 both fall outside the table, giving NaN.
            Assert.True(double.IsNaN(GOF.calc_Shapiro_Wilk_Critical(11, 0.93)));
            Assert.True(double.IsNaN(GOF.calc_Shapiro_Wilk_Critical(51, 0.95)));
        }

        [Fact]
        public void Lilliefors_distance_and_critical_value()
        {
            // {1..5}: mean 3, sd 1.5811; the largest gap is at 2, 0.4 - Phi(-0.6325) = 0.1365.
            Assert.Equal(0.1365, GOF.calc_Lilliefors_Test(5, new double[] { 4, 1, 3, 5, 2 }), 4);
            // Lilliefors (1967): 0.190 at n = 20, 5%.
            Assert.Equal(0.190, GOF.calc_Lilliefors_Critical(20, 0.95), 2);
            // A stricter level needs a larger distance to reject.
            Assert.True(GOF.calc_Lilliefors_Critical(20, 0.99) > GOF.calc_Lilliefors_Critical(20, 0.95));
            // A level of 0.80 is untabled, so the critical value is NaN.
            Assert.True(double.IsNaN(GOF.calc_Lilliefors_Critical(20, 0.80)));
        }

        [Fact]
        public void Gamma_fit_passes_a_gamma_sample_and_fails_a_two_cluster_sample()
        {
            // The fixed seed makes the gamma draws (shape 2, rate 0.5) repeatable, so the pass is
            // deterministic.
            Random rng = new Random(5);
            double[] g = new double[30];
            for (int i = 0; i < 30; i++) g[i] = Gamma.Sample(rng, 2.0, 0.5);
            Assert.True(Test.is_Gamma_Distribution(30, g));

            double[] two = new double[30];
            // Two clusters near 1 and 20 form a bimodal sample; adding 0.01 * i keeps every value
            // distinct.
            for (int i = 0; i < 30; i++) two[i] = (i < 15 ? 1.0 : 20.0) + 0.01 * i;
            double k = GAM.calc_K_Hat(30, two);
            // Both the Anderson-Darling and Kolmogorov-Smirnov statistics exceed their 95%
            // critical values at the fitted shape k.
            Assert.True(GOF.calc_Anderson_Darling_A_Square_Value(30, two) > GOF.calc_Anderson_Darling_Critical_Value(30, 0.95, k));
            Assert.True(GOF.calc_Kolmogorov_Smirnov_D_Value(30, two) > GOF.calc_Kolmogorov_Smirnov_Critical_Value(30, 0.95, k));
            // n = 3 has no Anderson-Darling critical value.
            Assert.True(double.IsNaN(GOF.calc_Anderson_Darling_Critical_Value(3, 0.95, k)));
        }

        [Fact]
        public void QQ_line_of_data_on_Blom_scores_and_detects_keep_their_full_sample_positions_when_at_least_four()
        {
            double[] z = GOF.get_Full_QQ_Normal_X_Array(6);
            // Blom scores are InvCDF((i - 0.375) / (n + 0.25)); for i = 1 and n = 6 that is 0.625
            // / 6.25 = 0.1.
            Assert.Equal(Normal.InvCDF(0, 1, 0.625 / 6.25), z[0], 6);
            double[] y = new double[6];
            // y is filled in descending order, so slope 2 and intercept 3 show the data are sorted
            // before being paired with the ascending scores.
            for (int i = 0; i < 6; i++) y[5 - i] = 3 + 2 * z[i];
            Assert.Equal(2.0, GOF.calc_Raw_QQ_Slope(6, y), 9);
            Assert.Equal(3.0, GOF.calc_Raw_QQ_Intercept(6, y), 9);
            Assert.Equal(1.0, GOF.calc_Raw_QQ_Correlation_Coefficient(6, y), 9);

            // The nondetects 1.9 and 3.3 hold sorted ranks 1 and 4 of 10; the detect 2.1 is rank 2.
            double[] x = GOF.get_WND_QQ_Normal_X_Array(10, Data, Flags);
            // Only the eight detects get plot points.
            Assert.Equal(8, x.Length);
            // The first detect keeps the rank-2 Blom score of the full ten-value sample, not rank
            // 1 of eight.
            Assert.Equal(GOF.get_Full_QQ_Normal_X_Array(10)[1], x[0], 12);
            Assert.Equal(2.1, GOF.get_WND_QQ_Normal_Y_Array(10, Data, Flags)[0]);
            // Fewer than four detects give no plot.
            Assert.Null(GOF.get_WND_QQ_Normal_X_Array(10, Data, new double[] { 0, 1, 0, 1, 0, 0, 0, 1, 0, 0 }));
        }

        [Fact]
        public void Percentiles_with_nondetects_follow_Helsel_and_Cohn_and_place_gamma_ROS_estimates()
        {
            // Limits 1 and 3: pe(3) = 2/5, pe(1) = 0.4 + (1/2)(0.6) = 0.7.
            double[] p = ROS.get_Percentiles_With_Non_Detects(5, new double[] { 1, 2, 3, 4, 5 }, new double[] { 0, 1, 0, 1, 1 });
            // The nondetects sit at (1 - 0.7)/2 = 0.15 and (1 - 0.4)/2 = 0.30. Detect 2 sits at
            // 0.3 + 0.3/2 = 0.45, and detects 4 and 5 split 0.6 to 1 in thirds.
            double[] expected = { 0.15, 0.45, 0.30, 0.6 + 0.4 / 3, 0.6 + 0.8 / 3 };
            for (int i = 0; i < 5; i++) Assert.Equal(expected[i], p[i], 12);

            // Gamma ROS puts each nondetect at the gamma quantile of its position, below its limit.
            double[] ros = Transform.get_ROS_Gamma_Estimated_Array(10, CONSTANT.Default_Low_Gamma_ROS, Data, Flags);
            // Index 2 is the nondetect at limit 1.9 and index 5 the one at 3.3.
            Assert.InRange(ros[2], 1.0, 1.9);
            Assert.InRange(ros[5], 1.9, 3.3);
        }

        [Fact]
        public void Ties_are_counted_per_group_of_equal_values()
        {
            // Value 2 appears twice and 3 three times; the lone 1 forms no group, and a sample
            // with no ties gives null.
            Assert.Equal(new[] { 2, 3 }, Calc.get_Ties_Vector(6, new double[] { 3, 1, 2, 3, 2, 3 }));
            Assert.Null(Calc.get_Ties_Vector(3, new double[] { 1, 2, 3 }));
            int ft;
            int[] ties;
            ANOVA.Ranked_Statistics(new[] { 1.0, 2.5, 2.5, 4.0 }, out ft, out ties);
            // The one pair of tied 2.5 values gives 6, which equals t^3 - t for t = 2.
            Assert.Equal(6, ft);
        }
    }
}
