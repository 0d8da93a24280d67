/*
 * Property-only data class with two auto-properties and no behaviour.
 */
namespace dalrara.galralor.client
{
    /// <summary>
    /// 服务器对学校名称的应答
    /// </summary>
    public class RegNameResult
    {
        public int Code { get; set; }
        public string Msg { get; set; }
    }
}
