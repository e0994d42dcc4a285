namespace ScoutLib
{
    public partial class ROS
    {
        /// <summary>
        /// Helsel-Cohn plotting positions for data with nondetects; the computation is
        /// Derive.get_Percentiles_With_Non_Detects.
        /// </summary>
        public static double[] get_Percentiles_With_Non_Detects(int n, double[] raw_data, double[] detect)
        {
            return Derive.get_Percentiles_With_Non_Detects(n, raw_data, detect);
        }
    }
}
