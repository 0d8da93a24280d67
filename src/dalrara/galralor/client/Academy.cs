/*
 * Holds a code and a display name; ToString returns only the name, which is what list controls
 * show for each item.
 */
namespace dalrara.galralor.client
{
    /// <summary>
    /// 下拉框中的一项(院系、班级、民族),显示其名称
    /// </summary>
    public class Academy
    {
        public Academy(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
