/*
 * Property-only data class; Rows is an array of UpgradeItem entries.
 */
namespace dalrara.galralor.client.Classes
{
    /// <summary>
    /// 服务器对检查更新的应答,Code为1时Rows为需要下载的文件
    /// </summary>
    public class UpgradeResult
    {
        public int Code { get; set; }
        public UpgradeItem[] Rows { get; set; }
    }
}
