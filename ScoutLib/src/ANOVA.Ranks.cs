namespace ScoutLib
{
    public partial class ANOVA
    {
        /// <summary>
        /// Tie statistics of a ranked array: TiesVector holds the size t of each group of equal
        /// ranks (null when there are none) and FT the tie term sum(t^3 - t) of the Kruskal-Wallis
        /// correction.
        /// </summary>
        public static void Ranked_Statistics(double[] Ranked_Array, out int FT, out int[] TiesVector)
        {
            FT = 0;
            TiesVector = (Ranked_Array == null) ? null : Calc.get_Ties_Vector(Ranked_Array.Length, Ranked_Array);
            if (TiesVector == null)
                return;
            for (int i = 0; i < TiesVector.Length; i++)
                FT += TiesVector[i] * TiesVector[i] * TiesVector[i] - TiesVector[i];
        }
    }
}
