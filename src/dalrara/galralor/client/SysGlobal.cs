/*
 * Static fields hold process-wide state; Program.Main assigns gDB before any setting is read or
 * any form is shown.
 */
namespace dalrara.galralor.client
{
    /// <summary>
    /// 程序全局对象,由Program.Main在启动时填写
    /// </summary>
    public class SysGlobal
    {
        public static DBAccess gDB;
        public static string gSchoolName = string.Empty;
        public static string gSerialKey = string.Empty;
        public static Classes.Calculator gCalculator;
    }
}
