/*
 * Prepares the database, shared globals and service URLs, then shows the first-run dialog until
 * the FirstEnter setting reads 0, runs the main window and, once it closes, executes the upgrade.
 * ReadSetting queries SysSettings through SysGlobal.gDB, so CreateDatabase and the gDB assignment
 * must come before any setting is read.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using dalrara.galralor.client.Classes;
using Wish.Utility;

namespace dalrara.galralor.client
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            HttpClientUtils.gServerUrl = ConfigurationManager.AppSettings["ServerUrl"];
            HttpClientUtils.gServiceUrl = ConfigurationManager.AppSettings["ServiceUrl"];
            CreateDatabase();
            SysGlobal.gDB = new DBAccess();
            SysGlobal.gSchoolName = ReadSetting("SchoolName");
            SysGlobal.gDB.CheckRegite(out SysGlobal.gSerialKey);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A missing FirstEnter key reads as an empty string, not 0, so the dialog shows again;
            // cancelling returns before the main window or the upgrade runs.
            while (ReadSetting("FirstEnter") != "0")
            {
                using (frmFirstEnter frm = new frmFirstEnter())
                {
                    if (frm.ShowDialog() != DialogResult.OK)
                        return;
                }
            }
            Application.Run(new frmMain());
            new UpgradeExecutor().Execute();
        }

        /// <summary>
        /// 数据库文件不存在时由galralor.sql创建
        /// </summary>
        internal static void CreateDatabase()
        {
            string dir = Path.GetDirectoryName(typeof(SQLiteAccess).Assembly.Location);
            // An existing galralor.db beside the assembly is left as it is; the script runs only
            // when that file is absent.
            if (File.Exists(Path.Combine(dir, "galralor.db")))
                return;
            using (SQLiteAccess db = new SQLiteAccess())
            {
                db.ExecuteSql(File.ReadAllText(Path.Combine(dir, "galralor.sql")));
            }
        }

        private static string ReadSetting(string key)
        {
            object v = SysGlobal.gDB.Database.ExecuteScalar("Select SettingValue From SysSettings Where SettingKey=@Key", new SQLiteParameter("@Key", key));
            return v == null || v is DBNull ? string.Empty : v.ToString();
        }
    }
}
