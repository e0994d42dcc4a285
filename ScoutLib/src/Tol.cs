/*
 * Computes tolerance limits for a sample in three ways. The first is a limit of center ± S × K,
 * where the center and spread come from GStat, MLE or KM depending on the overload; the log
 * version passes this through Math.Exp. The second is a bootstrap interval around a sample
 * percentile, and the third is an interpolated order statistic of the sorted data. Every
 * center-and-spread limit takes its multiplier from calc_Tolerance_K2_Factor. That method reads
 * hard-coded tables for n from 2 to 30 at whole-percent coverage and confidence, and for larger n
 * switches to the Calc_K2 formula built on Calc's normal and chi-square quantiles. One-sided K
 * factors follow the same split between table and formula. The class keeps no state, each
 * bootstrap call gets its own Random from Utility.Rand, and the K-factor methods report
 * unsupported sizes or percents as Double.NaN rather than throwing.
 */
using System;

namespace ScoutLib
{

/// <summary>
/// Every member is static, so callers use Tol.method directly and no instance ever carries data
/// between calls.
/// </summary>
public class Tol
{   
    /// <summary>
    /// Upper limit from plain sample statistics: mean X from GStat.calc_Mean, then S from
    /// GStat.calc_Standard_Deviation, then Y = X + S·K2. Example: n = 10, proportion 0.95 and
    /// ConfCoef 0.95 pick K2 = 3.393 from get_K2_95_Coverage, so mean 10 and S 2 give 10 + 2 ×
    /// 3.393 = 16.786. If K2 is NaN (n &lt; 2, or n ≤ 30 with a percent outside the tables), Y is
    /// NaN.
    /// </summary>
    public static Double calc_Normal_Upper_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data)
    {
        Double Y = 0.0;
        Double X = GStat.calc_Mean(n, data);
        // calc_Standard_Deviation is handed the mean computed just above, so these two calls must
        // stay in this order.
        Double S = GStat.calc_Standard_Deviation(n, X, data);
        Y = X + S * calc_Tolerance_K2_Factor(n, proportion, ConfCoef);
        return Y;
    }


    /// <summary>
    /// Mirror of the upper limit with the same X, S and K2 but Y = X − S·K2. With the upper-limit
    /// example's numbers this is 10 − 6.786 = 3.214, so the pair sits symmetrically about the mean.
    /// </summary>
    public static Double calc_Normal_Lower_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data)
    {
        Double Y = 0.0;
        Double X = GStat.calc_Mean(n, data);
        Double S = GStat.calc_Standard_Deviation(n, X, data);
        Y = X - S * calc_Tolerance_K2_Factor(n, proportion, ConfCoef);
        return Y;
    }

    /// <summary>
    /// Same construction on the values GStat.calc_Meanx and calc_Stdvx return, which need only n
    /// and data and no separate mean. X + S·K2 is passed through Math.Exp, so any finite result is
    /// strictly positive. Example: X = 1, S = 0.5 and K2 = 3.393 give exp(2.6965) ≈ 14.83.
    /// </summary>
    public static Double calc_Log_Upper_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data)
    {
        Double X = GStat.calc_Meanx(n, data);
        Double S = GStat.calc_Stdvx(n, data);
        Double Y = Math.Exp(X + S * calc_Tolerance_K2_Factor(n, proportion, ConfCoef));
        return Y;
    }

    /// <summary>
    /// Lower counterpart, exp(X − S·K2). With the upper-limit example's numbers this is
    /// exp(−0.6965) ≈ 0.498. Because Math.Exp is increasing and K2 is never negative when it is a
    /// number, this result does not exceed the log upper limit for the same inputs.
    /// </summary>
    public static Double calc_Log_Lower_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data)
    {
        Double X = GStat.calc_Meanx(n, data);
        Double S = GStat.calc_Stdvx(n, data);
        Double Y = Math.Exp(X - S * calc_Tolerance_K2_Factor(n, proportion, ConfCoef));
        return Y;
    }

    /// <summary>
    /// nboot resamples of size n are drawn with replacement from data. For each resample, the
    /// Coverage percentile of the sorted resample is stored. After all nboot stored values are
    /// sorted, the limits are read at the (1 − CL) and CL positions, where CL = 1 − (1 −
    /// ConfCoef)/2. Both outputs are NaN when CL falls outside (0, 1) or when data cannot be
    /// ordered.
    /// </summary>
    public static void calc_Percentile_Bootstrap_TL(Int32 n, Int32 nboot, Double ConfCoef, Double Coverage,
        Double[] data, out Double LowerLimit, out Double UpperLimit)
    {
        Int32 k = 0;
        Int32 i, j, idx;
        Double sum_sample;
        // CL puts half of the leftover probability in each tail: ConfCoef 0.95 gives CL = 0.975,
        // and ConfCoef 0.90 gives 0.95. CL stays strictly inside (0, 1) only for ConfCoef strictly
        // between −1 and 1, which is what the check below enforces.
        Double CL = 1.0 - (1.0 - ConfCoef)/2.0;
        Double[] sample = new double[n];
        Double[] ordered_array;
        // One slot per accepted resample; k counts how many slots are filled.
        Double[] boot_tl = new double[nboot];
        Random r = Utility.Rand();

        if (CL <= 0.0 || CL >= 1.0)
        {
            // Both out parameters must be assigned on every return path, and the chained
            // assignment does this in one statement.
            LowerLimit = UpperLimit = Double.NaN;
            return;
        }

        // This ordered copy of data serves only as a failure check: a null from
        // Transform.get_Ordered_Array aborts with NaN limits before any resampling. The variable
        // is then reused for each resample's ordering.
        ordered_array = Transform.get_Ordered_Array(n, data);
        if (ordered_array == null)
        {
            LowerLimit = UpperLimit = Double.NaN;
            return;
        }

        // Because this is a do-while, at least one resample is always written to boot_tl[0], so
        // nboot must be at least 1.
        do
        {
            // The slot is cleared on every pass, including a pass that repeats the same k after a
            // rejected resample.
            boot_tl[k] = 0.0;
            sum_sample = 0.0;
            for (i = 0; i < n; i++)
            {
                // Random.Next(0, n) returns 0 to n − 1, so each draw picks an index of data
                // uniformly and with replacement; n must not exceed data.Length.
                j = r.Next(0, n);
                sample[i] = data[j];
                sum_sample += sample[i];
            }

            // A resample that Test.is_Difference rejects is discarded. In a do-while, continue
            // jumps to the k < nboot test with k unchanged, so the same slot is refilled by a
            // fresh draw instead of being counted. The loop ends only after nboot resamples have
            // been accepted.
            if (!Test.is_Difference(n, sample))
                continue;

            // sort array
            ordered_array = Transform.get_Ordered_Array(n, sample);
            
            // k-th tolerance limit
            boot_tl[k] = Calc.Percentile(n, Coverage, ordered_array);
            // k advances only here, after a percentile has been stored, which keeps every slot
            // below k filled.
            k++;
                
        } while (k < nboot);
        
        // sort bootstrap results
        Sort.bobsort(boot_tl, 0, nboot - 1);

        // lower limit is at left end of the middle ConfCoef fraction of boot_tl
        idx = (Int32)(nboot * (1.0 - CL) - 1);
        // Example: nboot = 1000 and ConfCoef 0.95 give CL = 0.975; 1000 × 0.025 − 1 truncates to
        // 24, so LowerLimit is the 25th smallest bootstrap percentile. Since nboot·(1 − CL) is
        // positive, the expression is above −1 and truncates to at least 0; nboot = 10, for
        // instance, gives −0.75 and index 0.
        LowerLimit = boot_tl[idx];
        
        // upper limit is at right end of the middle ConfCoef fraction of boot_tl
        idx = (Int32)(nboot * (CL) - 1);
        // Same example: 1000 × 0.975 − 1 = 974, the 975th smallest value. Because CL < 1, the
        // index stays below nboot.
        UpperLimit = boot_tl[idx];    
    }

    /// <summary>
    /// Returns an interpolated order statistic at fractional rank CL·(n − 1) among the sorted
    /// values, where CL = 1 − (1 − ConfCoef)/2. Example: n = 10 and ConfCoef 0.95 give CL 0.975 and
    /// index 8.775, so the result is v[8] + 0.775·(v[9] − v[8]). Returns NaN for n &lt; 1 or when
    /// the data cannot be ordered.
    /// </summary>
    public static Double calc_Nonparametric_Percentile_Upper_Limit(Int32 n,
        Double ConfCoef, Double[] raw_data)
    {
        Double CL = 1.0 - (1.0 - ConfCoef)/2.0;
        // Sorting runs before the n check, so Transform.get_Ordered_Array sees n even when it is
        // below 1; a null result is caught by the check that follows.
        Double[] ordered_values = Transform.get_Ordered_Array(n, raw_data);
        Double index;
        Int32 xl;
        Int32 xu;
        Double d;
        Double UL;

        if (n < 1 || ordered_values == null)
        {
            return Double.NaN;
        }

        index = CL * (n - 1);
        // xl and xu both hold the truncated rank; xl is used only to obtain the fractional part d.
        xl = (Int32)index;
        xu = (Int32)index;
        d = index - xl;

        // A whole-number rank reads a single element and never touches xu + 1. This matters when
        // index lands exactly on n − 1 (ConfCoef 1, or n = 1), where xu + 1 would be past the end.
        if (d == 0.0)
        {
            UL = ordered_values[xu];
        }
        else
        {
            UL = ordered_values[xu] + d*(ordered_values[xu + 1] - ordered_values[xu]);
        }

        return UL;
    }

    /// <summary>
    /// Lower counterpart, but its fractional rank is (1 − CL)·n, scaled by n rather than n − 1.
    /// Example: n = 10 and ConfCoef 0.95 give index ≈ 0.25, xu = 0 and d ≈ 0.25, so the result is
    /// v[0] + 0.25·(v[1] − v[0]). At least two values are required, so v[1] exists for that
    /// interpolation.
    /// </summary>
    public static Double calc_Nonparametric_Percentile_Lower_Limit(Int32 n,
        Double ConfCoef, Double[] raw_data)
    {
        Double CL = 1.0 - (1.0 - ConfCoef)/2.0;
        Double[] ordered_values = Transform.get_Ordered_Array(n, raw_data);
        Double index;
        Int32 xl;
        Int32 xu;
        Double d;
        Double LL;

        if (n < 2 || ordered_values == null)
        {
            return Double.NaN;
        }

        index = (1.0 - CL)*n;
        xl = (Int32)index;
        xu = (Int32)index;
        d = index - xl;

        // In floating point 1 − CL often carries a tiny residue, so d can be slightly above zero
        // even when the rank looks whole. The interpolation then adds only a negligible share of
        // the next gap.
        if (d == 0.0)
        {
            LL = ordered_values[xu];
        }
        else
        {
            LL = ordered_values[xu] + d*(ordered_values[xu + 1] - ordered_values[xu]);
        }

        return LL;
    }

    /// <summary>
    /// Overload with a detects array: center and spread come from MLE.calc_MLE_Mean and
    /// calc_MLE_Stdv over data and detects instead of GStat. K2 still depends only on n, proportion
    /// and ConfCoef, and the result is X + S·K2.
    /// </summary>
    public static Double calc_Normal_Upper_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data, Double[] detects)
    {
        Double Y = 0.0;

        Double X = MLE.calc_MLE_Mean(n, data, detects);
        Double S = MLE.calc_MLE_Stdv(n, data, detects);

        Y = X + S*calc_Tolerance_K2_Factor(n, proportion, ConfCoef);

        return Y;
    }

    /// <summary>
    /// Lower counterpart of the MLE overload: X − S·K2, with the same arguments passed to both
    /// statistic calls.
    /// </summary>
    public static Double calc_Normal_Lower_Limit(Int32 n, Double proportion, 
        Double ConfCoef, Double[] data, Double[] detects)
    {
        Double Y = 0.0;

        Double X = MLE.calc_MLE_Mean(n, data, detects);
        Double S = MLE.calc_MLE_Stdv(n, data, detects);

        Y = X - S*calc_Tolerance_K2_Factor(n, proportion, ConfCoef);

        return Y;
    }

    /// <summary>
    /// Same pattern with Kaplan–Meier estimates, KM.calc_Kaplan_Meier_Mean and
    /// calc_Kaplan_Meier_Standard_Deviation over data and detects, then X + S·K2. The estimates and
    /// K2 share the same n.
    /// </summary>
    public static Double calc_KM_Nonparametric_Upper_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data, Double[] detects)
    {
        Double Y = 0.0;

        Double X = KM.calc_Kaplan_Meier_Mean(n, data, detects);
        Double S = KM.calc_Kaplan_Meier_Standard_Deviation(n, data, detects);

        Y = X + S*calc_Tolerance_K2_Factor(n, proportion, ConfCoef);

        return Y;
    }

    /// <summary>
    /// Lower Kaplan–Meier limit, X − S·K2 from the same two estimates.
    /// </summary>
    public static Double calc_KM_Nonparametric_Lower_Limit(Int32 n, Double proportion,
        Double ConfCoef, Double[] data, Double[] detects)
    {
        Double Y = 0.0;

        Double X = KM.calc_Kaplan_Meier_Mean(n, data, detects);
        Double S = KM.calc_Kaplan_Meier_Standard_Deviation(n, data, detects);

        Y = X - S*calc_Tolerance_K2_Factor(n, proportion, ConfCoef);

        return Y;
    }

    /// <summary>
    /// One-sided K factor. For n &gt; 30 it checks ConfCoef in [0.5, 1) and proportion in [0, 1),
    /// then evaluates calc_One_Sided_Tolerance_K_Factor. For 2 ≤ n ≤ 30 it rounds both inputs to
    /// whole percents and reads a table chosen by coverage (80, 90, 95, 99) at a column chosen by
    /// confidence (80, 90, 95, 97, 99). Any other combination yields NaN.
    /// </summary>
    public static Double calc_Tolerance_K_Factor(Int32 n, Double proportion, Double ConfCoef)
    {
        Int32 pp;
        Int32 cc;
        
        // n below 2 yields NaN on both the formula path and the table path.
        if (n < 2)
        {
            return Double.NaN;
        }
 
        if (n > 30)
        {
            if (ConfCoef < 0.50 || ConfCoef >= 1.00)
            {
                return Double.NaN;
            }

            if (proportion < 0.00 || proportion >= 1.00)
            {
                return Double.NaN;
            }

            // ConfCoef goes in as cc unchanged, so the formula's second quantile is taken at 1 −
            // ConfCoef.
            return calc_One_Sided_Tolerance_K_Factor(n, proportion, ConfCoef);
        }

        // Adding 0.01 before truncating guards against binary rounding: 100 × 0.29 is
        // 28.999999999999996 and would truncate to 28, while the nudge gives 29. An input such as
        // 0.955 still truncates (95.51 → 95) and silently maps to the 95 table.
        pp = (Int32)(100.0 * proportion + 0.01);
        cc = (Int32)(100.0 * ConfCoef + 0.01);

        // The confidence code is checked before the coverage switch, so an unsupported confidence
        // returns NaN without any table lookup.
        switch(cc)
        {
            case 80:
            case 90:
            case 95:
            case 97:
            case 99:
                break;
            default:
                return Double.NaN;
        }

        // Coverage picks the table, and each table then maps cc to its own column.
        switch(pp)
        {
            case 80:
                return get_K80(n, cc);
            case 90:
                return get_K90(n, cc);
            case 95:
                return get_K95(n, cc);
            case 99:
                return get_K99(n, cc);
            default:
                return Double.NaN;
        }
    }

    /// <summary>
    /// Lower one-sided K factor, where ConfCoef is a small tail value. The tables accept 0.20,
    /// 0.10, 0.05, 0.02 and 0.01 (codes 20, 10, 5, 2 and 1). Unlike the upper version, ConfCoef
    /// down to 0 passes the n &gt; 30 range check.
    /// </summary>
    public static Double calc_Tolerance_K_Factor_Lower(Int32 n, Double proportion, Double ConfCoef)
    {
        Int32 pp;
        Int32 cc;

        if (n < 2)
        {
            return Double.NaN;
        }

        if (n > 30)
        {
            if (ConfCoef < 0.00 || ConfCoef >= 1.00)
            {
                return Double.NaN;
            }

            if (proportion < 0.00 || proportion >= 1.00)
            {
                return Double.NaN;
            }

            // 1 − ConfCoef turns the tail value into the form the formula takes as cc; for
            // example, 0.05 is evaluated as 0.95.
            return calc_One_Sided_Tolerance_K_Factor(n, proportion, 1.0 - ConfCoef);
        }

        pp = (Int32)(100.0 * proportion + 0.01);
        // Example: ConfCoef 0.05 becomes 5.01 and code 5, which is column 2 in every lower table;
        // 0.02 becomes 2.01 and code 2.
        cc = (Int32)(100.0 * ConfCoef + 0.01);

        switch(cc)
        {
            case 20:
            case 10:
            case 5:
            case 2:
            case 1:
                break;
            default:
                return Double.NaN;
        }

        switch(pp)
        {
            case 80:
                return get_K80_Lower(n, cc);
            case 90:
                return get_K90_Lower(n, cc);
            case 95:
                return get_K95_Lower(n, cc);
            case 99:
                return get_K99_Lower(n, cc);
            default:
                return Double.NaN;
        }
    }

    // Y = get_K80(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 97, 99 
    private static Double get_K80(Int32 n, Int32 cc)
    {
        Int32 i = 5;

        // The row index is n itself, so there are 31 rows. Rows 0 and 1 hold −9.999 fillers that
        // the n check below returns NaN ahead of. Columns follow confidence 80, 90, 95, 97, 99.
        Double[,] K80_table = 
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            { 3.41700,  6.98700, 14.05100, 28.14000, 70.37600},
            { 2.01600,  3.03900,  4.42400,  6.34300, 10.11100},
            { 1.67500,  2.29500,  3.02600,  3.91500,  5.41700},
            { 1.51400,  1.97600,  2.48300,  3.05800,  3.95800},
            { 1.41700,  1.79500,  2.19100,  2.62100,  3.26200},
            { 1.35200,  1.67600,  2.00500,  2.35300,  2.85400},
            { 1.30400,  1.59000,  1.87500,  2.17000,  2.58400},
            { 1.26600,  1.52500,  1.77900,  2.03600,  2.39100},
            { 1.23700,  1.47400,  1.70300,  1.93300,  2.24600},
            { 1.21200,  1.43300,  1.64300,  1.85100,  2.13100},
            { 1.19200,  1.39800,  1.59300,  1.78400,  2.03900},
            { 1.17400,  1.36800,  1.55100,  1.72800,  1.96300},
            { 1.15900,  1.34300,  1.51400,  1.68100,  1.89800},
            { 1.14500,  1.32100,  1.48300,  1.63900,  1.84300},
            { 1.13300,  1.30100,  1.45500,  1.60300,  1.79500},
            { 1.12300,  1.28400,  1.43100,  1.57200,  1.75300},
            { 1.11300,  1.26800,  1.40900,  1.54300,  1.71600},
            { 1.10400,  1.25400,  1.38900,  1.51800,  1.68200},
            { 1.09600,  1.24100,  1.37100,  1.49500,  1.65200},
            { 1.08900,  1.22900,  1.35500,  1.47400,  1.62500},
            { 1.08200,  1.21800,  1.34000,  1.45500,  1.60000},
            { 1.07600,  1.20800,  1.32600,  1.43700,  1.57700},
            { 1.07000,  1.19900,  1.31300,  1.42100,  1.55600},
            { 1.06500,  1.19000,  1.30200,  1.40600,  1.53700},
            { 1.06000,  1.18200,  1.29100,  1.39200,  1.51900},
            { 1.05500,  1.17400,  1.28000,  1.37900,  1.50200},
            { 1.05100,  1.16700,  1.27100,  1.36700,  1.48600},
            { 1.04700,  1.16000,  1.26200,  1.35500,  1.47200},
            { 1.04300,  1.15400,  1.25300,  1.34400,  1.45800}
        };

        // This range check runs even when the dispatcher has already screened n, so direct calls
        // with n outside 2..30 also get NaN instead of an index error.
        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        // Maps the confidence code to a column. An unlisted code returns NaN, so i is always set
        // before the lookup.
        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 97:
                i = 3;
                break;
            case 99:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 10 and cc 95 read K80_table[10, 2] = 1.703.
        return K80_table[n, i];
    }

    // Y = get_K90(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 97, 99 
    private static Double get_K90(Int32 n, Int32 cc)
    {
        Int32 i = 5;

        // Same layout as the 80-percent table: row n, placeholder rows 0 and 1, and confidence
        // columns 80 through 99.
        Double[,] K90_table = 
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            { 5.04900, 10.25300, 20.58100, 41.20100, 103.02900},
            { 2.87100,  4.25800,  6.15500,  8.79700, 13.99500},
            { 2.37200,  3.18800,  4.16200,  5.35400,  7.38000},
            { 2.14500,  2.74200,  3.40700,  4.16600,  5.36200},
            { 2.01200,  2.49400,  3.00600,  3.56800,  4.41100},
            { 1.92300,  2.33300,  2.75500,  3.20600,  3.85900},
            { 1.85900,  2.21900,  2.58200,  2.96000,  3.49700},
            { 1.80900,  2.13300,  2.45400,  2.78300,  3.24000},
            { 1.77000,  2.06600,  2.35500,  2.64700,  3.04800},
            { 1.73800,  2.01100,  2.27500,  2.54000,  2.89800},
            { 1.71100,  1.96600,  2.21000,  2.45200,  2.77700},
            { 1.68900,  1.92800,  2.15500,  2.37900,  2.67700},
            { 1.66900,  1.89500,  2.10900,  2.31700,  2.59300},
            { 1.65200,  1.86700,  2.06800,  2.26400,  2.52100},
            { 1.63700,  1.84200,  2.03300,  2.21800,  2.45900},
            { 1.62300,  1.81900,  2.00200,  2.17700,  2.40500},
            { 1.61100,  1.80000,  1.97400,  2.14100,  2.35700},
            { 1.60000,  1.78200,  1.94900,  2.10800,  2.31400},
            { 1.59000,  1.76500,  1.92600,  2.07900,  2.27600},
            { 1.58100,  1.75000,  1.90500,  2.05300,  2.24100},
            { 1.57200,  1.73700,  1.88600,  2.02800,  2.20900},
            { 1.56400,  1.72400,  1.86900,  2.00600,  2.18000},
            { 1.55700,  1.71200,  1.85300,  1.98500,  2.15400},
            { 1.55000,  1.70200,  1.83800,  1.96600,  2.12900},
            { 1.54400,  1.69100,  1.82400,  1.94900,  2.10600},
            { 1.53800,  1.68200,  1.81100,  1.93200,  2.08500},
            { 1.53300,  1.67300,  1.79900,  1.91700,  2.06500},
            { 1.52800,  1.66500,  1.78800,  1.90300,  2.04700},
            { 1.52300,  1.65700,  1.77700,  1.88900,  2.03000}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 97:
                i = 3;
                break;
            case 99:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 5 and cc 99 read K90_table[5, 4] = 5.362.
        return K90_table[n, i];
    }

    // Y = get_K95(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 97, 99 
    private static Double get_K95(Int32 n, Int32 cc)
    {
        Int32 i;

        // Same layout as the other upper tables. At n = 2 the entries climb steeply across the
        // columns, up to 131.426 at confidence 99.
        Double[,] K95_table = 
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            { 6.46400, 13.09000, 26.26000, 52.55900, 131.42600},
            { 3.60400,  5.31100,  7.65600, 10.92700,  17.37000},
            { 2.96800,  3.95700,  5.14400,  6.60200,   9.08300},
            { 2.68300,  3.40000,  4.20300,  5.12400,   6.57800},
            { 2.51700,  3.09200,  3.70800,  4.38500,   5.40600},
            { 2.40700,  2.89400,  3.39900,  3.94000,   4.72800},
            { 2.32800,  2.75400,  3.18700,  3.64000,   4.28500},
            { 2.26800,  2.65000,  3.03100,  3.42400,   3.97200},
            { 2.22000,  2.56800,  2.91100,  3.25900,   3.73800},
            { 2.18200,  2.50300,  2.81500,  3.12900,   3.55600},
            { 2.14900,  2.44800,  2.73600,  3.02300,   3.41000},
            { 2.12200,  2.40200,  2.67100,  2.93600,   3.29000},
            { 2.09800,  2.36300,  2.61400,  2.86100,   3.18900},
            { 2.07800,  2.32900,  2.56600,  2.79700,   3.10200},
            { 2.05900,  2.29900,  2.52400,  2.74200,   3.02800},
            { 2.04300,  2.27200,  2.48600,  2.69300,   2.96300},
            { 2.02900,  2.24900,  2.45300,  2.65000,   2.90500},
            { 2.01600,  2.22700,  2.42300,  2.61100,   2.85400},
            { 2.00400,  2.20800,  2.39600,  2.57600,   2.80800},
            { 1.99300,  2.19000,  2.37100,  2.54400,   2.76600},
            { 1.98300,  2.17400,  2.34900,  2.51500,   2.72900},
            { 1.97300,  2.15900,  2.32800,  2.48900,   2.69400},
            { 1.96500,  2.14500,  2.30900,  2.46500,   2.66200},
            { 1.95700,  2.13200,  2.29200,  2.44200,   2.63300},
            { 1.94900,  2.12000,  2.27500,  2.42100,   2.60600},
            { 1.94300,  2.10900,  2.26000,  2.40200,   2.58100},
            { 1.93600,  2.09900,  2.24600,  2.38400,   2.55800},
            { 1.93000,  2.08900,  2.23200,  2.36700,   2.53600},
            { 1.92400,  2.08000,  2.22000,  2.35100,   2.51500}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 97:
                i = 3;
                break;
            case 99:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 20 and cc 90 read K95_table[20, 1] = 2.208.
        return K95_table[n, i];
    }

    // Y = get_K99(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 97, 99 
    private static Double get_K99(Int32 n, Int32 cc)
    {
        Int32 i;

        // Same layout as the other upper tables, with row n and confidence columns 80, 90, 95, 97,
        // 99.
        Double[,] K99_table = 
        {
            {-9.99900, -9.99900, -9.99900, -9.99900,  -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900,  -9.99900},
            { 9.15600, 18.50000, 37.09400, 74.23400, 185.61700},
            { 5.01000,  7.34000, 10.55300, 15.04300,  23.89600},
            { 4.11000,  5.43800,  7.04200,  9.01800,  12.38700},
            { 3.71100,  4.66600,  5.74100,  6.98000,   8.93900},
            { 3.48200,  4.24300,  5.06200,  5.96700,   7.33500},
            { 3.33100,  3.97200,  4.64200,  5.36100,   6.41200},
            { 3.22400,  3.78300,  4.35400,  4.95400,   5.81200},
            { 3.14200,  3.64100,  4.14300,  4.66200,   5.38900},
            { 3.07800,  3.53200,  3.98100,  4.44000,   5.07400},
            { 3.02600,  3.44300,  3.85200,  4.26500,   4.82900},
            { 2.98200,  3.37100,  3.74700,  4.12400,   4.63300},
            { 2.94600,  3.30900,  3.65900,  4.00600,   4.47200},
            { 2.91400,  3.25700,  3.58500,  3.90700,   4.33700},
            { 2.88700,  3.21200,  3.52000,  3.82200,   4.22200},
            { 2.86300,  3.17200,  3.46400,  3.74900,   4.12300},
            { 2.84100,  3.13700,  3.41400,  3.68400,   4.03700},
            { 2.82200,  3.10500,  3.37000,  3.62700,   3.96000},
            { 2.80400,  3.07700,  3.33100,  3.57500,   3.89200},
            { 2.78900,  3.05200,  3.29500,  3.52900,   3.83200},
            { 2.77400,  3.02800,  3.26300,  3.48700,   3.77700},
            { 2.76100,  3.00700,  3.23300,  3.44900,   3.72700},
            { 2.74900,  2.98700,  3.20600,  3.41400,   3.68100},
            { 2.73800,  2.96900,  3.18100,  3.38200,   3.64000},
            { 2.72700,  2.95200,  3.15800,  3.35300,   3.60100},
            { 2.71800,  2.93700,  3.13600,  3.32500,   3.56600},
            { 2.70800,  2.92200,  3.11600,  3.30000,   3.53300},
            { 2.70000,  2.90900,  3.09800,  3.27600,   3.50200},
            { 2.69200,  2.89600,  3.08000,  3.25400,   3.47300},
            { 2.68400,  2.88400,  3.06400,  3.23300,   3.44700}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 97:
                i = 3;
                break;
            case 99:
                i = 4;
                break;
            default:
                return Double.NaN;
        }
  
        // Example: n = 30 and cc 97 read K99_table[30, 3] = 3.233.
        return K99_table[n, i];  
    }

    /// <summary>
    /// Closed form for n &gt; 30. Zp is the normal quantile at 1 − p and Zcc the quantile at 1 −
    /// cc. The method sets a = 1 − Zcc²/(2(n − 1)) and b = Zp² − Zcc²/n, then returns (Zp + √(Zp² −
    /// a·b))/a. As n grows, a tends to 1 and Zp² − a·b tends to 0, so K approaches Zp. If Zp² − a·b
    /// is negative, Math.Sqrt yields NaN and that NaN is returned.
    /// </summary>
    private static Double calc_One_Sided_Tolerance_K_Factor(Int32 n, Double p, Double cc)
    {
        Double a;
        Double b;
        Double Zp = Calc.Normal_Quantile(1.0 - p);
        Double Zcc = Calc.Normal_Quantile(1.0 - cc);

        a = 1.0 - Zcc*Zcc/(2.0*(n - 1.0));
        b = Zp*Zp - Zcc*Zcc/n;

        return (Zp + Math.Sqrt(Zp*Zp - a*b))/a;
    }


    // Y = get_K99_Lower(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 1, 2, 5, 10, 20 
    private static Double get_K99_Lower(Int32 n, Int32 cc)
    {
        Int32 i;

        // Columns here follow the tail codes 20, 10, 5, 2, 1, not confidence percents. Rows 0 and
        // 1 are the same unreachable −9.999 fillers.
        Double[,] K99_table = 
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            { 0.56400,  0.76100,  0.95400,  1.22500,  1.67200},
            { 0.78200,  0.95800,  1.13000,  1.36100,  1.71000},
            { 0.92400,  1.08800,  1.24600,  1.45500,  1.76000},
            { 1.02700,  1.18200,  1.33100,  1.52500,  1.80100},
            { 1.10800,  1.25600,  1.39600,  1.57800,  1.83400},
            { 1.17300,  1.31500,  1.44900,  1.62200,  1.86200},
            { 1.22700,  1.36400,  1.49300,  1.65800,  1.88500},
            { 1.27300,  1.40600,  1.53000,  1.68800,  1.90400},
            { 1.31400,  1.44200,  1.56300,  1.71500,  1.92200},
            { 1.34900,  1.47400,  1.59100,  1.73800,  1.93700},
            { 1.38100,  1.50200,  1.61600,  1.75800,  1.95000},
            { 1.40900,  1.52800,  1.63800,  1.77600,  1.96200},
            { 1.43400,  1.55100,  1.65800,  1.79300,  1.97300},
            { 1.45800,  1.57200,  1.67700,  1.80800,  1.98300},
            { 1.47900,  1.59100,  1.69400,  1.82200,  1.99200},
            { 1.49900,  1.60800,  1.70900,  1.83400,  2.00000},
            { 1.51700,  1.62500,  1.72400,  1.84600,  2.00800},
            { 1.53400,  1.64000,  1.73700,  1.85700,  2.01500},
            { 1.55000,  1.65400,  1.74900,  1.86700,  2.02200},
            { 1.56500,  1.66700,  1.76100,  1.87600,  2.02800},
            { 1.57900,  1.68000,  1.77200,  1.88500,  2.03400},
            { 1.59200,  1.69100,  1.78200,  1.89300,  2.03900},
            { 1.60500,  1.70200,  1.79100,  1.90100,  2.04500},
            { 1.61600,  1.71300,  1.80100,  1.90800,  2.04900},
            { 1.62800,  1.72300,  1.80900,  1.91500,  2.05400},
            { 1.63800,  1.73200,  1.81700,  1.92200,  2.05800},
            { 1.64800,  1.74100,  1.82500,  1.92800,  2.06300},
            { 1.65800,  1.74900,  1.83300,  1.93400,  2.06700},
            { 1.66700,  1.75700,  1.84000,  1.94000,  2.07000}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 20:
                i = 0;
                break;
            case 10:
                i = 1;
                break;
            case 5:
                i = 2;
                break;
            case 2:
                i = 3;
                break;
            case 1:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 2 and code 1 read K99_table[2, 4] = 1.672.
        return K99_table[n, i];
    }

    // Y = get_K95_Lower(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 1, 2, 5, 10, 20 
    private static Double get_K95_Lower(Int32 n, Int32 cc)
    {
        Int32 i;

        // Same layout as the other lower tables. The n = 2, code 20 entry is a genuine 0.000, so a
        // zero result here is a real table value and not a failure.
        Double[,] K95_table =
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            { 0.00000,  0.27300,  0.47500,  0.71700,  1.07700},
            { 0.29500,  0.47800,  0.63900,  0.84000,  1.12600},
            { 0.44300,  0.60100,  0.74300,  0.92200,  1.17200},
            { 0.54300,  0.68700,  0.81800,  0.98200,  1.20900},
            { 0.61800,  0.75200,  0.87500,  1.02800,  1.23800},
            { 0.67800,  0.80400,  0.92000,  1.06500,  1.26100},
            { 0.72700,  0.84700,  0.95800,  1.09600,  1.28100},
            { 0.76800,  0.88400,  0.99000,  1.12200,  1.29800},
            { 0.80400,  0.91500,  1.01700,  1.14400,  1.31300},
            { 0.83500,  0.94300,  1.04100,  1.16300,  1.32500},
            { 0.86200,  0.96700,  1.06200,  1.18000,  1.33700},
            { 0.88700,  0.98900,  1.08100,  1.19600,  1.34700},
            { 0.90900,  1.00800,  1.09800,  1.21000,  1.35600},
            { 0.92900,  1.02600,  1.11400,  1.22200,  1.36400},
            { 0.94800,  1.04200,  1.12800,  1.23400,  1.37200},
            { 0.96500,  1.05700,  1.14100,  1.24400,  1.37900},
            { 0.98000,  1.07100,  1.15300,  1.25400,  1.38500},
            { 0.99500,  1.08400,  1.16400,  1.26300,  1.39100},
            { 1.00800,  1.09500,  1.17500,  1.27100,  1.39700},
            { 1.02100,  1.10700,  1.18400,  1.27900,  1.40200},
            { 1.03300,  1.11700,  1.19300,  1.28600,  1.40700},
            { 1.04400,  1.12700,  1.20200,  1.29300,  1.41200},
            { 1.05400,  1.13600,  1.21000,  1.30000,  1.41600},
            { 1.06400,  1.14500,  1.21700,  1.30600,  1.42000},
            { 1.07400,  1.15300,  1.22500,  1.31100,  1.42400},
            { 1.08300,  1.16100,  1.23100,  1.31700,  1.42700},
            { 1.09100,  1.16800,  1.23800,  1.32200,  1.43100},
            { 1.09900,  1.17500,  1.24400,  1.32700,  1.43400},
            { 1.10700,  1.18200,  1.25000,  1.33200,  1.43700}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 20:
                i = 0;
                break;
            case 10:
                i = 1;
                break;
            case 5:
                i = 2;
                break;
            case 2:
                i = 3;
                break;
            case 1:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 10 and code 5 read K95_table[10, 2] = 1.017.
        return K95_table[n, i];
    }

    // Y = get_K90_Lower(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 1, 2, 5, 10, 20 
    private static Double get_K90_Lower(Int32 n, Int32 cc)
    {
        Int32 i;

        // Same layout, but several small-n entries are negative (−0.707 at n = 2, code 20). They
        // are returned as real values, so only NaN signals an invalid request.
        Double[,] K90_table =
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-0.70700, -0.14300,  0.13800,  0.40300,  0.73700},
            {-0.07200,  0.15900,  0.33400,  0.53500,  0.79900},
            { 0.12300,  0.29800,  0.44400,  0.61700,  0.84700},
            { 0.23800,  0.38900,  0.51900,  0.67500,  0.88300},
            { 0.31900,  0.45500,  0.57500,  0.71900,  0.91100},
            { 0.38100,  0.50700,  0.61900,  0.75500,  0.93300},
            { 0.43100,  0.55000,  0.65500,  0.78300,  0.95200},
            { 0.47200,  0.58500,  0.68600,  0.80800,  0.96800},
            { 0.50800,  0.61500,  0.71200,  0.82800,  0.98100},
            { 0.53800,  0.64200,  0.73400,  0.84700,  0.99300},
            { 0.56500,  0.66500,  0.75400,  0.86300,  1.00400},
            { 0.58900,  0.68500,  0.77200,  0.87700,  1.01300},
            { 0.61000,  0.70400,  0.78800,  0.89000,  1.02200},
            { 0.62900,  0.72100,  0.80200,  0.90100,  1.02900},
            { 0.64700,  0.73600,  0.81500,  0.91200,  1.03600},
            { 0.66300,  0.75000,  0.82700,  0.92100,  1.04300},
            { 0.67800,  0.76300,  0.83900,  0.93000,  1.04900},
            { 0.69200,  0.77500,  0.84900,  0.93900,  1.05400},
            { 0.70500,  0.78600,  0.85800,  0.94600,  1.05900},
            { 0.71600,  0.79600,  0.86700,  0.95300,  1.06400},
            { 0.72800,  0.80600,  0.87600,  0.96000,  1.06800},
            { 0.73800,  0.81500,  0.88400,  0.96600,  1.07300},
            { 0.74800,  0.82300,  0.89100,  0.97200,  1.07600},
            { 0.75700,  0.83100,  0.89800,  0.97800,  1.08000},
            { 0.76600,  0.83900,  0.90400,  0.98300,  1.08400},
            { 0.77400,  0.84600,  0.91100,  0.98800,  1.08700},
            { 0.78200,  0.85300,  0.91700,  0.99300,  1.09000},
            { 0.79000,  0.86000,  0.92200,  0.99700,  1.09300},
            { 0.79700,  0.86600,  0.92800,  1.00200,  1.09600}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 20:
                i = 0;
                break;
            case 10:
                i = 1;
                break;
            case 5:
                i = 2;
                break;
            case 2:
                i = 3;
                break;
            case 1:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 3 and code 10 read K90_table[3, 1] = 0.159.
        return K90_table[n, i];
    }

    // Y = get_K80_Lower(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 1, 2, 5, 10, 20
    private static Double get_K80_Lower(Int32 n, Int32 cc)
    {
        Int32 i;

        // Same layout. Column 0 (code 20) stays negative through n = 7 and turns positive at n = 8
        // (0.020).
        Double[,] K80_table =
        {
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-9.99900, -9.99900, -9.99900, -9.99900, -9.99900},
            {-3.20400, -1.22900, -0.52100, -0.08400,  0.28800},
            {-0.79200, -0.38000, -0.12700,  0.11100,  0.37700},
            {-0.40500, -0.15800,  0.02100,  0.20900,  0.43200},
            {-0.22700, -0.03800,  0.11000,  0.27200,  0.47000},
            {-0.11700,  0.04300,  0.17300,  0.31900,  0.49900},
            {-0.04000,  0.10300,  0.22000,  0.35500,  0.52200},
            { 0.02000,  0.15000,  0.25800,  0.38400,  0.54000},
            { 0.06700,  0.18800,  0.29000,  0.40800,  0.55600},
            { 0.10700,  0.22000,  0.31600,  0.42800,  0.56900},
            { 0.14000,  0.24700,  0.33900,  0.44600,  0.58000},
            { 0.16900,  0.27100,  0.35900,  0.46100,  0.59100},
            { 0.19400,  0.29200,  0.37600,  0.47500,  0.59900},
            { 0.21600,  0.31000,  0.39200,  0.48700,  0.60800},
            { 0.23600,  0.32700,  0.40600,  0.49800,  0.61500},
            { 0.25400,  0.34200,  0.41900,  0.50800,  0.62100},
            { 0.27100,  0.35600,  0.43000,  0.51800,  0.62700},
            { 0.28600,  0.36900,  0.44100,  0.52600,  0.63300},
            { 0.29900,  0.38000,  0.45100,  0.53400,  0.63800},
            { 0.31200,  0.39100,  0.46000,  0.54100,  0.64300},
            { 0.32400,  0.40100,  0.46800,  0.54800,  0.64700},
            { 0.33500,  0.41000,  0.47600,  0.55400,  0.65100},
            { 0.34500,  0.41900,  0.48400,  0.56000,  0.65500},
            { 0.35500,  0.42700,  0.49100,  0.56500,  0.65900},
            { 0.36400,  0.43500,  0.49700,  0.57000,  0.66200},
            { 0.37300,  0.44200,  0.50300,  0.57500,  0.66500},
            { 0.38100,  0.44900,  0.50900,  0.58000,  0.66900},
            { 0.38800,  0.45600,  0.51500,  0.58400,  0.67100},
            { 0.39600,  0.46200,  0.52000,  0.58800,  0.67400},
            { 0.40300,  0.46800,  0.52500,  0.59200,  0.67700}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 20:
                i = 0;
                break;
            case 10:
                i = 1;
                break;
            case 5:
                i = 2;
                break;
            case 2:
                i = 3;
                break;
            case 1:
                i = 4;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 2 and code 20 read K80_table[2, 0] = −3.204, a valid result rather than an
        // error value.
        return K80_table[n, i];
    }

    /// <summary>
    /// The K2 factor used by every limit above. For n &gt; 30 it checks ConfCoef in [0.5, 1) and
    /// proportion in [0, 1), then calls Calc_K2. For 2 ≤ n ≤ 30 it rounds to whole percents and
    /// accepts confidence 80, 90, 95 and 99 only, since these tables have no 97 column unlike the
    /// one-sided ones. Coverage 80, 90, 95 or 99 then picks the table.
    /// </summary>
    public static Double calc_Tolerance_K2_Factor(Int32 n, Double proportion, Double ConfCoef)
    {
        Int32 pp;
        Int32 cc;
        
        if (n < 2)
        {
            return Double.NaN;
        }
 
        if (n > 30)
        {
            if (ConfCoef < 0.50 || ConfCoef >= 1.00)
            {
                return Double.NaN;
            }

            if (proportion < 0.00 || proportion >= 1.00)
            {
                return Double.NaN;
            }

            return Calc_K2(n, proportion, ConfCoef);
        }

        // Same +0.01 nudge as the one-sided factor, so 0.29-style binary values round to the
        // intended percent.
        pp = (Int32)(100.0 * proportion + 0.01);
        cc = (Int32)(100.0 * ConfCoef + 0.01);

        switch(cc)
        {
            case 80:
            case 90:
            case 95:
            case 99:
                break;
            default:
                return Double.NaN;
        }

        switch(pp)
        {
            case 80:
                return get_K2_80_Coverage(n, cc);
            case 90:
                return get_K2_90_Coverage(n, cc);
            case 95:
                return get_K2_95_Coverage(n, cc);
            case 99:
                return get_K2_99_Coverage(n, cc);
            default:
                return Double.NaN;
        }
    }
    
    /// <summary>
    /// Formula for n &gt; 30. Z comes from Calc.Z_Cutoff at (1 − Coverage)/2, for example 0.025 for
    /// Coverage 0.95. The numerator (n − 1)(1 + 1/n)Z² is divided by the chi-square quantile with n
    /// − 1 degrees of freedom at ConfCoef, and the square root is returned. Being public, it skips
    /// the range checks of calc_Tolerance_K2_Factor.
    /// </summary>
    public static Double Calc_K2(Int32 n, Double Coverage, Double ConfCoef)
    {
        Double Z = Calc.Z_Cutoff((1.0 - Coverage)/2.0);
        // 1.0/n keeps the division in floating point; integer 1/n would be 0 for every n > 1 and
        // drop the (1 + 1/n) term.
        Double numerator = (n-1)*(1 + 1.0/n)*Math.Pow(Z, 2.0);
        Double chi = Calc.Chi_Quantile(n - 1, ConfCoef);
        return Math.Sqrt(numerator/chi);
    }

    /// <summary>
    /// Same formula with a Double count wsum in place of n, so the degrees of freedom wsum − 1 may
    /// be fractional. No range checks are made, and wsum ≤ 1 gives zero or negative degrees of
    /// freedom.
    /// </summary>
    public static Double Calc_K2(Double wsum, Double Coverage, Double ConfCoef)
    {
        Double Z = Calc.Z_Cutoff((1.0 - Coverage)/2.0);
        Double numerator = (wsum-1)*(1.0 + 1.0/wsum)*Math.Pow(Z, 2.0);
        Double chi = Calc.Chi_Quantile(wsum-1, ConfCoef);
        return Math.Sqrt(numerator/chi);
    }

    // Y = get_K2_80_Coverage(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 99 
    private static Double get_K2_80_Coverage(Int32 n, Int32 cc)
    {
        Int32 i = 4;

        // Coverage-80 table: row n, placeholder rows 0 and 1, and columns for confidence 80, 90,
        // 95, 99.
        Double[,] K2_table =
        {
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            { 6.11000, 12.33300, 24.72200, 123.69900},
            { 3.13400,  4.57700,  6.57200,  14.86700},
            { 2.48600,  3.27600,  4.23300,   7.43100},
            { 2.19800,  2.75000,  3.37500,   5.24000},
            { 2.03400,  2.46400,  2.93000,   4.23100},
            { 1.92500,  2.28200,  2.65700,   3.65600},
            { 1.84900,  2.15600,  2.47200,   3.28400},
            { 1.79100,  2.06200,  2.33700,   3.02400},
            { 1.74600,  1.99000,  2.23400,   2.83100},
            { 1.71000,  1.93200,  2.15200,   2.68200},
            { 1.68000,  1.88500,  2.08600,   2.56300},
            { 1.65400,  1.84600,  2.03100,   2.46600},
            { 1.63300,  1.81200,  1.98500,   2.38600},
            { 1.61400,  1.78300,  1.94500,   2.31700},
            { 1.59800,  1.75800,  1.91100,   2.25900},
            { 1.58400,  1.73600,  1.88100,   2.20700},
            { 1.57100,  1.71700,  1.85400,   2.16300},
            { 1.55900,  1.69900,  1.83000,   2.12300},
            { 1.54900,  1.68300,  1.80900,   2.08700},
            { 1.54000,  1.66900,  1.78900,   2.05500},
            { 1.53100,  1.65600,  1.77200,   2.02600},
            { 1.52300,  1.64400,  1.75500,   2.00000},
            { 1.51600,  1.63300,  1.74100,   1.97600},
            { 1.50900,  1.62300,  1.72700,   1.95400},
            { 1.50300,  1.61300,  1.71400,   1.93400},
            { 1.49700,  1.60400,  1.70300,   1.91500},
            { 1.49200,  1.59600,  1.69200,   1.89800},
            { 1.48700,  1.58900,  1.68200,   1.88200},
            { 1.48200,  1.58100,  1.67200,   1.86600}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 99:
                i = 3;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 10 and cc 99 read K2_table[10, 3] = 2.831.
        return K2_table[n, i];
    }

    // Y = get_K2_90_Coverage(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 99 
    private static Double get_K2_90_Coverage(Int32 n, Int32 cc)
    {
        Int32 i = 4;

        // Coverage-90 table with the same row and column layout as the other K2 tables.
        Double[,] K2_table =
        {
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            { 7.68800, 15.51200, 31.09200, 155.56900},
            { 3.96700,  5.78800,  8.30600,  18.78200},
            { 3.15900,  4.15700,  5.36800,   9.41600},
            { 2.80100,  3.49900,  4.29100,   6.65500},
            { 2.59500,  3.14100,  3.73300,   5.38300},
            { 2.46000,  2.91300,  3.39000,   4.65800},
            { 2.36400,  2.75400,  3.15600,   4.18900},
            { 2.29200,  2.63700,  2.98600,   3.86000},
            { 2.23500,  2.54600,  2.85600,   3.61700},
            { 2.18900,  2.47300,  2.75400,   3.42900},
            { 2.15200,  2.41400,  2.67000,   3.27900},
            { 2.12000,  2.36400,  2.60100,   3.15600},
            { 2.09300,  2.32200,  2.54200,   3.05400},
            { 2.06900,  2.28500,  2.49200,   2.96700},
            { 2.04900,  2.25400,  2.44900,   2.89300},
            { 2.03000,  2.22600,  2.41000,   2.82800},
            { 2.01400,  2.20100,  2.37600,   2.77100},
            { 2.00000,  2.17800,  2.34600,   2.72000},
            { 1.98700,  2.15800,  2.31900,   2.67500},
            { 1.97500,  2.14000,  2.29400,   2.63500},
            { 1.96400,  2.12300,  2.27200,   2.59800},
            { 1.95400,  2.10800,  2.25100,   2.56400},
            { 1.94400,  2.09400,  2.23200,   2.53400},
            { 1.93600,  2.08100,  2.21500,   2.50600},
            { 1.92800,  2.06900,  2.19900,   2.48000},
            { 1.92100,  2.05800,  2.18400,   2.45600},
            { 1.91400,  2.04800,  2.17000,   2.43400},
            { 1.90700,  2.03800,  2.15700,   2.41300},
            { 1.90100,  2.02900,  2.14500,   2.39400}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 99:
                i = 3;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 4 and cc 95 read K2_table[4, 2] = 5.368.
        return K2_table[n, i];
    }

    // Y = get_K2_95_Coverage(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 99 
    private static Double get_K2_95_Coverage(Int32 n, Int32 cc)
    {
        Int32 i = 4;

        // Coverage-95 table. Its n = 10, confidence 95 entry is the 3.393 used in the normal-limit
        // example.
        Double[,] K2_table =
        {
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            { 9.03200, 18.22100, 36.51900, 182.72000},
            { 4.67900,  6.82300,  9.78900,  22.13100},
            { 3.73600,  4.91300,  6.34100,  11.11800},
            { 3.31800,  4.14200,  5.07700,   7.87000},
            { 3.07800,  3.72300,  4.42200,   6.37300},
            { 2.92000,  3.45600,  4.02000,   5.52000},
            { 2.80800,  3.27000,  3.74600,   4.96800},
            { 2.72300,  3.13200,  3.54600,   4.58100},
            { 2.65700,  3.02600,  3.39300,   4.29400},
            { 2.60400,  2.94100,  3.27300,   4.07300},
            { 2.56000,  2.87100,  3.17500,   3.89600},
            { 2.52200,  2.81200,  3.09300,   3.75100},
            { 2.49000,  2.76200,  3.02400,   3.63100},
            { 2.46300,  2.72000,  2.96500,   3.52900},
            { 2.43900,  2.68200,  2.91300,   3.44100},
            { 2.41700,  2.64900,  2.86800,   3.36400},
            { 2.39800,  2.62000,  2.82800,   3.29700},
            { 2.38100,  2.59300,  2.79300,   3.23700},
            { 2.36500,  2.57000,  2.76000,   3.18400},
            { 2.35100,  2.54800,  2.73100,   3.13600},
            { 2.33800,  2.52800,  2.70500,   3.09200},
            { 2.32700,  2.51000,  2.68100,   3.05300},
            { 2.31600,  2.49400,  2.65800,   3.01700},
            { 2.30600,  2.47900,  2.63800,   2.98100},
            { 2.29600,  2.46400,  2.61900,   2.95300},
            { 2.28800,  2.45100,  2.60100,   2.92500},
            { 2.27900,  2.43900,  2.58500,   2.89800},
            { 2.27200,  2.42700,  2.56900,   2.87400},
            { 2.26500,  2.41700,  2.55500,   2.85100}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 99:
                i = 3;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 30 and cc 80 read K2_table[30, 0] = 2.265.
        return K2_table[n, i];
    }

    // Y = get_K2_99_Coverage(n, cc);
    // Note: "n" must be between 2 and 30 and
    // "cc" must be one of 80, 90, 95, 99 
    private static Double get_K2_99_Coverage(Int32 n, Int32 cc)
    {
        Int32 i = 4;

        // Coverage-99 table. The n = 2 row is very large (234.877 at confidence 99), so limits
        // from two observations spread far from the mean.
        Double[,] K2_table =
        {
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            {-9.99900, -9.99900, -9.99900,  -9.99900},
            {11.61300, 23.42300, 46.94400, 234.87700},
            { 6.05100,  8.81900, 12.64700,  28.58600},
            { 4.85000,  6.37200,  8.22100,  14.40500},
            { 4.31800,  5.38700,  6.59800,  10.22000},
            { 4.01300,  4.85000,  5.75800,   8.29200},
            { 3.81300,  4.50800,  5.24100,   7.19100},
            { 3.67000,  4.27100,  4.88900,   6.47900},
            { 3.56200,  4.09400,  4.63300,   5.98000},
            { 3.47800,  3.95800,  4.43700,   5.61000},
            { 3.41000,  3.84900,  4.28200,   5.32400},
            { 3.35300,  3.75900,  4.15600,   5.09600},
            { 3.30600,  3.68400,  4.05100,   4.90900},
            { 3.26500,  3.62000,  3.96200,   4.75300},
            { 3.22900,  3.56500,  3.88500,   4.62100},
            { 3.19800,  3.51700,  3.81900,   4.50700},
            { 3.17100,  3.47400,  3.76100,   4.40800},
            { 3.14600,  3.43600,  3.70900,   4.32100},
            { 3.12400,  3.40200,  3.66300,   4.24400},
            { 3.10400,  3.37200,  3.62100,   4.17500},
            { 3.08600,  3.34400,  3.58300,   4.11300},
            { 3.07000,  3.31800,  3.54900,   4.05600},
            { 3.05400,  3.29500,  3.51800,   4.00500},
            { 3.04000,  3.27400,  3.48900,   3.95800},
            { 3.02700,  3.25400,  3.46200,   3.91500},
            { 3.01500,  3.23500,  3.43700,   3.87500},
            { 3.00400,  3.21800,  3.41500,   3.83800},
            { 2.99300,  3.20200,  3.39300,   3.80400},
            { 2.98300,  3.18700,  3.37300,   3.77200},
            { 2.97400,  3.17300,  3.35500,   3.74200}
        };

        if (n < 2 || n > 30)
        {
            return Double.NaN;
        }

        switch(cc)
        {
            case 80:
                i = 0;
                break;
            case 90:
                i = 1;
                break;
            case 95:
                i = 2;
                break;
            case 99:
                i = 3;
                break;
            default:
                return Double.NaN;
        }

        // Example: n = 2 and cc 99 read K2_table[2, 3] = 234.877, so S = 1 puts the limits about
        // 235 units from X.
        return K2_table[n, i];
    }
}
} // namespace ScoutLib
