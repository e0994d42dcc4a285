/*
 * Lets the user edit the confidence coefficient, delta and standard deviation for a mean
 * sample-size estimate, all held in a shared VarValTable. The constructor's LoadCurrentState call
 * copies the stored values into fields and text boxes and sets the canceled flag to true up front.
 * buttonOK_Click checks all three entries. Only when every entry passes does it call
 * UpdateUserSelections, which writes the fields back and clears the flag. Closing by Cancel or by
 * any other route leaves the table values as they were and the flag true.
 */
using System;

namespace CyriRel
{
    public partial class OptionsSampleSizeMean : System.Windows.Forms.Form
    {
        private void LoadCurrentState()
        {
            // The unboxing casts need each stored entry to be a boxed double, or they throw
            // InvalidCastException.
            ConfCoef = (double)varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_CONFCOEF];
            Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_DELTA];
            Stdv = (double)varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_STDV];
            // Setting canceled first means a close without OK, such as from the title bar, still
            // reads as canceled.
            varValTable[VAR.b_SAMPLE_SIZES_ESTIMATE_MEAN_CANCELED] = true;

            // Formatting with InvariantCulture matches the InvariantCulture parsing in
            // buttonOK_Click, so 0.95 round-trips as "0.95" whatever the system's decimal
            // separator.
            textBoxConfCoef.Text = ConfCoef.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxDelta.Text = Delta.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxStdv.Text = Stdv.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            varValTable[VAR.b_SAMPLE_SIZES_ESTIMATE_MEAN_CANCELED] = true;
            this.Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Failures are collected rather than returned early, so one click marks every bad box
            // at once.
            bool bErrors = false;
            double value;

            // Delta
            if (textBoxDelta.Text == "")
            {
                errorProvider1.SetError(textBoxDelta, "Enter a Value for the Width of the Gray Region [Delta]");
                bErrors = true;
            }
            else
            {
                // Clears the message from an earlier click; a parse or range failure below sets a
                // new one.
                errorProvider1.SetError(textBoxDelta, "");

                // NumberStyles.Float allows surrounding whitespace, a sign, a decimal point and an
                // exponent, so "1e-2" parses to 0.01, but "1,000" fails.
                if (double.TryParse(textBoxDelta.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out value))
                {
                    if (value <= 0.0)
                    {
                        errorProvider1.SetError(textBoxDelta, "Delta must be greater than 0.0");
                        bErrors = true;
                    }
                    else
                    {
                        Delta = value;
                    }
                }
                else
                {
                    errorProvider1.SetError(textBoxDelta, "Unable to parse entry as a double value");
                    bErrors = true;
                }
            }

            // Stdv
            if (textBoxStdv.Text == "")
            {
                errorProvider2.SetError(textBoxStdv, "Enter a Value for the Estimated Standard Deviation");
                bErrors = true;
            }
            else
            {
                errorProvider2.SetError(textBoxStdv, "");

                if (double.TryParse(textBoxStdv.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out value))
                {
                    if (value <= 0.0)
                    {
                        errorProvider2.SetError(textBoxStdv, "Estimated Standard Deviation must be Positive");
                        bErrors = true;
                    }
                    else
                    {
                        Stdv = value;
                    }
                }
                else
                {
                    errorProvider2.SetError(textBoxStdv, "Unable to parse entry as a double value");
                    bErrors = true;
                }
            }

            // confidence
            if (textBoxConfCoef.Text == "")
            {
                errorProvider3.SetError(textBoxConfCoef, "Enter a Value for the Confidence Coefficient");
                bErrors = true;
            }
            else
            {
                errorProvider3.SetError(textBoxConfCoef, "");

                if (double.TryParse(textBoxConfCoef.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out value))
                {
                    // Only the open interval from 0 to 1 is accepted: 0.95 passes, while 0.0 and
                    // 1.0 are both rejected.
                    if (value <= 0.0)
                    {
                        errorProvider3.SetError(textBoxConfCoef, "Confidence Coefficient must be greater than 0.0");
                        bErrors = true;
                    }
                    else if (value >= 1.0)
                    {
                        errorProvider3.SetError(textBoxConfCoef, "Confidence Coefficient must be less than 1.0");
                        bErrors = true;
                    }
                    else
                    {
                        ConfCoef = value;
                    }
                }
                else
                {
                    errorProvider3.SetError(textBoxConfCoef, "Unable to parse entry as a double value");
                    bErrors = true;
                }
            }

            // Fields may already hold new values from boxes that passed, but the table only sees
            // them when all three checks pass.
            if (!bErrors)
            {
                UpdateUserSelections();
                this.Close();
            }
        }

        /// <summary>
        /// Clearing the canceled flag here is the only path that sets it to false.
        /// </summary>
        private void UpdateUserSelections()
        {
            varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_CONFCOEF] = ConfCoef;
            varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_DELTA] = Delta;
            varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_STDV] = Stdv;
            varValTable[VAR.b_SAMPLE_SIZES_ESTIMATE_MEAN_CANCELED] = false;
        }

    }
}
