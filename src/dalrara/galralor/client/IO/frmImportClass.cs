/*
 * Imports class records from an Excel file the user picks, and offers a template to fill in. The
 * import button first checks that the file exists and can be opened for reading. It then locks the
 * path controls, shows the progress bar and a wait cursor, and hands the file to ExcelCheckStorage
 * configured with a temp-table prefix and a check procedure name. If the check fails, LastError is
 * shown in an frmHtmlError window; if it succeeds, a message is shown and the dialog returns OK.
 * The template link copies the bundled workbook from the Template folder under the application
 * directory to a path the user chooses and opens it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Wish.Utility;
using Wish.IO;

namespace dalrara.galralor.client.IO
{
    public partial class frmImportClass : Form
    {
        public frmImportClass()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (dlgOpenFile.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                txtFile.Text = dlgOpenFile.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Both an empty box and a path that does not exist lead to the same prompt, and
            // nothing is imported.
            if (string.IsNullOrEmpty(txtFile.Text) || !System.IO.File.Exists(txtFile.Text))
            {
                MessageBox.Show(this, "请选择需要导入的Excel文件.", "导入", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Opening with FileShare.Read fails with an IOException when another process holds
                // the file for writing, such as while it is open in Excel. Other failures show
                // their own message.
                FileStream fs = new FileStream(txtFile.Text, FileMode.Open, FileAccess.Read, FileShare.Read);
                fs.Dispose();
            }
            catch (IOException)
            {
                MessageBox.Show(this, "其他程序已经打开这个文件,请关闭程序后使用此文件", "导入", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            catch (Exception E)
            {
                MessageBox.Show(this, E.Message, "导入", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            txtFile.Enabled = false;
            btnBrowse.Enabled = false;

            pbProgress.Value = 0;
            pbProgress.Visible = true;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // TempTablePrefix and CheckStoreProcedure are set on the checker before CheckExcel
                // runs, and CheckExcel receives "ImportClass" as its argument.
                ExcelCheckStorage checker = new ExcelCheckStorage(txtFile.Text);
                checker.TempTablePrefix = "_tmp_class";
                checker.CheckStoreProcedure = "CheckClass";
                if (!checker.CheckExcel("ImportClass"))
                {
                    // The error window is opened with Show, so it is modeless. The return keeps
                    // this dialog open, and the finally block turns the path controls back on so
                    // the user can choose a corrected file.
                    frmHtmlError frm = new frmHtmlError();
                    frm.SetErrorInfo(checker.LastError);
                    frm.Show();
                    return;
                }
                MessageBox.Show(this, "恭喜，数据已成功导入!", "导入", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult to OK closes the dialog when it was shown modally, which
                // tells the caller that the import succeeded.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            finally
            {
                pbProgress.Visible = false;
                btnBrowse.Enabled = true;
                txtFile.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void labTemp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Copies the bundled template over any existing file at the chosen path. A missing
                // template or a target held by another program shows the error message.
                try
                {
                    File.Copy(Path.Combine(Application.StartupPath,"Template\\班级导入模板.xlsx"), dlgSave.FileName, true);
                    Process.Start(dlgSave.FileName);
                }
                catch (Exception E)
                {
                    MessageBox.Show(this, E.Message, "导入", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }
    }
}
