/*
 * Computes summary statistics over the per-iteration results of a Monte Carlo run, and projects
 * scattered sample concentrations onto regular grids. Iteration means arrive either as plain
 * vectors or as columns of a quad matrix, and the Grand_Mean_Quad and Extract_Quad methods select
 * and average rows of that matrix according to q. Bias and variance results combine in MSE, whose
 * root Variance_FE scales by DU_Mean. Every projection method fills its output arrays in the same
 * order, x outer and y inner, and returns nulls when the X, Y and concentration lengths differ.
 */
using System;

//ABOUT: FILE NANSA_SIMU.CS CONTAINS FUNCTIONS FOR STATISTICAL
//       COMPUTATIONS OF MONTE CARLO SIMULATIONS.

namespace ScoutLib 
{
    public class NansaSimu
    {
        //CALCULATES GRAND MEAN.
        public static double Grand_Mean(double[] Mean_Vector)
        {
            int i, v;
            double gm = 0;

            v = Mean_Vector.Length;   // Length = Size()

            for (i = 0; i < v; ++i)
            {
                gm = gm + Mean_Vector[i];
            }
            // Adds the values and divides by the count: [2, 4, 9] gives 15 / 3 = 5. An empty
            // vector gives 0 / 0, which is NaN.
            return gm / v;
        }

        //CALCULATES QUADRIGRID ID:S ONE GRAND MEAN.
        public static double Grand_Mean_Quad_1(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double gm = 0;

            // Rows of Quad_Matrix are selected by q and each column is read across the chosen
            // rows. For q below 6 only row 0 is used, q 6 uses rows 0 and 3, q 9 uses rows 0, 3
            // and 6, q 8 uses rows 0 and 4, and any other q (7 or above 9) uses rows 0, 4 and 8.
            // The chosen values in a column are averaged before being summed.
            if (q < 6)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + Quad_Matrix[0, i];
                }
            }

            else if (q == 6)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[0, i] + Quad_Matrix[3, i]) / 2);
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[0, i] + Quad_Matrix[4, i]) / 2);
                }
            }

            else if (q == 9)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[0, i] + Quad_Matrix[3, i] + Quad_Matrix[6, i]) / 3);
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[0, i] + Quad_Matrix[4, i] + Quad_Matrix[8, i]) / 3);
                }
            }

            // Divides by n, the number of columns read, so n must not exceed the matrix width, and
            // n = 0 gives NaN. Example: q 8, n 2, row 0 = [1, 3] and row 4 = [5, 7] give column
            // means 3 and 5, so the result is 4.
            return gm / n;
        }

        //CALCULATES QUADRIGRID ID:S TWO GRAND MEAN.
        public static double Grand_Mean_Quad_2(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double gm = 0;

            // ID two comes from row 1 alone for q 4, from rows 1 and 5 for q 8, and from rows 1, 5
            // and 9 for every other q, including 3, 6 and 9, so the matrix needs at least ten rows
            // in that case.
            if (q == 4)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + Quad_Matrix[1, i];
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[1, i] + Quad_Matrix[5, i]) / 2);
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[1, i] + Quad_Matrix[5, i] + Quad_Matrix[9, i]) / 3);
                }
            }

            return gm / n;
        }

        //CALCULATES QUADRIGRID ID:S THREE GRAND MEAN.
        public static double Grand_Mean_Quad_3(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double gm = 0;

            // With q 3 or 4 a single row is read (row 1 or row 2). For q 6 and 9 the rows step by
            // 3 from row 1, for q 8 they step by 4 from row 2, and any other q reads rows 2, 6 and
            // 10.
            if (q == 3)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + Quad_Matrix[1, i];
                }
            }

            else if (q == 4)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + Quad_Matrix[2, i];
                }
            }

            else if (q == 6)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[1, i] + Quad_Matrix[4, i]) / 2);
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[2, i] + Quad_Matrix[6, i]) / 2);
                }
            }

            else if (q == 9)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[1, i] + Quad_Matrix[4, i] + Quad_Matrix[7, i]) / 3);
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[2, i] + Quad_Matrix[6, i] + Quad_Matrix[10, i]) / 3);
                }
            }

            return gm / n;
        }

        //CALCULATES QUADRIGRID ID:S FOUR GRAND MEAN.
        public static double Grand_Mean_Quad_4(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double gm = 0;

            // Sits one row below ID three in each case: row 2 for q 3, row 3 for q 4, rows 2 and 5
            // for q 6, rows 3 and 7 for q 8, rows 2, 5 and 8 for q 9, and rows 3, 7 and 11
            // otherwise.
            if (q == 3)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + Quad_Matrix[2, i];
                }
            }

            else if (q == 4)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + Quad_Matrix[3, i];
                }
            }

            else if (q == 6)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[2, i] + Quad_Matrix[5, i]) / 2);
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[3, i] + Quad_Matrix[7, i]) / 2);
                }
            }

            else if (q == 9)
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[2, i] + Quad_Matrix[5, i] + Quad_Matrix[8, i]) / 3);
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    gm = gm + ((Quad_Matrix[3, i] + Quad_Matrix[7, i] + Quad_Matrix[11, i]) / 3);
                }
            }

            // As in the other quad means, the total of the column averages is divided by n, so n =
            // 0 gives NaN.
            return gm / n;
        }

        //CALCULATES SIMULATION ITERATION'S (I) BIAS.
        public static double Bias(double DU_Mean, double Mean)
        {
            // Positive when the iteration mean exceeds DU_Mean; a mean of 11 against DU_Mean 10
            // gives 1.
            return Mean - DU_Mean;
        }

        //CALCULATES BIAS TO SIMULATION.
        public static double Overall_Bias(double DU_Mean, double[] Mean_Vector)
        {
            int i, v;
            double ob = 0;

            v = Mean_Vector.Length;

            for (i = 0; i < v; ++i)
            {
                ob = ob + (Mean_Vector[i] - DU_Mean);
            }
            // Averaging each difference equals the grand mean minus DU_Mean, so [9, 13] against 10
            // gives (-1 + 3) / 2 = 1. An empty vector gives NaN.
            return ob / v;
        }

        //CALCULATES MINIMUM.   
        public static double Minimum(double[] Mean_Vector)
        {
            int i, v;
            double min;

            v = Mean_Vector.Length;
            // Seeding with element 0 makes an empty vector throw IndexOutOfRangeException instead
            // of returning a value, and a one-element vector returns that element.
            min = Mean_Vector[0];

            for (i = 1; i < v; ++i)
            {
                if (Mean_Vector[i] < min) min = Mean_Vector[i];
            }
            return min;
        }

        //CALCULATES FIRST QUARTILE
        public static double Q1(double[] Mean_Vector)
        {
            int v;

            v = Mean_Vector.Length;

            // Delegates to GStat with the vector's full length and fraction 0.25; Q3 does the same
            // with 0.75, and Q2 uses GStat's median.
            return GStat.calc_Percentile(v, 0.25, Mean_Vector);
        }

        //CALCULATES MEDIAN.
        public static double Q2(double[] Mean_Vector)
        {
            int v;

            v = Mean_Vector.Length;

            return GStat.calc_Median(v, Mean_Vector);
        }

        //CALCULATES THIRD QUARTILE
        public static double Q3(double[] Mean_Vector)
        {
            int v;

            v = Mean_Vector.Length;

            return GStat.calc_Percentile(v, 0.75, Mean_Vector);
        }

        //CALCULATES MAXIMUM.
        public static double Maximum(double[] Mean_Vector)
        {
            int i, v;
            double max;

            v = Mean_Vector.Length;
            // Like Minimum, this needs at least one element because the search starts from element
            // 0.
            max = Mean_Vector[0];

            for (i = 1; i < v; ++i)
            {
                if (Mean_Vector[i] > max) max = Mean_Vector[i];
            }
            return max;
        }

        //CALCULATES RELATIVE BIAS.
        public static double Relative_Bias(double Bias, double DU_Mean)
        {
            // The absolute value makes over- and under-estimates count alike; bias -2 with DU_Mean
            // 8 gives 0.25. DU_Mean 0 gives infinity, or NaN when the bias is also 0.
            return Math.Abs(Bias / DU_Mean);
        }

        //CALCULATES COVERAGE PERCENT.
        public static double Coverage_Percent(double Test_Mean, double[] UCL_Vector)
        {
            int i, v;
            int r = 0;

            v = UCL_Vector.Length;

            for (i = 0; i < v; ++i)
            {
                // A UCL counts as covering when it is at least Test_Mean, so a UCL equal to the
                // mean covers. With 3 of 4 covering the result is 75; the value runs from 0 to
                // 100, and an empty vector gives NaN.
                if (Test_Mean <= UCL_Vector[i]) r++;
            }
            return (((double)r / (double)v) * 100);
        }

        //CALCULATES VARIENCE.
        public static double Variance(double[] Mean_Vector)
        {
            int i, v;
            double sv = 0, br;

            v = Mean_Vector.Length;
            // The squared grand mean is used by the shortcut formula: the sum of squares minus v
            // times the squared mean, divided by v - 1 for the sample variance.
            br = Math.Pow(Grand_Mean(Mean_Vector), 2);

            for (i = 0; i < v; ++i)
            {
                sv = sv + (Mean_Vector[i] * Mean_Vector[i]);
            }
            sv = sv - v * br;
            // Example: [1, 2, 3] gives 14 - 3 * 4 = 2 and then 2 / 2 = 1.
            return (sv / (v - 1));
        }

        //CALCULATES MEAN SQUARE ERROR (MSE).
        public static double MSE(double Variance, double Bias)
        {
            // Adds the squared bias to the variance, so bias 3 with variance 16 gives 25.
            return Variance + Math.Pow(Bias, 2);
        }

        //CALCULATES FE VARRIABILITY
        public static double Variance_FE(double MSE, double DU_Mean)
        {
            // Root MSE relative to DU_Mean: MSE 25 with DU_Mean 50 gives 0.1.
            return Math.Sqrt(MSE) / DU_Mean;
        }

        //CALCULATES MEAN OF ALL ITERATIONS (I) ESTIMATED CV.
        public static double CV_Bar(double[] CV_Vector)
        {
            int i, v;
            double cvb = 0;

            v = CV_Vector.Length;

            for (i = 0; i < v; ++i)
            {
                cvb = cvb + CV_Vector[i];
            }
            // Plain average of the per-iteration CVs; an empty vector gives NaN.
            return cvb / v;
        }

        //CALCULATES ADJUSTED GRAND MEAN ESTIMATED CV.
        public static double Adjusted_Estimated_CV(int Number_Increments, double CV_Bar)
        {
            double ni;

            ni = Number_Increments;
            // Scales the mean CV by the square root of the increment count, so 4 increments and
            // CV_Bar 0.1 give 0.2.
            return Math.Sqrt(ni) * CV_Bar;
        }

        //CALCULATES ONE BIAS ITERATION (I) CV.
        public static double Bias_CV(double Estimated_CV, double DU_CV)
        {
            // Positive when the estimated CV exceeds DU_CV.
            return Estimated_CV - DU_CV;
        }

        //Projection functions:

        //CALCULATES LEVELS IN 200 * 200 AREA, AND THEN PROJECTION FUNCTION CALCULATES ON THIS AREA.
        public static void Projection_Nearest_Neighbor(double[] Xdat, double[] Ydat, double[] Conc, string[] Group,
            out double[] Xarray, out double[] Yarray, out double[] Carray, out string[] Garray)
        {
            int i, k, N, zz, Gyes = 0, countTemp = 0;
            double x, y, tulo, match;

            N = Xdat.Length;

            // Mismatched X, Y or concentration lengths make all four outputs null and end the
            // call.
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                Garray = null;
                return;
            }

            // Outputs hold 40000 entries, one per point of a 200 by 200 grid with spacing 0.2 and
            // centres from 0.1 to 39.9 on both axes.
            Xarray = new double[40000];
            Yarray = new double[40000];
            Carray = new double[40000];

            // A missing or mismatched Group only leaves Garray null; the concentration grid is
            // still built. Gyes records whether group labels are copied.
            if (Group == null || Group.Length != N)
            {
                Garray = null;
            }
            else
            {
                Garray = new string[40000];
                Gyes = 1;
            }
            
            for (i = 0; i < 200; ++i)
            {
                x = 0.1 + ((double)i * 0.2);

                for (k = 0; k < 200; ++k)
                {
                    y = 0.1 + ((double)k * 0.2);
                    zz = 0;
                    
                    // Starts from sample 0 and scans the rest, replacing the winner only on a
                    // strictly smaller distance, so among equally near samples the lowest index
                    // wins.
                    match = Math.Sqrt(Math.Pow((Xdat[0] - x), 2) + Math.Pow((Ydat[0] - y), 2));

                    // N is reused as the loop index here, so the bound reads Xdat.Length rather
                    // than N.
                    for (N = 1; N < Xdat.Length; ++N)
                    {
                        tulo = Math.Sqrt(Math.Pow((Xdat[N] - x), 2) + Math.Pow((Ydat[N] - y), 2));

	                    if (tulo < match)
                        {
		                    zz = N;
		                    match = tulo;
	                    }
                    }

                    // countTemp advances once per grid point, so entry i * 200 + k holds x index i
                    // and y index k.
                    Xarray[countTemp] = x;
                    Yarray[countTemp] = y;
                    Carray[countTemp] = Conc[zz];
                    if (Gyes == 1) Garray[countTemp] = Group[zz];
	                countTemp++;
                }
            }
        }

        public static void Projection_Close_Neighbor(double Distance, double Detection_Level, double[] Xdat, double[] Ydat, double[] Conc,
            out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, countTemp = 0;
            double x, y, value, dist;
            
            N = Xdat.Length;

            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }
            
            Xarray = new double[40000];
            Yarray = new double[40000];
            Carray = new double[40000];

            for (i = 0; i < 200; ++i)
            {
                x = 0.1 + ((double)i * 0.2);

                for (k = 0; k < 200; ++k)
                {
                    y = 0.1 + ((double)k * 0.2);
                    value = 0;
                    count = 0;

                    for (N = 0; N < Xdat.Length; ++N)
                    {                        
                        dist = Math.Sqrt(Math.Pow((Xdat[N] - x), 2) + Math.Pow((Ydat[N] - y), 2));

                        // Samples strictly closer than Distance are averaged with equal weight;
                        // for example, concentrations 2 and 6 in range give 4.
                        if (dist < Distance)
                        {
                            value = value + Conc[N];
                            count++;                            
                        }
                    }
                    
                    Xarray[countTemp] = x;
                    Yarray[countTemp] = y;

                    // A grid point with no sample in range gets Detection_Level.
                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else 
                    {
                        Carray[countTemp] = value / (double)count;
                    }

                    ++countTemp;
                }
            }
        }

        public static void Projection_Cubic_40000(double Detection_Level, double[] Xdat, double[] Ydat, double[] Conc, 
            out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, countTemp = 0;
            double x, y, value;

            N = Xdat.Length;
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }
                        
            Xarray = new double[40000];
            Yarray = new double[40000];
            Carray = new double[40000];

            for (i = 0; i < 200; ++i)
            {
                // Cells start at 0 rather than 0.1, and each covers [x, x + 0.2) by [y, y + 0.2).
                // The reported coordinate is the cell centre, and samples below 0 or at or beyond
                // 40 fall in no cell.
                x = (double)i * 0.2;

                for (k = 0; k < 200; ++k)
                {
                    y = (double)k * 0.2;
                    value = 0;
                    count = 0;

                    for (N = 0; N < Xdat.Length; ++N)
                    {
                        // Half-open bounds put a sample that lies on a shared edge into exactly
                        // one cell, the upper or right one; x = 0.4 goes to the cell that starts
                        // at 0.4.
                        if (Xdat[N] >= x && Xdat[N] < (x + 0.2) && Ydat[N] >= y && Ydat[N] < (y + 0.2))
                        {
                            value = value + Conc[N];
                            count++;
                        }
                    }

                    Xarray[countTemp] = x + 0.1;
                    Yarray[countTemp] = y + 0.1;
                    // Empty cells receive Detection_Level, and other cells receive the mean of the
                    // samples inside them.
                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else
                    {
                        Carray[countTemp] = value / (double)count;
                    }

                    ++countTemp;
                }
            }
        }
        
        public static void Projection_Cubic_10000(double Detection_Level, double[] Xdat, double[] Ydat, double[] Conc,
            out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, countTemp = 0;
            double x, y, value;

            N = Xdat.Length;
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }
            
            Xarray = new double[10000];
            Yarray = new double[10000];
            Carray = new double[10000];

            // Uses the same binning as the 40000 version, with 100 by 100 cells of side 0.4 and
            // centres offset by 0.2, covering the same 0 to 40 range.
            for (i = 0; i < 100; ++i)
            {
                x = (double)i * 0.4;

                for (k = 0; k < 100; ++k)
                {
                    y = (double)k * 0.4;
                    value = 0;
                    count = 0;

                    for (N = 0; N < Xdat.Length; ++N)
                    {
                        if (Xdat[N] >= x && Xdat[N] < (x + 0.4) && Ydat[N] >= y && Ydat[N] < (y + 0.4))
                        {
                            value = value + Conc[N];
                            count++;
                        }
                    }

                    Xarray[countTemp] = x + 0.2;
                    Yarray[countTemp] = y + 0.2;
                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else
                    {
                        Carray[countTemp] = value / (double)count;
                    }

                    ++countTemp;
                }
            }

            
        }

        public static void Projection_Cubic_6400(double Detection_Level, double[] Xdat, double[] Ydat, double[] Conc,
            out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, countTemp = 0;
            double x, y, value;

            N = Xdat.Length;
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }

            Xarray = new double[6400];
            Yarray = new double[6400];
            Carray = new double[6400];

            // Uses 80 by 80 cells of side 0.5 with centres offset by 0.25, again spanning 0 to 40.
            for (i = 0; i < 80; ++i)
            {
                x = (double)i * 0.5;

                for (k = 0; k < 80; ++k)
                {
                    y = (double)k * 0.5;
                    value = 0;
                    count = 0;

                    for (N = 0; N < Xdat.Length; ++N)
                    {
                        if (Xdat[N] >= x && Xdat[N] < (x + 0.5) && Ydat[N] >= y && Ydat[N] < (y + 0.5))
                        {
                            value = value + Conc[N];
                            count++;
                        }
                    }

                    Xarray[countTemp] = x + 0.25;
                    Yarray[countTemp] = y + 0.25;
                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else
                    {
                        Carray[countTemp] = value / (double)count;
                    }

                    ++countTemp;
                }
            }
        }

        public static void Projection_Cubic_1600(double Detection_Level, double[] Xdat, double[] Ydat, double[] Conc,
            out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, countTemp = 0;
            double x, y, value;

            N = Xdat.Length;
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }

            Xarray = new double[1600];
            Yarray = new double[1600];
            Carray = new double[1600];

            // Uses 40 by 40 unit cells with centres offset by 0.5; a sample at (3.7, 12.0) lands
            // in the cell reported as (3.5, 12.5).
            for (i = 0; i < 40; ++i)
            {
                x = (double)i * 1;

                for (k = 0; k < 40; ++k)
                {
                    y = (double)k * 1;
                    value = 0;
                    count = 0;

                    for (N = 0; N < Xdat.Length; ++N)
                    {
                        if (Xdat[N] >= x && Xdat[N] < (x + 1) && Ydat[N] >= y && Ydat[N] < (y + 1))
                        {
                            value = value + Conc[N];
                            count++;
                        }
                    }

                    Xarray[countTemp] = x + 0.5;
                    Yarray[countTemp] = y + 0.5;
                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else
                    {
                        Carray[countTemp] = value / (double)count;
                    }

                    ++countTemp;
                }
            }
        }

        public static void Projection_Close_Number_Neighbors(int Number, int Method, double Distance, double Detection_Level,
            double[] Xdat, double[] Ydat, double[] Conc, out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, q, place, countTemp = 0;
            double x, y, dist;
            double[] vector, dist_vector;

            N = Xdat.Length;
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }

            Xarray = new double[40000];
            Yarray = new double[40000];
            Carray = new double[40000];
            // The buffers hold at least 1000 entries and never fewer than the number of samples.
            dist_vector = new double[Math.Max(1000, N)];
            vector = new double[Math.Max(1000, N)];

            for (i = 0; i < 200; ++i)
            {
                x = 0.1 + ((double)i * 0.2);

                // countTemp advances in the loop header, so every grid point uses one slot
                // whichever branch fills it.
                for (k = 0; k < 200; ++k, ++countTemp)
                {
                    y = 0.1 + ((double)k * 0.2);
                    count = 0;

                    // Each grid point resets the buffers to a distance of 1000 and a value of 0
                    // before collecting, so entries from the previous point are overwritten.
                    for (place = 0; place < dist_vector.Length; ++place)
                    {
                        dist_vector[place] = 1000;
                        vector[place] = 0;
                    }

                    for (N = 0; N < Xdat.Length; ++N)
                    {
                        dist = Math.Sqrt(Math.Pow((Xdat[N] - x), 2) + Math.Pow((Ydat[N] - y), 2));

                        // Every sample within Distance goes into the next free slot. At most N
                        // samples can qualify, which fits because the buffers hold at least N
                        // entries.
                        if (dist < Distance)
                        {
                            dist_vector[count] = dist;
                            vector[count] = Conc[N];
                            count++;
                        }
                    }

                    //Sort the vector by Distance_Vector. (Vector (Conc) is sorted by Distance)
                    
                    Sort.dualsort(0, count - 1, dist_vector, vector);

                    // After the ascending sort, cutting count to Number keeps only the nearest
                    // samples; with 5 in range and Number 3, the statistic sees the 3 closest.
                    if (Number < count) count = Number;

                    Xarray[countTemp] = x;
                    Yarray[countTemp] = y;

                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else
                    {
                        // Method 1 takes the largest kept concentration, 2 picks one of them at
                        // random, 3 takes their median and 4 their mean; any other Method yields
                        // Detection_Level.
                        switch (Method)
                        {
                            case 1:
                                Carray[countTemp] = GStat.calc_Maximum(count, vector);
                                break;
                            case 2:
                                q = Utility.Rand().Next(count);
                                Carray[countTemp] = vector[q];
                                break;
                            case 3:
                                Carray[countTemp] = GStat.calc_Median(count, vector);
                                break;
                            case 4:
                                Carray[countTemp] = GStat.calc_Mean(count, vector);
                                break;
                            default:
                                Carray[countTemp] = Detection_Level;
                                break;
                        }
                    }
                }
            }
        }

        public static void Projection_Decline_Neighbors(int Number, int Method, double Distance, double Detection_Level,
            double[] Xdat, double[] Ydat, double[] Conc, out double[] Xarray, out double[] Yarray, out double[] Carray)
        {
            int i, k, N, count, place, countTemp = 0;
            double x, y, dist;
            double[] vector, dist_vector, decline_vector;

            decline_vector = null;

            N = Xdat.Length;
            if (Ydat.Length != N || Conc.Length != N)
            {
                Xarray = Yarray = Carray = null;
                return;
            }

            Xarray = new double[40000];
            Yarray = new double[40000];
            Carray = new double[40000];
            dist_vector = new double[40000];
            vector = new double[40000];

            for (i = 0; i < 200; ++i)
            {
                x = 0.1 + ((double)i * 0.2);

                for (k = 0; k < 200; ++k, ++countTemp)
                {
                    y = 0.1 + ((double)k * 0.2);
                    count = 0;

                    // Only the first 1000 slots are reset for each grid point; the sort and
                    // calc_Decline_Vector read only slots below count.
                    for (place = 0; place < 1000; ++place)
                    {
                        dist_vector[place] = 1000;
                        vector[place] = 0;
                    }
                    
                    for (N = 0; N < Xdat.Length; ++N)
                    {
                        dist = Math.Sqrt(Math.Pow((Xdat[N] - x), 2) + Math.Pow((Ydat[N] - y), 2));

                        if (dist < Distance)
                        {
                            dist_vector[count] = dist;
                            vector[count] = Conc[N];
                            count++;
                        }
                    }

                    //Sort the vector by Distance_Vector. (Vector (Conc) is sorted by Distance)

                    Sort.dualsort(0, count - 1, dist_vector, vector);

                    if (Number < count) count = Number;

                    Xarray[countTemp] = x;
                    Yarray[countTemp] = y;

                    if (count == 0)
                    {
                        Carray[countTemp] = Detection_Level;
                    }
                    else
                    {
                        // Each kept concentration is weighted by 1 - d / Distance before the
                        // statistic is applied, so nearer samples weigh more and one near the edge
                        // weighs almost nothing.
                        decline_vector = calc_Decline_Vector(count, Distance, dist_vector, vector);

                        // Method 1 sums the weighted values, 2 takes their maximum, 3 their median
                        // and 4 their mean; any other value falls back to Detection_Level.
                        switch (Method)
                        {
                            case 1:
                                Carray[countTemp] = calc_Sum(count, decline_vector);
                                break;
                            case 2:
                                Carray[countTemp] = GStat.calc_Maximum(count, decline_vector);
                                break;
                            case 3:
                                Carray[countTemp] = GStat.calc_Median(count, decline_vector);
                                break;
                            case 4:
                                Carray[countTemp] = GStat.calc_Mean(count, decline_vector);
                                break;
                            default:
                                Carray[countTemp] = Detection_Level;
                                break;
                        }
                    }
                }
            }
        }

        private static double calc_Sum(int n, double[] Vector)
        {
            double sum;

            sum = 0;

            // A null vector gives NaN. Otherwise only the first n entries are added, so n must not
            // exceed the vector length.
            if (Vector == null) return double.NaN;

            for (int i = 0; i < n; ++i)
            {
                sum = sum + Vector[i];
            }

            return sum;
        }

        private static double[] calc_Decline_Vector(int n, double Distance, double[] Distance_Vector, double[] Data_Vector)
        {
            double value;
            double[] result;

            if (Distance_Vector == null || Data_Vector == null) return null;

            result = new double[n];

            for (int i = 0; i < n; ++i)
            {
                // The weight falls linearly from 1 at distance 0 to 0 at Distance; with Distance
                // 2, a sample at 0.5 with concentration 8 gets weight 0.75 and value 6.
                value = 1 - (Distance_Vector[i] / Distance);
                result[i] = value * Data_Vector[i];
            }

            return result;
        }


        //METHODS FOR EXTRACTING DATA FROM QUADRIGRID

        //EXTRATS QUADRIGRIDS ID:S ONE MEAN VECTOR.
        public static double[] Extract_Quad_1_Mean_Vector(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double[] Mean_Vector = new double[n];

            // Uses the same row choice per q as Grand_Mean_Quad_1 but keeps one averaged value per
            // column, so Grand_Mean of the result equals Grand_Mean_Quad_1 for the same q and n.
            if (q < 6)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = Quad_Matrix[0, i];
                }
            }

            else if (q == 6)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[0, i] + Quad_Matrix[3, i]) / 2;
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[0, i] + Quad_Matrix[4, i]) / 2;
                }
            }

            else if (q == 9)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[0, i] + Quad_Matrix[3, i] + Quad_Matrix[6, i]) / 3;
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[0, i] + Quad_Matrix[4, i] + Quad_Matrix[8, i]) / 3;
                }
            }

            return Mean_Vector;
        }

        //EXTRATS QUADRIGRIDS ID:S TWO MEAN VECTOR.
        public static double[] Extract_Quad_2_Mean_Vector(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double[] Mean_Vector = new double[n];

            // Row choice matches Grand_Mean_Quad_2: row 1 for q 4, rows 1 and 5 for q 8, and rows
            // 1, 5 and 9 otherwise.
            if (q == 4)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = Quad_Matrix[1, i];
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[1, i] + Quad_Matrix[5, i]) / 2;
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[1, i] + Quad_Matrix[5, i] + Quad_Matrix[9, i]) / 3;
                }
            }

            return Mean_Vector;
        }

        //EXTRATS QUADRIGRIDS ID:S THREE MEAN VECTOR.
        public static double[] Extract_Quad_3_Mean_Vector(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double[] Mean_Vector = new double[n];

            // Row choice matches Grand_Mean_Quad_3 for each q, so averaging this vector reproduces
            // that grand mean.
            if (q == 3)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = Quad_Matrix[1, i];
                }
            }

            else if (q == 4)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = Quad_Matrix[2, i];
                }
            }

            else if (q == 6)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[1, i] + Quad_Matrix[4, i]) / 2;
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[2, i] + Quad_Matrix[6, i]) / 2;
                }
            }

            else if (q == 9)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[1, i] + Quad_Matrix[4, i] + Quad_Matrix[7, i]) / 3;
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[2, i] + Quad_Matrix[6, i] + Quad_Matrix[10, i]) / 3;
                }
            }

            return Mean_Vector;
        }

        //EXTRATS QUADRIGRIDS ID:S FOUR MEAN VECTOR.
        public static double[] Extract_Quad_4_Mean_Vector(int q, int n, double[,] Quad_Matrix)
        {
            int i;
            double[] Mean_Vector = new double[n];

            // Row choice matches Grand_Mean_Quad_4, one row below ID three for each q.
            if (q == 3)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = Quad_Matrix[2, i];
                }
            }

            else if (q == 4)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = Quad_Matrix[3, i];
                }
            }

            else if (q == 6)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[2, i] + Quad_Matrix[5, i]) / 2;
                }
            }

            else if (q == 8)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[3, i] + Quad_Matrix[7, i]) / 2;
                }
            }

            else if (q == 9)
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[2, i] + Quad_Matrix[5, i] + Quad_Matrix[8, i]) / 3;
                }
            }

            else
            {
                for (i = 0; i < n; ++i)
                {
                    Mean_Vector[i] = (Quad_Matrix[3, i] + Quad_Matrix[7, i] + Quad_Matrix[11, i]) / 3;
                }
            }

            return Mean_Vector;
        }

        //EXTRACTS UCL MEAN VALUE THAT ARE BELOW DU_MEAN.
        public static double Average_Under_UCL(double DU_Mean, double[] UCL_Vector)
        {
            int i, count;
            double av;

            count = 0;
            av = 0;

            for (i = 0; i < UCL_Vector.Length; ++i)
            {
                // Only values strictly below DU_Mean count here, while Average_Over_UCL takes
                // values at or above it. A UCL equal to DU_Mean therefore counts only as over,
                // matching the covering rule in Coverage_Percent.
                if (UCL_Vector[i] < DU_Mean)
                {
                    count++;
                    av += UCL_Vector[i];
                }
            }

            // When nothing qualifies the method returns NaN rather than dividing by zero; [8, 12,
            // 9] against 10 gives (8 + 9) / 2 = 8.5.
            if (count == 0) return double.NaN;

            return av / count;
        }

        //EXTRATS UCL MEAN VALUE THAT ARE ABOVE DU_MEAN.
        public static double Average_Over_UCL(double DU_Mean, double[] UCL_Vector)
        {
            int i, count;
            double av;

            count = 0;
            av = 0;

            for (i = 0; i < UCL_Vector.Length; ++i)
            {
                if (UCL_Vector[i] >= DU_Mean)
                {
                    count++;
                    av += UCL_Vector[i];
                }
            }

            // Returns NaN when no UCL reaches DU_Mean; Relative_UCL_Difference passes that NaN
            // through.
            if (count == 0) return double.NaN;

            return av / count;
        }

        //CALCULATES RELATIVE UCL DIFFERENCE FROM DU_MEAN
        public static double Relative_UCL_Difference(double Grand_UCL_Mean, double DU_Mean)
        {
            // A NaN average from the under or over UCL methods is returned unchanged; otherwise 12
            // against DU_Mean 10 gives 0.2.
            if (double.IsNaN(Grand_UCL_Mean)) return double.NaN;
            return (Grand_UCL_Mean - DU_Mean) / DU_Mean;
        }

    }
}
