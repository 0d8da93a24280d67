namespace dalrara.galralor.client.Properties
{
    /// <summary>
    /// 强类型资源类,对应Resources.resx
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("dalrara.galralor.client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 未注册版本导出时写在表格末尾的提示
        /// </summary>
        internal static string ERR_UNAUTH_EXCEL
        {
            get { return ResourceManager.GetString("ERR_UNAUTH_EXCEL"); }
        }
    }
}
