/*
 * Item kinds; BreadCrumbViewItem keeps a code only for Department and LineNumber.
 */
namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    public enum ItemType
    {
        Total,
        Department,
        LineNumber,
        OtherDepartmentOrOtherLineNumber,
    }
}
