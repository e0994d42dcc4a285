/*
 * Nested enumeration naming the variable-selection dialogs the worksheet can open. The time-series
 * event handler passes VAR_X_Y_FORM to GetUserVariablesSelection to pick its X, Y and group
 * columns.
 */
using System.Windows.Forms;

namespace CyriRel {
    public partial class Worksheet : Form {
        public enum SELECTION_FORM {
            VAR_SELECT_FORM,
            VAR_SELECT_DETECTS_FORM,
            VAR_SELECT_REGRESSION_DATA_FORM,
            VAR_TREND_TEST_TIME_SERIES,
            VAR_TREND_TEST_MANN_KENDALL,
            VAR_X_Y_FORM,
            SINGLE_VAR_SELECT_FORM,
            SINGLE_VAR_SELECT_DETECTS_FORM,
            GROUP_REQUIRED_VAR_SELECT_DATA_FORM,
            BAC_AOC_SELECT_FORM,
            BAC_AOC_SELECT_DETECTS_FORM,
        }
    }  // Worksheet class
}
