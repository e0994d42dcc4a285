
namespace CyriRel
{
    public class OptionsTheilSen : System.Windows.Forms.Form
    {
        private System.Windows.Forms.CheckBox checkBoxDisplayRegressionLine;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTitleStr;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox checkBoxTheilSenLine;
        private System.Windows.Forms.GroupBox groupBoxConfLevel;
        private System.Windows.Forms.TextBox textBoxConfLevel;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
        VarValTable varValTable = null;
        GUITYPE guiType = GUITYPE.NONE;
        bool TS_Line = true;
        bool OLS_Line = true;
        private System.Windows.Forms.ErrorProvider errorProvider2;
        private double ConfCoef = 0.0;

        public OptionsTheilSen(VarValTable varValTable, GUITYPE guiType)
        {
            InitializeComponent();
            this.varValTable = varValTable;
            this.guiType = guiType;
            LoadCurrentState();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxDisplayRegressionLine = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitleStr = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.checkBoxTheilSenLine = new System.Windows.Forms.CheckBox();
            this.groupBoxConfLevel = new System.Windows.Forms.GroupBox();
            this.textBoxConfLevel = new System.Windows.Forms.TextBox();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
            this.groupBoxConfLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxDisplayRegressionLine
            // 
            this.checkBoxDisplayRegressionLine.Location = new System.Drawing.Point(44, 72);
            this.checkBoxDisplayRegressionLine.Name = "checkBoxDisplayRegressionLine";
            this.checkBoxDisplayRegressionLine.Size = new System.Drawing.Size(176, 24);
            this.checkBoxDisplayRegressionLine.TabIndex = 40;
            this.checkBoxDisplayRegressionLine.Text = "Display OLS Regression Line";
            this.checkBoxDisplayRegressionLine.CheckedChanged += new System.EventHandler(this.checkBoxDisplayRegressionLine_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(160, 176);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 39;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(32, 176);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 38;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(64, 120);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(144, 23);
            this.labelTitle.TabIndex = 37;
            this.labelTitle.Text = "Title for Graph:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // textBoxTitleStr
            // 
            this.textBoxTitleStr.Location = new System.Drawing.Point(16, 144);
            this.textBoxTitleStr.Name = "textBoxTitleStr";
            this.textBoxTitleStr.Size = new System.Drawing.Size(232, 20);
            this.textBoxTitleStr.TabIndex = 36;
            this.textBoxTitleStr.Text = "";
            this.textBoxTitleStr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // checkBoxTheilSenLine
            // 
            this.checkBoxTheilSenLine.Location = new System.Drawing.Point(44, 96);
            this.checkBoxTheilSenLine.Name = "checkBoxTheilSenLine";
            this.checkBoxTheilSenLine.Size = new System.Drawing.Size(176, 24);
            this.checkBoxTheilSenLine.TabIndex = 41;
            this.checkBoxTheilSenLine.Text = "DisplayTheil-Sen Trend Line";
            this.checkBoxTheilSenLine.CheckedChanged += new System.EventHandler(this.checkBoxTheilSenLine_CheckedChanged);
            // 
            // groupBoxConfLevel
            // 
            this.groupBoxConfLevel.Controls.Add(this.textBoxConfLevel);
            this.groupBoxConfLevel.Location = new System.Drawing.Point(64, 8);
            this.groupBoxConfLevel.Name = "groupBoxConfLevel";
            this.groupBoxConfLevel.Size = new System.Drawing.Size(136, 56);
            this.groupBoxConfLevel.TabIndex = 42;
            this.groupBoxConfLevel.TabStop = false;
            this.groupBoxConfLevel.Text = "Confidence Coefficient";
            // 
            // textBoxConfLevel
            // 
            this.textBoxConfLevel.Location = new System.Drawing.Point(32, 24);
            this.textBoxConfLevel.Name = "textBoxConfLevel";
            this.textBoxConfLevel.Size = new System.Drawing.Size(72, 20);
            this.textBoxConfLevel.TabIndex = 8;
            this.textBoxConfLevel.Text = "";
            this.textBoxConfLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // OptionsTheilSen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(264, 214);
            this.Controls.Add(this.groupBoxConfLevel);
            this.Controls.Add(this.checkBoxTheilSenLine);
            this.Controls.Add(this.checkBoxDisplayRegressionLine);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitleStr);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsTheilSen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Theil-Sen Options";
            this.groupBoxConfLevel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void LoadCurrentState()
        {
            TS_Line = (bool)varValTable[VAR.b_TREND_TESTS_THEIL_SEN_TS_LINE];
            OLS_Line = (bool)varValTable[VAR.b_TREND_TESTS_THEIL_SEN_OLS_LINE];
            textBoxConfLevel.Text = System.Convert.ToString(varValTable[VAR.d_TREND_TESTS_THEIL_SEN_CONFCOEF], System.Globalization.CultureInfo.InvariantCulture);
            textBoxTitleStr.Text = varValTable[VAR.s_TREND_TESTS_THEIL_SEN_TITLE_STRING].ToString();

            checkBoxDisplayRegressionLine.Checked = OLS_Line;
            checkBoxTheilSenLine.Checked = TS_Line;
        }

        private void checkBoxDisplayRegressionLine_CheckedChanged(object sender, System.EventArgs e)
        {
            OLS_Line = checkBoxDisplayRegressionLine.Checked;
        }

        private void checkBoxTheilSenLine_CheckedChanged(object sender, System.EventArgs e)
        {
            TS_Line = checkBoxTheilSenLine.Checked;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            bool bErrors = false;

            if (textBoxConfLevel.Text == "")
            {
                errorProvider1.SetError(textBoxConfLevel, "Enter a confidence level");
                bErrors = true;
            }
            else
            {
                errorProvider1.SetError(textBoxConfLevel, "");
            }

            double value = 0.0;

            if (double.TryParse(textBoxConfLevel.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out value))
            {
                if (value <= 0.50)
                {
                    errorProvider1.SetError(textBoxConfLevel, "Confidence level must be greater than 0.50");
                    bErrors = true;
                }
                else if (value >= 1.0)
                {
                    errorProvider1.SetError(textBoxConfLevel, "Confidence level must be less than 1.00");
                    bErrors = true;
                }
                else
                {
                    ConfCoef = value;
                }
            }
            else
            {
                errorProvider1.SetError(textBoxConfLevel, "Unable to parse entry as a double value");
                bErrors = true;
            }

            if (textBoxTitleStr.Text == "")
            {
                errorProvider2.SetError(textBoxTitleStr, "Enter a title for your graph");
                bErrors = true;
            }
            else
            {
                errorProvider2.SetError(textBoxTitleStr, "");
            }

            if (!bErrors)
            {
                UpdateUserSelection();
                this.Close();
            }
        }

        private void UpdateUserSelection()
        {
            varValTable[VAR.s_TREND_TESTS_THEIL_SEN_TITLE_STRING] = textBoxTitleStr.Text;
            varValTable[VAR.b_TREND_TESTS_THEIL_SEN_TS_LINE] = TS_Line;
            varValTable[VAR.b_TREND_TESTS_THEIL_SEN_OLS_LINE] = OLS_Line;
            varValTable[VAR.d_TREND_TESTS_THEIL_SEN_CONFCOEF] = ConfCoef;
        }
    }
}
