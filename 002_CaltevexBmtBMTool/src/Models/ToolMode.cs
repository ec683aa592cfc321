/*
 * Enumerations for the tool mode, content type and display range kept by CommonItemStateHolder.
 */
namespace Caltevex.Bmt.BMTool.Models
{
    public enum ToolMode
    {
        Normal,
        BackupReference
    }
    public enum ContentType
    {
        ByDepartment,
        ByLineNumber,
        NotAvailable,
    }
    public enum DisplayRange
    {
        RecentRange,
        YearRange,
        SingleRange,
    }
}
