/*
 * frmMain.LoadGrid builds one grid column from each instance, and resizing a column stores its
 * width back.
 */
namespace dalrara.galralor.client
{
    /// <summary>
    /// 表格列设置,对应gridcolumns表
    /// </summary>
    public class ColumnSetInfo
    {
        public string FieldName { get; set; }
        public string ColumnName { get; set; }
        public short ColumnWidth { get; set; }
        public bool Frozen { get; set; }
    }
}
