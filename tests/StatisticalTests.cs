/*
 * Exercises the statistical extension without attaching it to a chart. ChartWith fills a plain
 * Chart with series values, and StatisticsOf feeds that chart's raw data straight into the
 * calculators of a new Statistics object. Each test then reads results from the calculators, from
 * the control-chart and gallery types, or from the studies. Histogram, Ogive and BoxPlot rewrite
 * the chart's data when activated, and Shown reads one row or column of it back for comparison.
 * Every test body runs through ProgramTests.Ui, and the last test shows that a real attachment is
 * refused and leaves neither side linked.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;
using SysaVo.ChartFX.Statistical.WinForms;
using Xunit;

namespace CyriRel.Tests
{
    public class StatisticalTests
    {
        // A chart used only to hold data: the extension is never attached to it.
        private static Chart ChartWith(params double[][] series)
        {
            var chart = new Chart();
            // The point count comes from the first series, so every series should be as long as
            // the first; calling with no series throws IndexOutOfRangeException at series[0].
            chart.OpenData(COD.Values, series.Length, series[0].Length);
            for (int s = 0; s < series.Length; s++)
                for (int p = 0; p < series[s].Length; p++)
                    chart.Value[s, p] = series[s][p];
            chart.CloseData(COD.Values);
            return chart;
        }

        private static Statistics StatisticsOf(Chart chart, bool sampleData = true, int[] ignored = null)
        {
            var stats = new Statistics();
            // The ignored series indexes are set before ProcessArray reads the data.
            stats.CalculatorsRaw.IgnoredSeriesInternal = ignored;
            // The second argument chooses sample statistics (dividing by N − 1) or population
            // statistics (dividing by N), as the first test shows.
            stats.CalculatorsRaw.ProcessArray(((IChartData)chart).RawData, sampleData, false);
            return stats;
        }

        [Fact]
        public void Calculator_gives_the_statistics_of_a_series_leaving_out_hidden_points_and_ignored_series()
        {
            ProgramTests.Ui(() =>
            {
                var chart = ChartWith(new double[] { 50, 50, 50, 50, 50, 50, 50, 50, 50 },
                                      new double[] { 9, 4, 2, 4, 5, 1e108, 4, 7, 5 });
                // With series 0 ignored, Calculators[0] holds the statistics of the second series,
                // as the assertions below show.
                Calculator calc = StatisticsOf(chart, ignored: new[] { 0 }).Calculators[0];

                // The sixth point, 1e108, is absent, leaving eight values in ascending order.
                Assert.Equal(new double[] { 2, 4, 4, 4, 5, 5, 7, 9 }, calc.SortedValues);
                Assert.Equal(8, calc.Get(Analysis.N));
                // The mean is 40 / 8 = 5, and the median averages the middle pair, 4 and 5.
                Assert.Equal(5, calc.Get(Analysis.Mean), 12);
                Assert.Equal(4.5, calc.Get(Analysis.Median), 12);
                // The quartiles match linear interpolation at position (n − 1)p in the sorted
                // values: 7 × 0.25 = 1.75 falls between two 4s, and 7 × 0.75 = 5.25 gives 5 + 0.25
                // × (7 − 5) = 5.5.
                Assert.Equal(4, calc.Get(Analysis.LowerQuartile), 12);
                Assert.Equal(5.5, calc.Get(Analysis.UpperQuartile), 12);
                Assert.Equal(1.5, calc.Get(Analysis.IQR), 12);
                Assert.Equal(7, calc.Get(Analysis.Range), 12);
                // The squared deviations from 5 add up to 32, so the sample deviation is √(32 /
                // 7), and the standard error divides it by √8.
                Assert.Equal(Math.Sqrt(32.0 / 7), calc.Get(Analysis.StandardDeviation), 12);
                Assert.Equal(Math.Sqrt(32.0 / 7) / Math.Sqrt(8), calc.Get(Analysis.StandardError), 12);

                // Not a sample: the deviation divides by N; the z-score uses it.
                Calculator population = StatisticsOf(chart, sampleData: false, ignored: new[] { 0 }).Calculators[0];
                Assert.Equal(2, population.Get(Analysis.StandardDeviation), 12);
                // The population deviation is √(32 / 8) = 2, so 9 lies (9 − 5) / 2 = 2 deviations
                // above the mean.
                Assert.Equal(2, population.CalculateZScore(9), 12);
            });
        }

        [Fact]
        public void Regression_line_uses_the_x_values_and_without_them_1_to_n()
        {
            ProgramTests.Ui(() =>
            {
                // At x = 1..4 the least-squares line of 3, 5, 7, 11 is y = 2.6x.
                var chart = ChartWith(new double[] { 3, 5, 7, 11 });
                // Traced through: mean x is 2.5, mean y is 6.5, Sxy = 13 and Sxx = 5, so the slope
                // is 2.6 and the intercept 0, and x = 10 gives 26.
                Assert.Equal(26, StatisticsOf(chart).Calculators[0].CalculateRegression(10), 12);

                // This gives the single series explicit x positions of 1, 2, 3 and 5 before a new
                // Statistics object reads the data.
                chart.OpenData(COD.XValues, 1, 4);
                double[] x = { 1, 2, 3, 5 };
                for (int p = 0; p < 4; p++)
                    chart.XValue[0, p] = x[p];
                chart.CloseData(COD.XValues);
                Calculator calc = StatisticsOf(chart).Calculators[0];
                // At x = 1, 2, 3, 5 the points lie on y = 1 + 2x.
                Assert.Equal(x, calc.XValues);
                // The slope is 17.5 / 8.75 = 2 and the intercept 6.5 − 2 × 2.75 = 1, so x = 10
                // gives 21 rather than 26.
                Assert.Equal(21, calc.CalculateRegression(10), 12);
            });
        }

        [Fact]
        public void X_chart_limits_come_from_the_average_range_of_the_samples()
        {
            ProgramTests.Ui(() =>
            {
                // Each series is one sample of four readings, with ranges of 3, 6 and 0.
                var chart = ChartWith(new double[] { 1, 2, 3, 4 }, new double[] { 2, 4, 6, 8 }, new double[] { 3, 3, 3, 3 });
                var xChart = new XChart();
                // The statistics are assigned to the field directly, with no chart attachment.
                xChart._statistics = StatisticsOf(chart);

                // Overall mean 42 / 12; average range (3 + 6 + 0) / 3 = 3, d2 = 2.059 for samples of 4.
                double sigma = 3 / 2.059 / Math.Sqrt(4);
                Assert.Equal(3.5, xChart.Mean, 12);
                Assert.Equal(sigma, xChart.Sigma, 12);
                // The upper limit sits three sigma above the overall mean.
                Assert.Equal(3.5 + 3 * sigma, xChart.Ucl, 12);
            });
        }

        [Fact]
        public void R_chart_lower_limit_stays_at_zero_for_samples_below_seven()
        {
            ProgramTests.Ui(() =>
            {
                var rChart = new RChart();
                // These are the same three samples of four as in the X chart test.
                rChart._statistics = StatisticsOf(ChartWith(new double[] { 1, 2, 3, 4 }, new double[] { 2, 4, 6, 8 }, new double[] { 3, 3, 3, 3 }));

                // Average range 3, d3 / d2 = 0.880 / 2.059 for samples of 4: 3 less three sigma is below zero.
                Assert.Equal(0, rChart.Lcl);
            });
        }

        [Fact]
        public void Distributions_give_the_known_quantiles()
        {
            ProgramTests.Ui(() =>
            {
                // The standard normal density at 0 is 1 / √(2π); each inverse function is paired
                // with its cumulative function at the same degrees of freedom to check the round
                // trip.
                Assert.Equal(0.398942, Distributions.Normal(0), 6);
                Assert.Equal(0.975002, Distributions.CumulativeNormal(1.96), 6);
                Assert.Equal(1.959964, Distributions.InverseCumulativeNormal(0.975), 6);
                Assert.Equal(2.228139, Distributions.InverseCumulativeT(0.975, 10), 6);
                Assert.Equal(0.975, Distributions.CumulativeT(2.228139, 10), 6);
                Assert.Equal(18.307038, Distributions.InverseCumulativeChiSquare(0.95, 10), 5);
                Assert.Equal(0.95, Distributions.CumulativeChiSquare(18.307038, 10), 6);
                Assert.Equal(3.3258, Distributions.InverseCumulativeF(0.95, 5, 10), 4);
                Assert.Equal(0.95, Distributions.CumulativeF(3.3258345, 5, 10), 6);
            });
        }

        /// <summary>
        /// With byRow the values come from the first index with the second held at 0; otherwise
        /// they come across the first row. In either case rows must not exceed the data's size.
        /// </summary>
        private static double[] Shown(Chart chart, int rows, bool byRow)
        {
            // This reads the chart's current data, which a gallery type has replaced during
            // Activate.
            IData data = ((IChartData)chart).Data;
            var values = new double[rows];
            for (int i = 0; i < rows; i++)
                values[i] = byRow ? data.Values[i, 0] : data.Values[0, i];
            return values;
        }

        [Fact]
        public void Histogram_counts_the_values_of_each_class_and_the_ogive_adds_them_up()
        {
            ProgramTests.Ui(() =>
            {
                // The values span 1 to 4, so each of the three intervals is one unit wide.
                double[] values = { 4, 1, 2, 3, 2, 4, 3, 4, 3, 4 };

                var chart = ChartWith(values);
                var histogram = new Histogram { Intervals = 3 };
                histogram.m_chartX = StatisticsOf(chart);
                ((IGalleryTypeEx)histogram).Activate(0, true, 0, chart);
                // Classes 1-2, 2-3, 3-4; a value on a class boundary counts in the lower class.
                Assert.Equal(new double[] { 3, 3, 4 }, Shown(chart, 3, false));

                // A fresh chart is built because Activate replaced the first chart's values with
                // the class counts.
                chart = ChartWith(values);
                var ogive = new Ogive { Intervals = 3 };
                ogive.m_chartX = StatisticsOf(chart);
                ((IGalleryTypeEx)ogive).Activate(0, true, 0, chart);
                // The ogive runs the same counts cumulatively: 3, then 3 + 3, then 3 + 3 + 4.
                Assert.Equal(new double[] { 3, 6, 10 }, Shown(chart, 3, false));
            });
        }

        [Fact]
        public void Box_plot_shows_quartiles_and_moves_the_whiskers_inside_the_fences_leaving_the_outliers()
        {
            ProgramTests.Ui(() =>
            {
                // Sorted, the values are 1, 10, 11, 12, 13, 14, 15, 40, giving a median of (12 +
                // 13) / 2 = 12.5 and a mean of 116 / 8 = 14.5.
                var chart = ChartWith(new double[] { 12, 40, 10, 15, 1, 11, 14, 13 });
                var boxPlot = new BoxPlot { ShowOutliers = true };
                // The IQR is 3.5, so the fences lie 1.5 × 3.5 = 5.25 outside the quartiles, and
                // the whiskers end at 10 and 15, the extreme values inside them.
                boxPlot.Attach(StatisticsOf(chart));
                ((IGalleryTypeEx)boxPlot).Activate(0, true, 0, chart);

                // Q1 10.75, Q3 14.25, fences 5.5 and 19.5; rows: whisker, Q1, median, Q3, whisker, mean.
                Assert.Equal(new[] { 10, 10.75, 12.5, 14.25, 15, 14.5 }, Shown(chart, 6, true));
                // The outliers are held only in a private field, read here by reflection; series
                // 0's list holds the two values beyond the fences, lowest first.
                var outliers = (double[][])typeof(BoxPlot).GetField("m_aOutliers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(boxPlot);
                Assert.Equal(new double[] { 1, 40 }, outliers[0]);
            });
        }

        [Fact]
        public void Study_shows_its_statistic_or_the_value_set_with_its_decimals()
        {
            ProgramTests.Ui(() =>
            {
                var stats = StatisticsOf(ChartWith(new double[] { 2, 4, 4, 4, 5, 5, 7, 9 }));
                // The invariant culture fixes '.' as the decimal separator in the legends.
                stats.Culture = CultureInfo.InvariantCulture;
                var mean = new Study(StudyType.Analysis, (int)Analysis.Mean);
                // A Text study shows its own Value rounded to Decimals, which gives 3.142 here.
                var limit = new Study(StudyType.Text, 0) { Text = "UCL", Value = 3.14159, Decimals = 3 };
                var message = new Study(StudyType.Custom, StudyLocation.TopLeft) { Text = "No trend" };
                stats.Studies.Add(mean);
                stats.Studies.Add(limit);
                stats.Studies.Add(message);

                Assert.Equal(5, mean.Value, 12);
                // The analysis study shows two decimals when none are set.
                Assert.Equal("Mean: 5.00", mean.GetLegend(0));
                Assert.Equal("UCL: 3.142", limit.GetLegend(0));
                Assert.Equal("No trend", message.GetLegend(0));
                // Find locates the Text study by its type and index 0.
                Assert.Same(limit, stats.Studies.Find(StudyType.TEXT_VALUE, 0));
                // Removing a study that was never added throws.
                Assert.Throws<ArgumentException>(() => stats.Studies.Remove(new Study()));
            });
        }

        [Fact]
        public void Attaching_the_extension_to_a_chart_is_refused_for_want_of_a_licence()
        {
            ProgramTests.Ui(() =>
            {
                var chart = new Chart();
                var stats = new Statistics();

                // The setter throws before anything is linked: Chart stays null and the chart's
                // extensions hold no Statistics.
                Assert.Throws<LicenseException>(() => stats.Chart = chart);
                Assert.Null(stats.Chart);
                Assert.Null(chart.Extensions.Find(typeof(Statistics)));
            });
        }
    }
}
