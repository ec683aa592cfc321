/*
 * A plain holder for one billing breakdown line, with no table mapping or change notification,
 * unlike the mapped table classes.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    public class BillingDetailItem
    {
        public string 請求企業名 { get; set; }
        public string 利用会社名 { get; set; }
        public string 請求内訳 { get; set; }
        public string 税区分名 { get; set; }
        public decimal 内訳金額 { get; set; }
        public string 減算不能区分 { get; set; }
        public string 再掲表示 { get; set; }
        public decimal 子番号集計区分 { get; set; }
        public string ダイヤルイン区分 { get; set; }
        public decimal 親子区分 { get; set; }
        public string ソートキー { get; set; }
    }
}
