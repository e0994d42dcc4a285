/*
 * Enumerates the four chart kinds: box plot, histogram, scatter plot and regression.
 */
using BlockA;
using ScoutLib;
using BlockC;
using System.Windows.Forms;
using System.Drawing.Printing;


namespace BlockC
{
    enum ChartType
    {
        BOXPLOT,
        HISTOGRAM,
        SCATTERPLOT,
        REGRESSION,
    };

}
