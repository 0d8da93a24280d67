/*
 * Property-only data class with no behaviour; all three members are plain auto-properties.
 */
namespace dalrara.galralor.client.Classes
{
    /// <summary>
    /// 一个更新文件:名称、下载地址和相对于程序目录的目标文件夹
    /// </summary>
    public class UpgradeItem
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Folder { get; set; }
    }
}
