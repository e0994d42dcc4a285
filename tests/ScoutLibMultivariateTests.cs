using System;
using ScoutLib;
using Xunit;

namespace CyriRel.Tests
{
    /// <summary>
    /// ScoutLib's multivariate jobs (MOut, DA, PCA, MCD, LMS/REG, MVNM) through their public
    /// entry points, on small data whose answers follow from a plain formula.
    /// </summary>
    public class ScoutLibMultivariateTests
    {
        // Corners of a 2 x 2 square: mean (1, 1), S = diag(4/3, 4/3).
        static readonly double[,] Square = { { 0, 0 }, { 2, 0 }, { 0, 2 }, { 2, 2 } };

        [Fact]
        public void MVNM_Covariance_Is_Sample_Covariance()
        {
            bool singular;
            double[,] S = MVNM.get_Covariance_S_Matrix(4, 2, Square, out singular);
            Assert.False(singular);
            Assert.Equal(4.0 / 3.0, S[0, 0], 12);
            Assert.Equal(4.0 / 3.0, S[1, 1], 12);
            Assert.Equal(0.0, S[0, 1], 12);
        }

        [Fact]
        public void MOut_Classical_Distances_Sum_To_p_Times_n_Minus_1()
        {
            string why;
            double[,] data = { { 0, 0 }, { 2, 0 }, { 0, 2 }, { 2, 2 }, { 1, 4 } };
            double[] md = MOut.get_Classical_Mahalanobis_Distances(5, 2, data, out why);
            Assert.Equal("", why);
            double sum = 0.0;
            foreach (double d in md) sum += d;
            Assert.Equal(2.0 * 4.0, sum, 10);
            // Square corners alone: every point is (1, 1) away from the mean, d2 = 2 / (4/3).
            md = MOut.get_Classical_Mahalanobis_Distances(4, 2, Square, out why);
            Assert.All(md, d => Assert.Equal(1.5, d, 12));
        }

        [Theory]
        [InlineData(double.NaN, 3.0, "Selected Variables have different number of observations!")]
        [InlineData(double.NaN, double.NaN, "One or More Variable(s) have missing observations (NoObs)!")]
        [InlineData(1.0e+31, 1.0e+31, "One or More Variable(s) have missing observations (NoObs)!")]
        public void MOut_Rejects_Missing_Or_Unequal_Columns(double x, double y, string message)
        {
            string why;
            double[,] data = { { 1, 2 }, { 2, 1 }, { 3, 5 }, { 4, 3 }, { x, y } };
            Assert.Null(MOut.get_Classical_Mahalanobis_Distances(5, 2, data, out why));
            Assert.Equal(message, why);
        }

        [Fact]
        public void MOut_Singular_Covariance_Is_Reported()
        {
            string why;
            double[,] line = { { 1, 2 }, { 2, 4 }, { 3, 6 }, { 4, 8 }, { 5, 10 } };
            Assert.Null(MOut.get_Classical_Mahalanobis_Distances(5, 2, line, out why));
            Assert.Equal("The classical covariance S matrix has become singular.", why);
        }

        [Fact]
        public void DA_Fisher_Classifies_Two_Separated_Groups()
        {
            double[,] data = { { 0, 0 }, { 2, 0 }, { 0, 2 }, { 2, 2 }, { 10, 10 }, { 12, 10 }, { 10, 12 }, { 12, 12 } };
            string[] groups = { "A", "A", "A", "A", "B", "B", "B", "B" };
            int correct, incorrect;
            bool numObs, singular;
            DA.Validate_FDA_Classical(8, 2, groups, data, out correct, out incorrect, out numObs, out singular);
            Assert.False(numObs || singular);
            Assert.Equal(8, correct);
            Assert.Equal(0, incorrect);
            // Pooled covariance: both groups have scatter diag(4, 4), divided by nn - g = 6.
            double[,] pooled = DA.get_Classical_Pooled_Covariance_Matrix(2, 8, 2, new[] { "A", "B" }, groups, data,
                out numObs, out singular);
            Assert.Equal(8.0 / 6.0, pooled[0, 0], 12);
            Assert.Equal(0.0, pooled[0, 1], 12);
        }

        [Fact]
        public void DA_Too_Few_Rows_Sets_NumObs_Flag()
        {
            // nn = 3 is below pp + groups = 4.
            double[,] data = { { 0, 0 }, { 2, 1 }, { 10, 10 } };
            int correct, incorrect;
            bool numObs, singular;
            DA.Validate_FDA_Classical(3, 2, new[] { "A", "A", "B" }, data, out correct, out incorrect, out numObs, out singular);
            Assert.True(numObs);
            Assert.Equal(0, correct + incorrect);
        }

        [Fact]
        public void PCA_Correlation_Scores_With_Identity_Loadings_Are_Z_Scores()
        {
            double[,] data = { { 1, 10 }, { 2, 30 }, { 3, 20 }, { 6, 40 } };
            double[,] identity = { { 1, 0 }, { 0, 1 } };
            double[,] scores = PCA.get_Classical_Principal_Components_Scores_Matrix(true, 4, 2, identity, data);
            // Column 0: mean 3, sd sqrt(14 / 3); column 1: mean 25, sd sqrt(500 / 3).
            Assert.Equal((6 - 3) / Math.Sqrt(14.0 / 3.0), scores[3, 0], 12);
            Assert.Equal((10 - 25) / Math.Sqrt(500.0 / 3.0), scores[0, 1], 12);
        }

        [Fact]
        public void MCD_Mean_Ignores_Far_Outliers()
        {
            // n = 10, p = 2 gives h = 6: the six clustered rows, whose mean is (2, 2).
            double[,] data = { { 1, 1 }, { 1, 3 }, { 3, 1 }, { 3, 3 }, { 2, 2 }, { 2, 2 },
                               { 100, 0 }, { 0, 100 }, { 100, 100 }, { -100, 50 } };
            double[] mean;
            double[,] S;
            MCD.Derive_MCD_Values(10, 2, data, out mean, out S);
            Assert.Equal(2.0, mean[0], 10);
            Assert.Equal(2.0, mean[1], 10);
        }

        [Fact]
        public void LMS_Line_Ignores_Outliers()
        {
            // The residuals +-0.1 sum to 0 and are orthogonal to x, so least squares on the eight
            // inliers gives exactly y = 1 + 2x; the last two rows are gross outliers.
            double[] x = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            double[] e = { 0.1, -0.1, -0.1, 0.1, 0.1, -0.1, -0.1, 0.1 };
            double[] y = new double[10];
            for (int i = 0; i < 8; i++) y[i] = 1 + 2 * x[i] + e[i];
            y[8] = 50;
            y[9] = 60;
            double a, b, r2, scale, pval;
            double[] w;
            bool singular;
            REG.LMS_Regression_Line(10, y, x, out a, out b, out r2, out scale, out pval, out w, out singular);
            Assert.False(singular);
            Assert.Equal(1.0, a, 8);
            Assert.Equal(2.0, b, 8);
            Assert.Equal(0.0, w[8]);
            Assert.Equal(0.0, w[9]);
        }

        [Fact]
        public void REG_Leverage_Huber_Weight_Shrinks_A_High_Leverage_Point()
        {
            // Every residual is 0; only the last point lies beyond the leverage cutoff.
            double[] LDist = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 10000 };
            double[,] w = REG.get_Leverage_Huber_Weights_Matrix(10, 2, 0.05, 0.05, LDist, new double[10]);
            Assert.Equal(1.0, w[0, 0]);
            Assert.Equal(Math.Sqrt(REG.calc_Leverage_D0cutMax(10, 2, 0.05) / 100.0), w[9, 9], 12);
        }

        [Fact]
        public void Causal_Distance_P_Value_Is_n_Times_The_Beta_Upper_Tail()
        {
            // n = 7, p = 2: Beta(1, 2) at x = 7 * 4 / 36 = 7/9, upper tail (1 - x)^2 = 4/81;
            // times n = 28/81 = 0.345679.
            Assert.Equal(28.0 / 81.0, Causal.calc_Generalized_Distance_P_Value(7, 2, 4.0), 8);
        }

        [Fact]
        public void Causal_Splits_Keep_Each_Row_With_Its_Observation_Number()
        {
            // Rows 1 and 2 are far outliers; the other nine form a 3 x 3 grid. Row i of md holds i - 1.
            double[,] data = { { -30, 40 }, { 30, 30 }, { 0, 0 }, { 2, 0 }, { 0, 2 }, { 2, 2 }, { 1, 1 },
                               { 1, 0 }, { 0, 1 }, { 2, 1 }, { 1, 2 } };
            double[,] md = new double[11, 2];
            for (int i = 0; i < 11; i++) md[i, 0] = md[i, 1] = i;
            int nRM, nNM;
            string[] sRM, sNM;
            double[] mdv;
            double[,] RM, NM, NMD;
            bool singular;
            Causal.Split_Data_Using_Distances(11, 2, 0.05, md, data, out nRM, out nNM, out sRM, out sNM, out mdv,
                out RM, out NM, out NMD, out singular);
            Assert.Equal(2, nNM);
            Assert.Equal(new[] { "3", "4", "5", "6", "7", "8", "9", "10", "11" }, sRM);
            // The kurtosis split peels off the same two rows; each keeps its own md row.
            double[] kurt;
            Causal.Split_Data_Using_Kurtosis(11, 2, 0.95, 4.0, null, md, data, out nRM, out nNM, out sRM, out sNM,
                out RM, out NM, out NMD, out kurt, out singular);
            Assert.Equal(2, nNM);
            for (int k = 0; k < nNM; k++) Assert.Equal(Convert.ToInt32(sNM[k]) - 1, NMD[k, 0]);
        }

        [Fact]
        public void Causal_Expected_Vector_Replaces_Only_The_Regressed_Column()
        {
            // Column 1 is exactly 1 + 2 * column 0, so the row (10, 0) is expected at (10, 21).
            double[,] RM = { { 0, 1 }, { 1, 3 }, { 2, 5 }, { 3, 7 } };
            double[] V = Causal.get_Causal_Expected_Vector(4, 2, 1, new double[] { 10, 0 }, RM);
            Assert.Equal(10.0, V[0], 10);
            Assert.Equal(21.0, V[1], 10);
        }

        [Fact]
        public void Nansa_Nodes_At_One_Location_Merge_Into_Their_Mean()
        {
            // Nodes 1 and 3 share (1, 1): they leave as one last node with dat (2 + 6) / 2 = 4.
            NansaTools.Node[] nodes = new NansaTools.Node[4];
            double[,] xyd = { { 0, 0, 1 }, { 1, 1, 2 }, { 2, 2, 3 }, { 1, 1, 6 } };
            for (int i = 0; i < 4; i++)
            {
                nodes[i].x = xyd[i, 0]; nodes[i].y = xyd[i, 1]; nodes[i].dat = xyd[i, 2];
            }
            int count = 0;
            var call = System.Threading.Tasks.Task.Run(() => NansaTools.get_Updated_Nodes(nodes, out count));
            Assert.True(call.Wait(10000), "get_Updated_Nodes did not return");
            Assert.Equal(3, count);
            Assert.Equal(new[] { 1.0, 3.0, 4.0 }, Array.ConvertAll(call.Result, nd => nd.dat));
            Assert.Equal(1.0, call.Result[2].x);
        }
    }
}
