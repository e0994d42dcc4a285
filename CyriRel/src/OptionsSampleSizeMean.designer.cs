
namespace CyriRel
{
    partial class OptionsSampleSizeMean
    {
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider2;
        private System.Windows.Forms.ErrorProvider errorProvider3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxConfCoef;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxStdv;
        private System.Windows.Forms.TextBox textBoxStdv;
        private System.Windows.Forms.GroupBox groupBoxDelta;
        private System.Windows.Forms.TextBox textBoxDelta;
        private double ConfCoef;
        private double Delta;
        private double Stdv;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private VarValTable varValTable = null;
        private GUITYPE guiType = GUITYPE.NONE;

        public OptionsSampleSizeMean(VarValTable varValTable, GUITYPE guiType)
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
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider3 = new System.Windows.Forms.ErrorProvider();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxConfCoef = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxStdv = new System.Windows.Forms.GroupBox();
            this.textBoxStdv = new System.Windows.Forms.TextBox();
            this.groupBoxDelta = new System.Windows.Forms.GroupBox();
            this.textBoxDelta = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxStdv.SuspendLayout();
            this.groupBoxDelta.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // errorProvider3
            // 
            this.errorProvider3.ContainerControl = this;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxConfCoef);
            this.groupBox1.Location = new System.Drawing.Point(16, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 57);
            this.groupBox1.TabIndex = 64;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Confidence Coefficient";
            // 
            // textBoxConfCoef
            // 
            this.textBoxConfCoef.Location = new System.Drawing.Point(66, 26);
            this.textBoxConfCoef.Name = "textBoxConfCoef";
            this.textBoxConfCoef.TabIndex = 0;
            this.textBoxConfCoef.Text = "";
            this.textBoxConfCoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(152, 208);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(64, 23);
            this.buttonCancel.TabIndex = 63;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(48, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(64, 23);
            this.buttonOK.TabIndex = 62;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxStdv
            // 
            this.groupBoxStdv.Controls.Add(this.textBoxStdv);
            this.groupBoxStdv.Location = new System.Drawing.Point(16, 144);
            this.groupBoxStdv.Name = "groupBoxStdv";
            this.groupBoxStdv.Size = new System.Drawing.Size(232, 57);
            this.groupBoxStdv.TabIndex = 61;
            this.groupBoxStdv.TabStop = false;
            this.groupBoxStdv.Text = "Estimate of Standard Deviation";
            // 
            // textBoxStdv
            // 
            this.textBoxStdv.Location = new System.Drawing.Point(66, 26);
            this.textBoxStdv.Name = "textBoxStdv";
            this.textBoxStdv.TabIndex = 0;
            this.textBoxStdv.Text = "";
            this.textBoxStdv.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxDelta
            // 
            this.groupBoxDelta.Controls.Add(this.textBoxDelta);
            this.groupBoxDelta.Location = new System.Drawing.Point(16, 80);
            this.groupBoxDelta.Name = "groupBoxDelta";
            this.groupBoxDelta.Size = new System.Drawing.Size(232, 57);
            this.groupBoxDelta.TabIndex = 60;
            this.groupBoxDelta.TabStop = false;
            this.groupBoxDelta.Text = "Allowable Error Margin in Mean Estimate";
            // 
            // textBoxDelta
            // 
            this.textBoxDelta.Location = new System.Drawing.Point(66, 24);
            this.textBoxDelta.Name = "textBoxDelta";
            this.textBoxDelta.TabIndex = 0;
            this.textBoxDelta.Text = "";
            this.textBoxDelta.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // OptionsSampleSizeMean
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(264, 246);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxStdv);
            this.Controls.Add(this.groupBoxDelta);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsSampleSizeMean";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Estimate Mean Sample Size Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBoxStdv.ResumeLayout(false);
            this.groupBoxDelta.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
