using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace dalrara.galralor.client.Classes
{
    public class UpgradeExecutor
    {
        /// <summary>
        /// Starts the script written by UpgradeChecker. The script deletes itself, so once it has
        /// run, this returns false.
        /// </summary>
        public bool Execute()
        {
            string upgradeBatFile = Path.Combine(Application.StartupPath, @"Upgrade\upgrade.bat");
            if (File.Exists(upgradeBatFile))
            {
                Process.Start(upgradeBatFile);
                return true;
            }
            return false;
        }
    }
}
