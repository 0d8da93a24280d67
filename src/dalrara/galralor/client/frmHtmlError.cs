/*
 * Shows an HTML error report in a WebBrowser control and can save its text to a file. Callers pass
 * the HTML through SetErrorInfo before the form is shown. On Shown, the browser navigates to
 * about:blank, and its Navigated handler writes the stored HTML into that blank document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Wish.Utility;

namespace dalrara.galralor.client
{
    public class frmHtmlError : Form
    {
        private IContainer components;
        private Panel panel1;
        private Button btnOK;
        private WebBrowser wbError;
        private Button btnSave;
        private SaveFileDialog dlgSave;

        private string mErrorContent = "";
        public frmHtmlError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A default stylesheet is added only when the text contains no "&lt;style" anywhere;
        /// otherwise the caller's HTML is used unchanged.
        /// </summary>
        public void SetErrorInfo(string error)
        {
            if (error.IndexOf("<style") == -1)
            {
                mErrorContent = "<style type='text/css'>*{font-size:12px;color:#333333;}.tab-error td{background-color:#fff;}</style>" + error;
            }
            else
            {
                mErrorContent = error;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Navigating first gives the browser a document to write into when Navigated fires.
        /// </summary>
        private void frmHtmlError_Shown(object sender, EventArgs e)
        {
            wbError.Navigate("about:blank");
        }

        private void wbError_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            wbError.Document.Write(mErrorContent);
        }

        /// <summary>
        /// Only the body's rendered plain text (OuterText) is saved, not the HTML markup.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (dlgSave.ShowDialog(this) == DialogResult.OK)
            {
                using (StreamWriter sw = File.CreateText(dlgSave.FileName))
                {
                    sw.Write(wbError.Document.Body.OuterText);
                    sw.Flush();
                    sw.Close();
                }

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

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.wbError = new WebBrowser();
            this.btnOK = new Button();
            this.btnSave = new Button();
            this.dlgSave = new SaveFileDialog();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 426);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(735, 71);
            this.panel1.TabIndex = 1;
            // 
            // wbError
            // 
            this.wbError.Dock = DockStyle.Fill;
            this.wbError.Location = new Point(0, 0);
            this.wbError.MinimumSize = new Size(20, 20);
            this.wbError.Name = "wbError";
            this.wbError.Size = new Size(735, 426);
            this.wbError.TabIndex = 2;
            this.wbError.Navigated += new WebBrowserNavigatedEventHandler(this.wbError_Navigated);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.Location = new Point(617, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(93, 39);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "关闭(&C)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.Location = new Point(449, 20);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(148, 39);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "保存错误信息(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "txt";
            this.dlgSave.Filter = "日志文本文件(*.tx)|*.txt";
            // 
            // frmHtmlError
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(735, 497);
            this.Controls.Add(this.wbError);
            this.Controls.Add(this.panel1);
            this.Name = "frmHtmlError";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "发生错误";
            this.TopMost = true;
            this.Shown += new EventHandler(this.frmHtmlError_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
