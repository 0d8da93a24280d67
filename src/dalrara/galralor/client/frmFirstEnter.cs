/*
 * Records which school uses the software the first time it runs, from either a typed school name
 * or an 8-character registration code. The two radio buttons decide which text box is editable.
 * The OK handler checks the chosen input, asks the remote service through HttpClientUtils to
 * validate it, and confirms with the user. It then calls StoreSchoolName and closes the dialog
 * with DialogResult.OK. StoreSchoolName upserts rows in the SysSettings table, copies the values
 * into SysGlobal, and sets FirstEnter to '0'.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wish.Utility;
using System.Data.SQLite;

namespace dalrara.galralor.client
{
    public class frmFirstEnter : Form
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox txtSchoolName;
        private TextBox txtRegisteCode;
        private RadioButton rbSchoolName;
        private RadioButton rbRegisteCode;
        private Button btnCancel;
        private Button btnOK;
        private Label label3;

        public frmFirstEnter()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The code box is enabled only while its radio button is checked, and the caret moves to
        /// the end so any text already typed can be continued; the school-name handler below does
        /// the same for its box.
        /// </summary>
        private void rbRegisteCode_CheckedChanged(object sender, EventArgs e)
        {
            txtRegisteCode.Enabled = rbRegisteCode.Checked;
            if (txtRegisteCode.Enabled)
            {
                txtRegisteCode.Focus();
                txtRegisteCode.SelectionStart = txtRegisteCode.Text.Length;
            }
        }

        private void rbSchoolName_CheckedChanged(object sender, EventArgs e)
        {
            txtSchoolName.Enabled = rbSchoolName.Checked;
            if (txtSchoolName.Enabled)
            {
                txtSchoolName.Focus();
                txtSchoolName.SelectionStart = txtSchoolName.Text.Length;
            }
        }

        /// <summary>
        /// A null reply from GetWebMethod is shown as a server error. Answering No at the
        /// confirmation leaves the dialog open with nothing stored.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbSchoolName.Checked) //用学校名称
            {
                if (string.IsNullOrEmpty(txtSchoolName.Text.Trim()))
                {
                    MessageBox.Show(this, "请输入有效的学校名称!", "学校", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtSchoolName.Focus();
                    txtSchoolName.SelectionStart = txtSchoolName.Text.Length;
                    return;
                }

                // The trimmed name goes through CustomEncrypt before it is appended as the sl
                // query parameter. Only a negative Code counts as a rejection, so zero or any
                // positive Code is accepted.
                RegNameResult mCheckSchool = HttpClientUtils.GetWebMethod<RegNameResult>(HttpClientUtils.BuildRemoteUrl("?action=checkschool&sl=" + HttpClientUtils.CustomEncrypt(txtSchoolName.Text.Trim()), false));
                if (mCheckSchool != null)
                {
                    if (mCheckSchool.Code < 0)
                    {
                        MessageBox.Show(this, mCheckSchool.Msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Only Yes saves the name and sets DialogResult, which closes the modal
                    // dialog.
                    if (MessageBox.Show(this, string.Format("再次确认输入的学校名称是否正确，一旦保存将无法再修改。\n\n学校名称:{0}", txtSchoolName.Text.Trim()), "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        StoreSchoolName(txtSchoolName.Text.Trim());
                        DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    MessageBox.Show(this, "服务器异常错误。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else// 用注册码
            {
                // The trimmed code must be exactly 8 characters. Because MaxLength is 8, input
                // with a leading space such as " ABCD123" trims to 7 characters and is rejected.
                if (txtRegisteCode.Text.Trim().Length != 8)
                {
                    MessageBox.Show(this, "请输入有效的注册码.", "注册", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtRegisteCode.Focus();
                    txtRegisteCode.SelectionStart = txtRegisteCode.Text.Length;
                    return;
                }
                RegCodeResult mCheckSchool = HttpClientUtils.GetWebMethod<RegCodeResult>(HttpClientUtils.BuildRemoteUrl("?action=inputregiste&code=" + HttpClientUtils.CustomEncrypt(txtRegisteCode.Text.Trim()), false));
                if (mCheckSchool != null)
                {
                    // Unlike the name branch, only Code 0 means success here, and the school name
                    // that is confirmed and stored comes from the server reply, not from the user.
                    if (mCheckSchool.Code == 0)
                    {
                        if (MessageBox.Show(this, string.Format("再次确认输入的学校名称是否正确，一旦保存将无法再修改。\n\n学校名称:{0}", mCheckSchool.Name), "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            StoreSchoolName(mCheckSchool.Name,txtRegisteCode.Text.Trim());
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, mCheckSchool.Msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(this, "服务器异常错误。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

        }

        /// <summary>
        /// Each key is upserted by first counting its rows and then choosing UPDATE or INSERT. One
        /// command object is reused, so its parameters are cleared between keys. An empty regCode,
        /// the default used by the name path, skips the RegisteKey step.
        /// </summary>
        private void StoreSchoolName(string school,string regCode="")
        {
            using (SQLiteAccess db = new SQLiteAccess())
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                cmd.CommandText = "select count(*) from SysSettings Where SettingKey='SchoolName'";
                if ((long)cmd.ExecuteScalar() > 0)
                {
                    cmd.CommandText = "Update SysSettings Set SettingValue=@School Where SettingKey='SchoolName'";
                }
                else
                {
                    cmd.CommandText = "Insert Into SysSettings(SettingKey,SettingValue) Values('SchoolName',@School)";
                }
                cmd.Parameters.AddWithValue("@School", school);
                cmd.ExecuteNonQuery();
                // SysGlobal.gSchoolName keeps the saved value in memory.
                SysGlobal.gSchoolName = school;
                cmd.Parameters.Clear();

                if (!string.IsNullOrEmpty(regCode))
                {
                    cmd.CommandText = "select count(*) from SysSettings Where SettingKey='RegisteKey'";
                    if ((long)cmd.ExecuteScalar() > 0)
                    {
                        cmd.CommandText = "Update SysSettings Set SettingValue=@Key Where SettingKey='RegisteKey'";
                    }
                    else
                    {
                        cmd.CommandText = "Insert Into SysSettings(SettingKey,SettingValue) Values('RegisteKey',@Key)";
                    }
                    cmd.Parameters.AddWithValue("@Key", regCode);
                    cmd.ExecuteNonQuery();
                    SysGlobal.gSerialKey = regCode;
                }
                cmd.Parameters.Clear();

                // FirstEnter is written last, so if an earlier statement throws, it keeps its
                // previous value.
                cmd.CommandText = "select count(*) from SysSettings Where SettingKey='FirstEnter'";
                if ((long)cmd.ExecuteScalar() > 0)
                {
                    cmd.CommandText = "Update SysSettings Set SettingValue='0' Where SettingKey='FirstEnter'";
                }
                else
                {
                    cmd.CommandText = "Insert Into SysSettings(SettingKey,SettingValue) Values('FirstEnter','0')";
                }
                cmd.ExecuteNonQuery();

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The school-name radio starts checked, and its box allows up to 128 characters. The code
        /// box starts disabled with a limit of 8. btnCancel is the form's CancelButton and returns
        /// DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtSchoolName = new TextBox();
            this.txtRegisteCode = new TextBox();
            this.rbSchoolName = new RadioButton();
            this.rbRegisteCode = new RadioButton();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(35, 33);
            this.label1.Name = "label1";
            this.label1.Size = new Size(405, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "您是首次使用本软件，请在此填写您使用本软件的学校名称:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(35, 132);
            this.label2.Name = "label2";
            this.label2.Size = new Size(405, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "如果之前已经注册过，请直接在此填写之前已获得的注册码:";
            // 
            // txtSchoolName
            // 
            this.txtSchoolName.Location = new Point(141, 66);
            this.txtSchoolName.MaxLength = 128;
            this.txtSchoolName.Name = "txtSchoolName";
            this.txtSchoolName.Size = new Size(311, 25);
            this.txtSchoolName.TabIndex = 2;
            // 
            // txtRegisteCode
            // 
            this.txtRegisteCode.Enabled = false;
            this.txtRegisteCode.Location = new Point(129, 162);
            this.txtRegisteCode.MaxLength = 8;
            this.txtRegisteCode.Name = "txtRegisteCode";
            this.txtRegisteCode.Size = new Size(175, 25);
            this.txtRegisteCode.TabIndex = 3;
            // 
            // rbSchoolName
            // 
            this.rbSchoolName.AutoSize = true;
            this.rbSchoolName.Checked = true;
            this.rbSchoolName.Location = new Point(38, 69);
            this.rbSchoolName.Name = "rbSchoolName";
            this.rbSchoolName.Size = new Size(96, 19);
            this.rbSchoolName.TabIndex = 4;
            this.rbSchoolName.TabStop = true;
            this.rbSchoolName.Text = "学校名称:";
            this.rbSchoolName.UseVisualStyleBackColor = true;
            this.rbSchoolName.CheckedChanged += new EventHandler(this.rbSchoolName_CheckedChanged);
            // 
            // rbRegisteCode
            // 
            this.rbRegisteCode.AutoSize = true;
            this.rbRegisteCode.Location = new Point(38, 165);
            this.rbRegisteCode.Name = "rbRegisteCode";
            this.rbRegisteCode.Size = new Size(81, 19);
            this.rbRegisteCode.TabIndex = 5;
            this.rbRegisteCode.Text = "注册码:";
            this.rbRegisteCode.UseVisualStyleBackColor = true;
            this.rbRegisteCode.CheckedChanged += new EventHandler(this.rbRegisteCode_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(411, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 35);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(310, 225);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 35);
            this.btnOK.TabIndex = 34;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.BackColor = SystemColors.ActiveBorder;
            this.label3.Location = new Point(4, 212);
            this.label3.Name = "label3";
            this.label3.Size = new Size(496, 1);
            this.label3.TabIndex = 36;
            // 
            // frmFirstEnter
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(508, 272);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtRegisteCode);
            this.Controls.Add(this.rbRegisteCode);
            this.Controls.Add(this.txtSchoolName);
            this.Controls.Add(this.rbSchoolName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFirstEnter";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "首次使用";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
