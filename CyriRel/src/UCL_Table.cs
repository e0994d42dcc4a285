/*
 * Enumerates UCL choices from NONE through Student's t, gamma and bootstrap variants; Cheb_MUVE
 * and Cheb_Mean_SD come in three levels each.
 */
namespace CyriRel
{
    public enum UCL_Table
    {
        NONE,
        Student_T,
        Approximate_Gamma,
        Adjusted_Gamma,
        Bootstrap_T,
        Boot_T_OR_Halls,
        Student_T_OR_Modified_T,
        Student_T_OR_Modified_T_OR_HUCL,
        Halls_Bootstrap,
        HUCL,
        Cheb_MUVE_95,
        Cheb_MUVE_975,
        Cheb_MUVE_99,
        Cheb_Mean_SD_95,
        Cheb_Mean_SD_975,
        Cheb_Mean_SD_99,
    }
}
