/*
 * Property-only data class with four auto-properties and no behaviour.
 */
namespace dalrara.galralor.client
{
    /// <summary>
    /// 服务器对注册码的应答
    /// </summary>
    public class RegCodeResult
    {
        public int Code { get; set; }
        public int PD { get; set; }
        public string Name { get; set; }
        public string Msg { get; set; }
    }
}
