/*
 * Display labels for department totals and header cells; BillTotal and Total carry the same text.
 */
namespace Caltevex.Bmt.BMTool.Constants
{
    public class Common
    {
        public class ByDepartment
        {
            public const string Total = "合計";
            public const string OtherItemTotal = " その他の部課・回線";
        }

        public class CellHeaderText
        {
            public const string TextTitle = "請求年月";
            public const string BillTotal = "総合計";
            public const string Total = "総合計";
        }
    }
}
