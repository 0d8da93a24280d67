/*
 * Writes one of five kinds of data to an .xlsx file the user picks, then opens that file with its
 * associated program. Before the form is shown, the caller sets ExportType, which picks the tip
 * text and whether the "only students with scores" box appears, and for the Grid kind also sets
 * GridData. The export button checks the path, removes any existing file, locks the button and
 * shows a wait cursor, and calls doExport. doExport hands off to a method that either reads the
 * SQLite database or uses GridData, passes the first table to ExcelExport under a config key, and
 * then starts the file. While the button is disabled, the form will not close.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Diagnostics;
using System.Data.OleDb;
using System.IO;
using Wish.Utility;
using Wish.IO;
using dalrara.galralor.client.Classes;

namespace dalrara.galralor.client.IO
{
    public partial class frmExport : Form
    {
        /// <summary>
        /// ReportScore is the starting value, but a field initializer does not run the ExportType
        /// setter. Until the property is assigned, cbHasScore stays hidden and labTip keeps its
        /// designer text, so callers need to set ExportType even to get ReportScore.
        /// </summary>
        ExportType _ExportType = ExportType.ReportScore;
      
        public frmExport()
        {
            InitializeComponent();

            Win32Utility.SetCueText(txtFile, "请点击右侧按钮选择要保存的文件名");
        }

        /// <summary>
        /// The setter only ever makes cbHasScore visible and never hides it. Once ReportScore or
        /// SchoolTotal has been assigned, the box stays shown on this form instance even if the
        /// type is changed later.
        /// </summary>
        public ExportType ExportType
        {
            get { return _ExportType; }
            set 
            { 
                _ExportType = value;
                // A value with no case here leaves labTip unchanged.
                switch (_ExportType)
                {
                    case ExportType.SchoolClass:
                        labTip.Text = "在此导出教育部体质健康测试平台上报资料中所需的学校班级信息。";
                        break;
                    case ExportType.Student:
                        labTip.Text = "在此导出教育部体质健康测试平台上报资料中所需的学生基本信息。";
                        break;
                    case ExportType.ReportScore:
                        cbHasScore.Visible = true;
                        labTip.Text = "在此导出教育部体质健康测试平台上报资料中所需的测试结果信息。";
                        break;
                    case ExportType.SchoolTotal:
                        cbHasScore.Visible = true;
                        labTip.Text = "在此导出学生的测试成绩以及测试总分。";
                        break;
                    case ExportType.Grid:
                        labTip.Text = "在此将表格中的数据导出到Excel中。";
                        break;
                    
                }
            }
        }

        /// <summary>
        /// GridData is read only by ExportGrid and is passed to ExcelExport as it stands, so it has
        /// to be assigned before exporting with ExportType.Grid.
        /// </summary>
        DataTable _GridData;
        public DataTable GridData
        {
            get { return _GridData; }
            set { _GridData = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (dlgExport.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                txtFile.Text = dlgExport.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // GetExtension keeps the dot, so "D:\out\a.XLSX" gives ".XLSX" and passes this
            // case-insensitive test. "a.xls" gives ".xls" and is rejected, and an empty box gives
            // an empty extension and is also rejected here.
            if (!System.IO.Path.GetExtension(txtFile.Text).EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show(this, "请选择有效的Excel文件保存导出数据.", "导出", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Any existing file at the path is deleted before a new one is written. If the delete
            // throws, the exception leaves this handler before the button is disabled.
            if (System.IO.File.Exists(txtFile.Text))
            {
                System.IO.File.Delete(txtFile.Text);
            }
            else if (string.IsNullOrEmpty(txtFile.Text.Trim()))
            {
                MessageBox.Show(this, "请选择需要保存的文件.", "导出", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The disabled button also acts as the flag frmExport_FormClosing reads to refuse
            // closing. The finally block turns it back on and resets the cursor even if the export
            // throws.
            btnExport.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                doExport(txtFile.Text.Trim());
            }
            finally
            {
                this.Cursor = Cursors.Default;
                btnExport.Enabled = true;
            }
        }

        private void doExport(string fileName)
        {
            switch (_ExportType)
            {
                case ExportType.SchoolClass:
                    ExportClass(fileName);
                    break;
                case ExportType.Student:
                    ExportStudent(fileName);
                    break;
                case ExportType.ReportScore:
                    ExportReportScore(fileName);
                    break;
                case ExportType.SchoolTotal:
                    ExportSchoolTotal(fileName);
                    break;
                case ExportType.Grid:
                    ExportGrid(fileName);
                    break;
            }
            // This line runs only if the chosen export method returned without throwing. On a form
            // shown modally, setting DialogResult closes it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void ExportGrid(string fileName)
        {
            ExcelExport export = new ExcelExport { ConfigKey = "Grid" };
            export.Export(_GridData, fileName);
            // Process.Start on a file path opens it with the program associated with .xlsx.
            Process.Start(fileName);
        }

        private void ExportSchoolTotal(string fileName)
        {
            using (SQLiteAccess cn = new SQLiteAccess())
            {
                using (SQLiteCommand cmd = cn.CreateTextCommand())
                {
                    // Both queries return the same columns from View_SchoolTotal, including Score
                    // and ScoreGrade, sorted by ClassCode. When the box is checked, rows whose
                    // Score is null or zero are dropped; a row with Score 0 is excluded, while one
                    // with 0.5 is kept.
                    if (cbHasScore.Checked)
                        cmd.CommandText ="select Grade,ClassCode,ClassName,Code,NationCode,RealName,Sex,Birthday,StudentSource,IDCode,Hometown,Height,Weight,Lung,M50,Jump,QianQu,M800,M1000,YWQZ,YTXS,LeftEye,RightEye,LeftEyeQ,RightEyeQ,LeftEyeC,RightEyeC,Score,ScoreGrade from View_SchoolTotal Where Score is not null and Score>0 Order By ClassCode";
                    else
                        cmd.CommandText = "select Grade,ClassCode,ClassName,Code,NationCode,RealName,Sex,Birthday,StudentSource,IDCode,Hometown,Height,Weight,Lung,M50,Jump,QianQu,M800,M1000,YWQZ,YTXS,LeftEye,RightEye,LeftEyeQ,RightEyeQ,LeftEyeC,RightEyeC,Score,ScoreGrade from View_SchoolTotal Order By ClassCode";
                    using (DataSet ds = new DataSet())
                    {
                        using (SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd))
                        {
                            // Fill puts the single result set in ds.Tables[0]. With no matching
                            // rows, that table still holds the columns and is passed on with no
                            // data rows.
                            adp.Fill(ds);
                            ExcelExport export = new ExcelExport { ConfigKey = "TotalScore" };
                            export.Export(ds.Tables[0], fileName);
                            Process.Start(fileName);
                        }
                    }
                }
            }
        }

        private void ExportReportScore(string fileName)
        {
            using (SQLiteAccess cn = new SQLiteAccess())
            {
                using (SQLiteCommand cmd = cn.CreateTextCommand())
                {
                    // The columns are those of the SchoolTotal export without Score and
                    // ScoreGrade. The filter still uses the Score column of View_ReportScore even
                    // though Score is not selected.
                    if (cbHasScore.Checked)
                        cmd.CommandText = "select Grade,ClassCode,ClassName,Code,NationCode,RealName,Sex,Birthday,StudentSource,IDCode,Hometown,Height,Weight,Lung,M50,Jump,QianQu,M800,M1000,YWQZ,YTXS,LeftEye,RightEye,LeftEyeQ,RightEyeQ,LeftEyeC,RightEyeC from View_ReportScore Where Score is not null and Score>0 Order By ClassCode";
                    else
                        cmd.CommandText = "select Grade,ClassCode,ClassName,Code,NationCode,RealName,Sex,Birthday,StudentSource,IDCode,Hometown,Height,Weight,Lung,M50,Jump,QianQu,M800,M1000,YWQZ,YTXS,LeftEye,RightEye,LeftEyeQ,RightEyeQ,LeftEyeC,RightEyeC from View_ReportScore Order By ClassCode";
                    using (DataSet ds = new DataSet())
                    {
                        using (SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd))
                        {
                            adp.Fill(ds);
                            ExcelExport export = new ExcelExport { ConfigKey = "ReportScore" };
                            export.Export(ds.Tables[0], fileName);
                            Process.Start(fileName);
                        }
                    }
                }
            }
        }

        private void ExportStudent(string fileName)
        {
            using (SQLiteAccess cn = new SQLiteAccess())
            {
                using (SQLiteCommand cmd = cn.CreateTextCommand())
                {
                    // This query has no score filter, so cbHasScore has no effect on the student
                    // export.
                    cmd.CommandText = "select ClassCode,ClassName,Code,NationCode,RealName,Sex,Birthday,StudentSource,IDCode,Hometown from View_StudentForExport Order By ClassCode";
                    using (DataSet ds = new DataSet())
                    {
                        using (SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd))
                        {
                            adp.Fill(ds);
                            ExcelExport export = new ExcelExport { ConfigKey = "Student" };
                            export.Export(ds.Tables[0], fileName);
                            Process.Start(fileName);
                        }
                    }
                }
            }
        }

        private void ExportClass(string fileName)
        {
            using (SQLiteAccess cn = new SQLiteAccess())
            {
                using (SQLiteCommand cmd = cn.CreateTextCommand())
                {
                    // Rows whose ParentCode is '00' are left out, and the rest are sorted by Grade
                    // and then Code.
                    cmd.CommandText = "select Grade, Code, ClassName from SchoolClass where ParentCode <> '00' Order By Grade,Code";
                    using (DataSet ds = new DataSet())
                    {
                        using (SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd))
                        {
                            adp.Fill(ds);
                            ExcelExport export = new ExcelExport { ConfigKey= "SchoolClass" };
                            export.Export(ds.Tables[0], fileName);
                            Process.Start(fileName);
                        }
                    }
                }
            }
        }

        private void frmExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close whenever btnExport is disabled blocks the window from closing
            // while btnExport_Click is between its disable and its finally block.
            e.Cancel = !btnExport.Enabled;
        }
    }
}
