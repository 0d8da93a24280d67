/*
 * Asks the remote service whether a version newer than Application.ProductVersion exists; on any
 * response other than Code 1 it returns false and touches no files. Otherwise it downloads each
 * listed file into an Upgrade folder under the startup directory. It then writes upgrade.bat,
 * which waits three seconds, copies each download to its target folder, deletes the download and
 * finally deletes itself. The script is only written here; UpgradeExecutor runs it.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Wish.Utility;

namespace dalrara.galralor.client.Classes
{
    public class UpgradeChecker
    {
        public bool Check()
        {
            string version = Application.ProductVersion;
            UpgradeResult ur = HttpClientUtils.GetWebMethod<UpgradeResult>(
                HttpClientUtils.BuildRemoteUrl(string.Format(@"?action=checkupgrade&curver={0}", version),false));
            if (ur == null || ur.Code != 1)
            {
                return false;
            }
            string upgradeFolder = Path.Combine(Application.StartupPath, @"Upgrade\");
            if (!Directory.Exists(upgradeFolder))
            {
                Directory.CreateDirectory(upgradeFolder);
            }
            using (WebClient client = new WebClient())
            {
                // An old script is deleted first because FileMode.CreateNew would throw if it
                // exists.
                string upgradeBatFile = Path.Combine(upgradeFolder, "upgrade.bat");
                if (File.Exists(upgradeBatFile))
                {
                    File.Delete(upgradeBatFile);
                }
                // The script is written in the GBK code page, which covers the Chinese text it
                // echoes.
                using (StreamWriter sw = new StreamWriter(new FileStream(upgradeBatFile, FileMode.CreateNew), Encoding.GetEncoding("GBK")))
                {
                    sw.WriteLine("@echo off");
                    sw.WriteLine("echo 正在准备开始更新...");
                    sw.WriteLine("timeout /t 3 /nobreak");
                    foreach (UpgradeItem item in ur.Rows)
                    {
                        string tmpFileName = Path.Combine(upgradeFolder, item.Name);
                        // Each download completes before that file's copy and delete lines are
                        // written.
                        client.DownloadFile(item.Url, tmpFileName);
                        string tmpDest = "";
                        // A Folder of "." or ".\" means the application directory itself; any
                        // other value is taken as relative to it.
                        if (item.Folder.Equals(".", StringComparison.OrdinalIgnoreCase) ||
                            item.Folder.Equals(@".\", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpDest = Path.Combine(Application.StartupPath, item.Name);
                        }
                        else
                        {
                            tmpDest = Path.Combine(Application.StartupPath, item.Folder + @"\" + item.Name);
                        }
                        // Quotes are stripped from both paths so they cannot end the quoted batch
                        // arguments early.
                        string sentence = string.Format("copy /y \"{0}\" \"{1}\"", tmpFileName.Replace("\"", ""), tmpDest.Replace("\"", ""));
                        sw.WriteLine(sentence);

                        sentence = string.Format("del /q \"{0}\"", tmpFileName.Replace("\"", ""));
                        sw.WriteLine(sentence);
                    }
                    // %0 is the running script's own path, so the script removes itself after the
                    // copies.
                    sw.WriteLine("del %0");
                    sw.Flush();
                }
            }
            return true;
        }
    }
}
