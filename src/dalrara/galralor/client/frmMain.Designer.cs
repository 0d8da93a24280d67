namespace dalrara.galralor.client
{
    partial class frmMain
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
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportClass = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportScore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportClass = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportTotal = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditScore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteNode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteScore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuYearUpgrade = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearClass = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearScore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInitialize = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckUpgrade = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.tvClass = new System.Windows.Forms.TreeView();
            this.dgvScore = new System.Windows.Forms.DataGridView();
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.menuMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScore)).BeginInit();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImport,
            this.mnuExport,
            this.mnuData,
            this.mnuHelp});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(1024, 28);
            this.menuMain.TabIndex = 0;
            // 
            // mnuImport
            // 
            this.mnuImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImportClass,
            this.mnuImportStudent,
            this.mnuImportScore});
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Text = "导入(&I)";
            // 
            // mnuImportClass
            // 
            this.mnuImportClass.Name = "mnuImportClass";
            this.mnuImportClass.Text = "班级";
            this.mnuImportClass.Click += new System.EventHandler(this.mnuImportClass_Click);
            // 
            // mnuImportStudent
            // 
            this.mnuImportStudent.Name = "mnuImportStudent";
            this.mnuImportStudent.Text = "学生";
            this.mnuImportStudent.Click += new System.EventHandler(this.mnuImportStudent_Click);
            // 
            // mnuImportScore
            // 
            this.mnuImportScore.Name = "mnuImportScore";
            this.mnuImportScore.Text = "成绩";
            this.mnuImportScore.Click += new System.EventHandler(this.mnuImportScore_Click);
            // 
            // mnuExport
            // 
            this.mnuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExportClass,
            this.mnuExportStudent,
            this.mnuExportReport,
            this.mnuExportTotal,
            this.mnuExportGrid});
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Text = "导出(&E)";
            // 
            // mnuExportClass
            // 
            this.mnuExportClass.Name = "mnuExportClass";
            this.mnuExportClass.Tag = "SchoolClass";
            this.mnuExportClass.Text = "班级";
            this.mnuExportClass.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuExportStudent
            // 
            this.mnuExportStudent.Name = "mnuExportStudent";
            this.mnuExportStudent.Tag = "Student";
            this.mnuExportStudent.Text = "学生";
            this.mnuExportStudent.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuExportReport
            // 
            this.mnuExportReport.Name = "mnuExportReport";
            this.mnuExportReport.Tag = "ReportScore";
            this.mnuExportReport.Text = "上报成绩";
            this.mnuExportReport.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuExportTotal
            // 
            this.mnuExportTotal.Name = "mnuExportTotal";
            this.mnuExportTotal.Tag = "SchoolTotal";
            this.mnuExportTotal.Text = "总成绩";
            this.mnuExportTotal.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuExportGrid
            // 
            this.mnuExportGrid.Name = "mnuExportGrid";
            this.mnuExportGrid.Tag = "Grid";
            this.mnuExportGrid.Text = "表格";
            this.mnuExportGrid.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuData
            // 
            this.mnuData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditScore,
            this.mnuDelete,
            this.mnuYearUpgrade,
            this.mnuClear,
            this.mnuInitialize});
            this.mnuData.Name = "mnuData";
            this.mnuData.Text = "数据(&D)";
            // 
            // mnuEditScore
            // 
            this.mnuEditScore.Name = "mnuEditScore";
            this.mnuEditScore.Text = "编辑成绩";
            this.mnuEditScore.Click += new System.EventHandler(this.mnuEditScore_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteNode,
            this.mnuDeleteStudent,
            this.mnuDeleteScore});
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Text = "删除";
            // 
            // mnuDeleteNode
            // 
            this.mnuDeleteNode.Name = "mnuDeleteNode";
            this.mnuDeleteNode.Text = "选中的院系或班级";
            this.mnuDeleteNode.Click += new System.EventHandler(this.mnuDeleteNode_Click);
            // 
            // mnuDeleteStudent
            // 
            this.mnuDeleteStudent.Name = "mnuDeleteStudent";
            this.mnuDeleteStudent.Text = "选中的学生";
            this.mnuDeleteStudent.Click += new System.EventHandler(this.mnuDeleteStudent_Click);
            // 
            // mnuDeleteScore
            // 
            this.mnuDeleteScore.Name = "mnuDeleteScore";
            this.mnuDeleteScore.Text = "选中学生的成绩";
            this.mnuDeleteScore.Click += new System.EventHandler(this.mnuDeleteScore_Click);
            // 
            // mnuYearUpgrade
            // 
            this.mnuYearUpgrade.Name = "mnuYearUpgrade";
            this.mnuYearUpgrade.Text = "学年升级";
            this.mnuYearUpgrade.Click += new System.EventHandler(this.mnuYearUpgrade_Click);
            // 
            // mnuClear
            // 
            this.mnuClear.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuClearClass,
            this.mnuClearStudent,
            this.mnuClearScore});
            this.mnuClear.Name = "mnuClear";
            this.mnuClear.Text = "清空";
            // 
            // mnuClearClass
            // 
            this.mnuClearClass.Name = "mnuClearClass";
            this.mnuClearClass.Text = "班级";
            this.mnuClearClass.Click += new System.EventHandler(this.mnuClear_Click);
            // 
            // mnuClearStudent
            // 
            this.mnuClearStudent.Name = "mnuClearStudent";
            this.mnuClearStudent.Text = "学生";
            this.mnuClearStudent.Click += new System.EventHandler(this.mnuClear_Click);
            // 
            // mnuClearScore
            // 
            this.mnuClearScore.Name = "mnuClearScore";
            this.mnuClearScore.Text = "成绩";
            this.mnuClearScore.Click += new System.EventHandler(this.mnuClear_Click);
            // 
            // mnuInitialize
            // 
            this.mnuInitialize.Name = "mnuInitialize";
            this.mnuInitialize.Text = "数据初始化";
            this.mnuInitialize.Click += new System.EventHandler(this.mnuInitialize_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCheckUpgrade});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "帮助(&H)";
            // 
            // mnuCheckUpgrade
            // 
            this.mnuCheckUpgrade.Name = "mnuCheckUpgrade";
            this.mnuCheckUpgrade.Text = "检查更新";
            this.mnuCheckUpgrade.Click += new System.EventHandler(this.mnuCheckUpgrade_Click);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 28);
            this.splitMain.Name = "splitMain";
            this.splitMain.Panel1.Controls.Add(this.tvClass);
            this.splitMain.Panel2.Controls.Add(this.dgvScore);
            this.splitMain.Size = new System.Drawing.Size(1024, 640);
            this.splitMain.SplitterDistance = 240;
            this.splitMain.TabIndex = 1;
            // 
            // tvClass
            // 
            this.tvClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvClass.HideSelection = false;
            this.tvClass.Name = "tvClass";
            this.tvClass.TabIndex = 0;
            this.tvClass.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvClass_AfterSelect);
            // 
            // dgvScore
            // 
            this.dgvScore.AllowUserToAddRows = false;
            this.dgvScore.AllowUserToDeleteRows = false;
            this.dgvScore.AutoGenerateColumns = false;
            this.dgvScore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvScore.Name = "dgvScore";
            this.dgvScore.ReadOnly = true;
            this.dgvScore.RowHeadersWidth = 24;
            this.dgvScore.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvScore.TabIndex = 0;
            this.dgvScore.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvScore_CellDoubleClick);
            this.dgvScore.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvScore_ColumnWidthChanged);
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.Filter = "Excel文件(*.xls,*.xlsx)|*.xls;*.xlsx";
            this.dlgOpenFile.Title = "打开导入文件";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 668);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "学生体质健康测试";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvScore)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem mnuImportClass;
        private System.Windows.Forms.ToolStripMenuItem mnuImportStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuImportScore;
        private System.Windows.Forms.ToolStripMenuItem mnuExport;
        private System.Windows.Forms.ToolStripMenuItem mnuExportClass;
        private System.Windows.Forms.ToolStripMenuItem mnuExportStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuExportReport;
        private System.Windows.Forms.ToolStripMenuItem mnuExportTotal;
        private System.Windows.Forms.ToolStripMenuItem mnuExportGrid;
        private System.Windows.Forms.ToolStripMenuItem mnuData;
        private System.Windows.Forms.ToolStripMenuItem mnuEditScore;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteNode;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteScore;
        private System.Windows.Forms.ToolStripMenuItem mnuYearUpgrade;
        private System.Windows.Forms.ToolStripMenuItem mnuClear;
        private System.Windows.Forms.ToolStripMenuItem mnuClearClass;
        private System.Windows.Forms.ToolStripMenuItem mnuClearStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuClearScore;
        private System.Windows.Forms.ToolStripMenuItem mnuInitialize;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckUpgrade;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.TreeView tvClass;
        private System.Windows.Forms.DataGridView dgvScore;
        private System.Windows.Forms.OpenFileDialog dlgOpenFile;
    }
}
