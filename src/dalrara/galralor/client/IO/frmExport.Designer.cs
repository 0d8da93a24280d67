namespace dalrara.galralor.client.IO
{
    partial class frmExport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.dlgExport = new System.Windows.Forms.SaveFileDialog();
            this.labTip = new System.Windows.Forms.Label();
            this.cbHasScore = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(48, 68);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(362, 25);
            this.txtFile.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(348, 112);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(128, 35);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "导出(&E)";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(419, 66);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(57, 28);
            this.btnBrowse.TabIndex = 0;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // dlgExport
            // 
            this.dlgExport.DefaultExt = "xlsx";
            this.dlgExport.Filter = "Excel导出文件(*.xlsx)|*.xlsx";
            // 
            // labTip
            // 
            this.labTip.Location = new System.Drawing.Point(45, 19);
            this.labTip.Name = "labTip";
            this.labTip.Size = new System.Drawing.Size(431, 44);
            this.labTip.TabIndex = 6;
            this.labTip.Text = "label1";
            // 
            // cbHasScore
            // 
            this.cbHasScore.AutoSize = true;
            this.cbHasScore.Location = new System.Drawing.Point(48, 117);
            this.cbHasScore.Name = "cbHasScore";
            this.cbHasScore.Size = new System.Drawing.Size(164, 19);
            this.cbHasScore.TabIndex = 7;
            this.cbHasScore.Text = "仅导出有成绩的学生";
            this.cbHasScore.UseVisualStyleBackColor = true;
            this.cbHasScore.Visible = false;
            // 
            // frmExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 162);
            this.Controls.Add(this.cbHasScore);
            this.Controls.Add(this.labTip);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据导出";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExport_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.SaveFileDialog dlgExport;
        private System.Windows.Forms.Label labTip;
        private System.Windows.Forms.CheckBox cbHasScore;
    }
}
