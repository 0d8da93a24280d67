using System.IO;
using System.Reflection;
using System.Windows.Forms;
using dalrara.galralor.client;
using Wish.Utility;
using Xunit;

namespace galralor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartMakesTheDatabaseAsksForFirstUseThenOpensTheMainWindow()
        {
            TestDb.Reset();
            // The connection is closed before its file is deleted.
            SysGlobal.gDB.Dispose();
            File.Delete(Path.Combine(TestDb.Folder, "galralor.db"));
            MethodInfo main = typeof(frmMain).Assembly.EntryPoint;
            string opened = "";
            // Each new form goes to the callback, and pressing Cancel ends the first-use run.
            Ui.Run("OK", () => main.Invoke(null, null), f =>
            {
                opened += f.Name;
                Ui.Find<Button>(f, "btnCancel").PerformClick();
            });
            Assert.Equal("frmFirstEnter", opened);
            Assert.StartsWith("http://127.0.0.1:", HttpClientUtils.gServiceUrl);
            Assert.StartsWith("http://127.0.0.1:", HttpClientUtils.gServerUrl);
            Assert.Equal(160L, TestDb.Scalar("select count(*) from Standard"));

            // With FirstEnter set to 0, start skips the first-use form.
            TestDb.Exec("Update SysSettings Set SettingValue='0' Where SettingKey='FirstEnter'");
            TestDb.Exec("Insert Into SysSettings(SettingKey,SettingValue) Values('SchoolName','体育大学')");
            string title = null;
            Ui.Run("OK", () => main.Invoke(null, null), f =>
            {
                title = f.Text;
                f.Close();
            });
            Assert.Equal("体育大学 - 学生体质健康测试", title);
            Assert.Equal("体育大学", SysGlobal.gSchoolName);
        }
    }
}
