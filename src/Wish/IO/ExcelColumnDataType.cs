/*
 * Lists the value kinds a column can be classed as; Unknown comes first, so it is the default
 * value.
 */
namespace Wish.IO
{
    public enum ExcelColumnDataType
    {
        Unknown,
        String,
        Integer,
        Single,
        Date,
        Time,
        DateTime,
    }
}
