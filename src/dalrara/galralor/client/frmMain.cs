/*
 * Shows a tree of grades, academies and classes beside a read-only score grid and runs data
 * commands against SysGlobal.gDB. Selecting a node calls LoadGrid, which rebuilds the columns from
 * that grade's column settings and binds its scores. Each data-changing command ends with
 * ReloadData, which rebuilds the tree, reselects the old node by full path and reloads the grid.
 * mLoading stops widths set during a rebuild from being saved, and mGrade ties saved widths to the
 * grade the columns came from.
 */
using System;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using dalrara.galralor.client.Classes;
using dalrara.galralor.client.IO;
using Wish.IO;
using Wish.Utility;

namespace dalrara.galralor.client
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// 当前表格列设置所属的年级,根节点为0
        /// </summary>
        private byte mGrade;
        /// <summary>
        /// 加载表格时列宽的变化不保存
        /// </summary>
        private bool mLoading;

        public frmMain()
        {
            InitializeComponent();
            StaticFunc.GridDoubleBuffered(dgvScore, true);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = string.Format("{0} - {1}", SysGlobal.gSchoolName, this.Text);
            ReloadData();
        }

        /// <summary>
        /// 重新加载班级树和表格,并尽量保持原来选中的节点
        /// </summary>
        private void ReloadData()
        {
            // Only the path text is kept, so the matching node can be found in the tree
            // LoadSchoolClass rebuilds.
            string path = tvClass.SelectedNode == null ? null : tvClass.SelectedNode.FullPath;
            SysGlobal.gDB.LoadSchoolClass(tvClass);
            // The rebuilt tree needs at least one root node, since Nodes[0] is the fallback when
            // the old path is null or no longer found.
            tvClass.SelectedNode = FindNode(tvClass.Nodes, path) ?? tvClass.Nodes[0];
            LoadGrid();
        }

        /// <summary>
        /// Depth-first search returning the first node whose FullPath equals path; a null path
        /// matches none.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                    return node;
                TreeNode sub = FindNode(node.Nodes, path);
                if (sub != null)
                    return sub;
            }
            return null;
        }

        /// <summary>
        /// 按选中的节点加载表格:根节点为全部学生,G为年级,A为年级下的院系,C为班级
        /// </summary>
        private void LoadGrid()
        {
            TreeNode node = tvClass.SelectedNode;
            // Every node's Tag must be non-null here and in the loop below; no selection uses * as
            // the tag.
            string tag = node == null ? "*" : node.Tag.ToString();
            TreeNode gradeNode = node;
            // Climbs to the nearest ancestor tagged G; the text after G is the grade, e.g. tag G3
            // gives grade 3, and byte.Parse throws unless it is a whole number from 0 to 255. With
            // no G ancestor the grade is 0.
            while (gradeNode != null && !gradeNode.Tag.ToString().StartsWith("G"))
                gradeNode = gradeNode.Parent;
            byte grade = gradeNode == null ? (byte)0 : byte.Parse(gradeNode.Tag.ToString().Substring(1));
            // Only a grade node gets a filter such as gradeval=3; academy and class nodes pass an
            // empty filter, so only tag and grade reach LoadTestScore.
            string keyfilter = tag.StartsWith("G") ? "gradeval=" + grade : "";
            string fields = "";
            ColumnSetInfo[] infos = SysGlobal.gDB.GetColumnSetInfo(grade, ref fields);
            // Rebuilding the columns and rebinding can raise ColumnWidthChanged; the flag makes
            // that handler skip those events, and finally clears it even when loading throws.
            mLoading = true;
            try
            {
                dgvScore.DataSource = null;
                dgvScore.Columns.Clear();
                foreach (ColumnSetInfo info in infos)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name = info.FieldName;
                    // AutoGenerateColumns is off in the designer, so only fields with a
                    // ColumnSetInfo entry get a column.
                    col.DataPropertyName = info.FieldName;
                    col.HeaderText = info.ColumnName;
                    col.Width = info.ColumnWidth;
                    col.Frozen = info.Frozen;
                    dgvScore.Columns.Add(col);
                }
                // Set together with the columns so later width saves go to the grade these columns
                // were built from.
                mGrade = grade;
                dgvScore.DataSource = SysGlobal.gDB.LoadTestScore(tag, keyfilter, grade);
            }
            finally
            {
                mLoading = false;
            }
        }

        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LoadGrid();
        }

        private void dgvScore_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (mLoading)
                return;
            // Saves just the field name and new width under mGrade; the width is cast to short to
            // fit ColumnWidth.
            SysGlobal.gDB.StoreColumnWidth(mGrade, new ColumnSetInfo[] { new ColumnSetInfo { FieldName = e.Column.DataPropertyName, ColumnWidth = (short)e.Column.Width } });
        }

        private string SelectedStudentCode()
        {
            // Null when there is no current row or it is not a DataRowView; the bound data must
            // have a Code column.
            DataRowView row = dgvScore.CurrentRow == null ? null : dgvScore.CurrentRow.DataBoundItem as DataRowView;
            return row == null ? null : row["Code"].ToString();
        }

        private void ShowInfo(string text)
        {
            MessageBox.Show(this, text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private bool Ask(string question)
        {
            return MessageBox.Show(this, question, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        #region 导入
        private void mnuImportClass_Click(object sender, EventArgs e)
        {
            using (frmImportClass frm = new frmImportClass())
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                    ReloadData();
            }
        }

        private void mnuImportStudent_Click(object sender, EventArgs e)
        {
            if (dlgOpenFile.ShowDialog(this) == DialogResult.OK)
                ImportExcel(dlgOpenFile.FileName, "CheckStudent", "ImportStudent");
        }

        private void mnuImportScore_Click(object sender, EventArgs e)
        {
            if (dlgOpenFile.ShowDialog(this) == DialogResult.OK)
                ImportExcel(dlgOpenFile.FileName, "CheckScore", "ImportScore");
        }

        /// <summary>
        /// 检查并导入Excel,出错时在错误窗口中显示原因
        /// </summary>
        internal bool ImportExcel(string file, string procedure, string settingKey)
        {
            ExcelCheckStorage checker = new ExcelCheckStorage(file);
            checker.CheckStoreProcedure = procedure;
            // The inputCheck config section must be an InputCheckCollection or the cast throws; a
            // missing section becomes null.
            checker.CheckCollection = (InputCheckCollection)ConfigurationManager.GetSection("inputCheck");
            // The wait cursor is restored in finally so an exception from CheckExcel cannot leave
            // it set.
            this.Cursor = Cursors.WaitCursor;
            bool imported;
            try
            {
                imported = checker.CheckExcel(settingKey);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            if (!imported)
            {
                // Show returns at once, so the error window stays open while this method returns
                // false and nothing is reloaded.
                frmHtmlError frm = new frmHtmlError();
                frm.SetErrorInfo(checker.LastError);
                frm.Show();
                return false;
            }
            ShowInfo("恭喜，数据已成功导入!");
            ReloadData();
            return true;
        }
        #endregion

        private void mnuExport_Click(object sender, EventArgs e)
        {
            using (frmExport frm = new frmExport())
            {
                // The clicked item's Tag must name an ExportType member, e.g. Tag ReportScore
                // gives ExportType.ReportScore; any other text makes Enum.Parse throw.
                frm.ExportType = (ExportType)Enum.Parse(typeof(ExportType), ((ToolStripItem)sender).Tag.ToString());
                // Only the Grid export gets data: the grid's source as a DataTable, or null if it
                // is bound to another type.
                if (frm.ExportType == ExportType.Grid)
                    frm.GridData = dgvScore.DataSource as DataTable;
                frm.ShowDialog(this);
            }
        }

        #region 编辑与删除
        private void EditScore(string studentCode)
        {
            // Shared by the menu and double-click; an empty code prompts instead of opening the
            // dialog.
            if (string.IsNullOrEmpty(studentCode))
            {
                ShowInfo("请先在表格中选择学生。");
                return;
            }
            using (frmEditScore frm = new frmEditScore())
            {
                frm.StudentCode = studentCode;
                if (frm.ShowDialog(this) == DialogResult.OK)
                    ReloadData();
            }
        }

        private void mnuEditScore_Click(object sender, EventArgs e)
        {
            EditScore(SelectedStudentCode());
        }

        private void dgvScore_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header double-click, which is ignored.
            if (e.RowIndex >= 0)
                EditScore(SelectedStudentCode());
        }

        private void mnuDeleteNode_Click(object sender, EventArgs e)
        {
            TreeNode node = tvClass.SelectedNode;
            // No selection gives an empty tag, which falls through to the prompt in the last
            // branch.
            string tag = node == null ? "" : node.Tag.ToString();
            // The code after the A or C prefix is the key, e.g. tag C1203 removes class 1203;
            // non-empty text from the removal check replaces the default question.
            if (tag.StartsWith("A"))
            {
                string check = SysGlobal.gDB.AcademyRemoveCheck(tag.Substring(1));
                if (Ask(string.IsNullOrEmpty(check) ? "确定删除院系" + node.Text + "吗？" : check))
                {
                    SysGlobal.gDB.RemoveAcademy(tag.Substring(1));
                    ReloadData();
                }
            }
            else if (tag.StartsWith("C"))
            {
                string check = SysGlobal.gDB.ClassRemoveCheck(tag.Substring(1));
                if (Ask(string.IsNullOrEmpty(check) ? "确定删除班级" + node.Text + "吗？" : check))
                {
                    SysGlobal.gDB.RemoveClass(tag.Substring(1));
                    ReloadData();
                }
            }
            else
            {
                ShowInfo("请先在左侧选择要删除的院系或班级。");
            }
        }

        private void mnuDeleteStudent_Click(object sender, EventArgs e)
        {
            string code = SelectedStudentCode();
            if (string.IsNullOrEmpty(code))
            {
                ShowInfo("请先在表格中选择学生。");
                return;
            }
            if (Ask("删除学生" + code + "将同时删除其成绩，是否继续？"))
            {
                SysGlobal.gDB.RemoveStudent(code);
                ReloadData();
            }
        }

        private void mnuDeleteScore_Click(object sender, EventArgs e)
        {
            string code = SelectedStudentCode();
            // Both a selected student and existing scores are required; either missing shows the
            // same prompt.
            if (string.IsNullOrEmpty(code) || !SysGlobal.gDB.StudentHasScore(code))
            {
                ShowInfo("请先在表格中选择有成绩的学生。");
                return;
            }
            if (Ask("确定删除学生" + code + "的成绩吗？"))
            {
                SysGlobal.gDB.DelStudentScore(code);
                ReloadData();
            }
        }
        #endregion

        #region 数据维护
        private void mnuYearUpgrade_Click(object sender, EventArgs e)
        {
            if (Ask("学年升级将所有班级升高一个年级，并删除已毕业的班级及其学生，是否继续？"))
            {
                SysGlobal.gDB.YearUpgrade();
                ReloadData();
            }
        }

        private void mnuClear_Click(object sender, EventArgs e)
        {
            // One handler serves all three clear items; the question uses the clicked item's Text.
            if (!Ask("确定清空所有" + ((ToolStripItem)sender).Text + "数据吗？清空后无法恢复。"))
                return;
            bool cleared;
            // Sender identity picks the table; any item other than class or student clears scores.
            if (sender == mnuClearClass)
                cleared = SysGlobal.gDB.ClearClass();
            else if (sender == mnuClearStudent)
                cleared = SysGlobal.gDB.ClearStudent();
            else
                cleared = SysGlobal.gDB.ClearScore();
            if (!cleared)
                ShowInfo("清空数据失败。");
            // Runs whether or not clearing succeeded.
            ReloadData();
        }

        private void mnuInitialize_Click(object sender, EventArgs e)
        {
            // DataInitialized only changes the wording; initialization runs on Yes either way.
            string question = SysGlobal.gDB.DataInitialized
                ? "数据已经初始化过，再次初始化将删除所有院系、班级、学生及成绩，是否继续？"
                : "数据初始化将删除所有院系、班级、学生及成绩，是否继续？";
            if (Ask(question))
            {
                if (!SysGlobal.gDB.DataInitialize())
                    ShowInfo("数据初始化失败。");
                ReloadData();
            }
        }
        #endregion

        private void mnuCheckUpgrade_Click(object sender, EventArgs e)
        {
            bool ready;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                ready = new UpgradeChecker().Check();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            // A true result means an update is ready; Program.Main runs UpgradeExecutor after this
            // window closes.
            ShowInfo(ready ? "更新已下载，将在退出程序时进行更新。" : "当前已是最新版本。");
        }
    }
}
