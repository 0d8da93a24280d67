namespace dalrara.galralor.client.IO
{
    partial class frmImportClass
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
            this.btnSync = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labTemp = new System.Windows.Forms.LinkLabel();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // btnSync
            // 
            this.btnSync.Location = new System.Drawing.Point(12, 176);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(185, 35);
            this.btnSync.TabIndex = 0;
            this.btnSync.Text = "从服务器同步到本地(&Y)";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Visible = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(433, 122);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(57, 28);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(20, 124);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(407, 25);
            this.txtFile.TabIndex = 2;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(362, 176);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(128, 35);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "开始导入(&I)";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(203, 182);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(87, 23);
            this.pbProgress.TabIndex = 4;
            this.pbProgress.Visible = false;
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.Filter = "Excel文件(*.xls,*.xlsx)|*.xls;*.xlsx";
            this.dlgOpenFile.Title = "打开导入文件";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label1.Location = new System.Drawing.Point(7, 162);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(500, 1);
            this.label1.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(17, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(473, 41);
            this.label2.TabIndex = 6;
            this.label2.Text = "在此导入班级资料，请点击下面的链接，下载导入模板。根据模板的填写要求填写后导入。";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // labTemp
            // 
            this.labTemp.AutoSize = true;
            this.labTemp.Location = new System.Drawing.Point(17, 77);
            this.labTemp.Name = "labTemp";
            this.labTemp.Size = new System.Drawing.Size(97, 15);
            this.labTemp.TabIndex = 7;
            this.labTemp.TabStop = true;
            this.labTemp.Text = "班级导入模板";
            this.labTemp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labTemp_LinkClicked);
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "xlsx";
            this.dlgSave.Filter = "Excel模板文件(*.xlsx)|*.xlsx";
            // 
            // frmImportClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 234);
            this.Controls.Add(this.labTemp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnSync);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportClass";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导入班级信息";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.OpenFileDialog dlgOpenFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel labTemp;
        private System.Windows.Forms.SaveFileDialog dlgSave;
    }
}
