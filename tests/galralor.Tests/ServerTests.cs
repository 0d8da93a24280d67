/*
 * Checks first use, registration, upgrade, export under a registration key and the HTTP helpers
 * against a local ClientServer on a free loopback port. xUnit builds a new instance for each test,
 * so the constructor gives every test a fresh database and a unique temp folder holding two files.
 * When that folder is passed to StartServer, the server offers those files as an upgrade.
 * StartServer rewrites the static HttpClientUtils URLs, so it must run before any client call, and
 * Dispose puts the URLs back and removes both folders.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ClientService;
using dalrara.galralor.client;
using dalrara.galralor.client.Classes;
using dalrara.galralor.client.IO;
using Wish.Utility;
using Xunit;

namespace galralor.Tests
{
    /// <summary>
    /// First use, registration, upgrade and the HTTP helpers against the server stand-in on a free port.
    /// </summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The static URLs are captured before StartServer overwrites them, so Dispose can restore
        /// them for the tests that follow.
        /// </summary>
        private readonly string mServerUrl = HttpClientUtils.gServerUrl, mServiceUrl = HttpClientUtils.gServiceUrl;
        /// <summary>
        /// A fresh GUID per instance keeps each test's upgrade files and exports apart.
        /// </summary>
        private readonly string mFiles = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("n"));
        /// <summary>
        /// UpgradeChecker downloads into this folder, as the upgrade test asserts, and Dispose
        /// deletes it.
        /// </summary>
        private readonly string mUpgrade = Path.Combine(Application.StartupPath, "Upgrade");
        private ClientServer mServer;

        public ServerTests()
        {
            TestDb.Reset();
            Directory.CreateDirectory(mFiles);
            // These contents are compared exactly after download and over AsynchHttpClient.
            File.WriteAllText(Path.Combine(mFiles, "galralor.exe"), "new program");
            File.WriteAllText(Path.Combine(mFiles, "readme.txt"), "new readme");
        }

        public void Dispose()
        {
            // This is null when no server was started or a test already disposed it and cleared
            // the field.
            if (mServer != null)
                mServer.Dispose();
            HttpClientUtils.gServerUrl = mServerUrl;
            HttpClientUtils.gServiceUrl = mServiceUrl;
            Directory.Delete(mFiles, true);
            if (Directory.Exists(mUpgrade))
                Directory.Delete(mUpgrade, true);
        }

        /// <summary>
        /// A null folder makes the server offer no upgrade; mFiles makes it list galralor.exe and
        /// readme.txt.
        /// </summary>
        private void StartServer(string upgradeFolder)
        {
            // Port 0 lets the OS choose a free port, which is read back and released so
            // ClientServer can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpClientUtils.gServerUrl = string.Format("http://127.0.0.1:{0}/", port);
            // BuildRemoteUrl appends "?action=..." queries to this handler URL.
            HttpClientUtils.gServiceUrl = HttpClientUtils.gServerUrl + "ClientService.ashx";
            mServer = new ClientServer(port, upgradeFolder);
            mServer.Start();
        }

        /// <summary>
        /// Fills frmFirstEnter, presses OK and answers its message boxes; returns their texts.
        /// </summary>
        private static string FirstEnter(string schoolName, string code, string answer, out DialogResult result)
        {
            // The form is disposed only after its DialogResult has been read.
            using (frmFirstEnter frm = new frmFirstEnter())
            {
                frm.Show();
                if (code != null)
                {
                    // Checking this radio button takes the registration-code path; otherwise the
                    // school name is used.
                    Ui.Find<RadioButton>(frm, "rbRegisteCode").Checked = true;
                    Ui.Find<TextBox>(frm, "txtRegisteCode").Text = code;
                }
                else
                {
                    Ui.Find<TextBox>(frm, "txtSchoolName").Text = schoolName;
                }
                // Every message box is answered with the button whose text contains answer, and
                // the texts are joined with "|" so one string can be asserted.
                string texts = string.Join("|", Ui.Run(answer, () => Ui.Find<Button>(frm, "btnOK").PerformClick()));
                result = frm.DialogResult;
                return texts;
            }
        }

        private static string Settings()
        {
            // Returns all settings as a comma-separated key=value list, e.g.
            // "FirstEnter=1,Initialized=0".
            return (string)TestDb.Scalar("select group_concat(SettingKey||'='||SettingValue) from SysSettings");
        }

        [Fact]
        public void FirstUseBySchoolNameStoresIt()
        {
            StartServer(null);
            DialogResult result;
            // The padded name is shown and stored trimmed, and "Yes" accepts the confirmation box.
            Assert.Contains("学校名称:体育大学", FirstEnter("  体育大学 ", null, "Yes", out result));
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("FirstEnter=0,Initialized=0,SchoolName=体育大学", Settings());
            Assert.Equal("体育大学", SysGlobal.gSchoolName);
        }

        [Fact]
        public void RegistrationCodeIsRefusedAndNothingStored()
        {
            StartServer(null);
            DialogResult result;
            Assert.Equal("注册码无效，无法注册", FirstEnter(null, "ABCD1234", "OK", out result));
            // None means the form stays open, and FirstEnter stays 1 with no key stored.
            Assert.Equal(DialogResult.None, result);
            Assert.Equal("FirstEnter=1,Initialized=0", Settings());
        }

        [Fact]
        public void FirstUseRefusesBadInputAndAServerThatIsDown()
        {
            StartServer(null);
            DialogResult result;
            Assert.Equal("请输入有效的学校名称!", FirstEnter("  ", null, "OK", out result));
            Assert.Equal("请输入有效的注册码.", FirstEnter(null, "1234567", "OK", out result));
            // Clearing the field keeps Dispose from disposing the server twice; after this,
            // requests cannot connect.
            mServer.Dispose();
            mServer = null;
            Assert.Equal("服务器异常错误。", FirstEnter("体育大学", null, "OK", out result));
            // When the server is unreachable, GetWebMethod yields null.
            Assert.Null(HttpClientUtils.GetWebMethod<RegNameResult>(HttpClientUtils.BuildRemoteUrl("?action=checkschool&sl=00")));
            Assert.Equal("FirstEnter=1,Initialized=0", Settings());
        }

        [Fact]
        public void UpgradeDownloadsTheListedFilesAndWritesTheBatch()
        {
            StartServer(null);
            // With no upgrade folder, neither the checker nor the executor finds anything to do.
            Assert.False(new UpgradeChecker().Check());
            Assert.False(new UpgradeExecutor().Execute());
            mServer.Dispose();
            // The server restarts on a new port, now listing both files.
            StartServer(mFiles);
            Assert.True(new UpgradeChecker().Check());
            Assert.Equal("new program", File.ReadAllText(Path.Combine(mUpgrade, "galralor.exe")));
            Assert.Equal("new readme", File.ReadAllText(Path.Combine(mUpgrade, "readme.txt")));
            // The batch text is read as GBK so its Chinese text compares equal.
            string bat = File.ReadAllText(Path.Combine(mUpgrade, "upgrade.bat"), Encoding.GetEncoding("GBK"));
            Assert.Contains("正在准备开始更新", bat);
            string folder = Path.Combine(Application.StartupPath, @"Upgrade\");
            // readme.txt is copied from Upgrade\ over the copy in the startup folder, and
            // galralor.exe is deleted from Upgrade\.
            Assert.Contains(string.Format("copy /y \"{0}readme.txt\" \"{1}\"", folder, Path.Combine(Application.StartupPath, "readme.txt")), bat);
            Assert.Contains(string.Format("del /q \"{0}galralor.exe\"", folder), bat);
            // The batch file is found and started; under Mono a Windows batch file cannot be started.
            Assert.Throws<Win32Exception>(() => new UpgradeExecutor().Execute());
        }

        [Fact]
        public void RegisteredKeyStillExportsTheUnregisteredCopy()
        {
            TestDb.Seed();
            // The stored key does not change the export: it keeps a fifth row that starts with the
            // unregistered notice.
            TestDb.Exec("Insert Into SysSettings(SettingKey,SettingValue) Values('RegisteKey','ABCD1234')");
            StartServer(null);
            string file = Path.Combine(mFiles, "class.xlsx");
            ExportEditTests.Export(ExportType.SchoolClass, file);
            Assert.Equal(5, ExportEditTests.Rows(file).Count);
            Assert.StartsWith("本软件尚未注册", ExportEditTests.Rows(file)[4][0]);
        }

        [Fact]
        public void AsynchHttpClientReportsBodyOrFailure()
        {
            StartServer(mFiles);
            // Turns the callback into a synchronous call by waiting up to ten seconds for the
            // response event.
            Func<string, string> get = relativeUrl =>
            {
                string answer = null;
                ManualResetEvent done = new ManualResetEvent(false);
                AsynchHttpClient client = new AsynchHttpClient(relativeUrl);
                client.OnAsynchHttpResponse += (success, content) => { answer = success + ":" + content; done.Set(); };
                client.Execute();
                Assert.True(done.WaitOne(10000));
                return answer;
            };
            // A path with or without a leading slash resolves against the server root, and a
            // missing file reports success as False.
            Assert.Equal("True:new readme", get("/readme.txt"));
            Assert.StartsWith("False:", get("missing.txt"));
        }

        [Fact]
        public void UpgradeRowsBecomeADataTable()
        {
            StartServer(mFiles);
            UpgradeResult ur = HttpClientUtils.GetWebMethod<UpgradeResult>(HttpClientUtils.BuildRemoteUrl("?action=checkupgrade&curver=1.0"));
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Folder");
            HttpClientUtils.JsonResult2DataTable(ur.Rows, table);
            // The rows are sorted because the order of the server's list is not asserted.
            Assert.Equal(new[] { "galralor.exe:.", "readme.txt:." }, table.Rows.Cast<DataRow>().Select(r => r["Name"] + ":" + r["Folder"]).OrderBy(s => s));
        }
    }
}
