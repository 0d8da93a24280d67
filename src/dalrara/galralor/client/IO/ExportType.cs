/*
 * Lists five export kinds; SchoolClass comes first, so it is the default value.
 */
namespace dalrara.galralor.client.IO
{
    public enum ExportType
    {
        SchoolClass,
        Student,
        ReportScore,
        SchoolTotal,
        Grid,
    }
}
