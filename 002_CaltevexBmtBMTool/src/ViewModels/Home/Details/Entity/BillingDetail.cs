/*
 * Holds one line of the billing detail table, pairing an item code and text with a single fee and
 * the flags that decide how that fee is shown. FeeText formats Fee with thousands separators and
 * wraps it in parentheses unless all four display flags hold their plain values. The constructor
 * sets those flags to the plain values, so a new line shows its fee unbracketed.
 */
using Livet;
using System;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    /// <summary>
    /// 部署別集計表用ビューモデルの属性項目　[課金詳細テーブル・明細行]　用です。
    /// </summary>
    public class BillingDetail
    {
        public string All
        {
            get { return "合計"; }
        }

        /// <summary>
        /// サービスコード
        /// </summary>
        public string ItemCode { get; set; }

        public string OfficeName { get; set; }

        public string GroupName { get; set; }

        public string ItemText { get; set; }

        public decimal Fee { get; set; }

        public string FeeText
        {
            get
            {
                // Plain text only when ReprintFlag is "0", IsBracketDisplay is false,
                // SubLineNumberAggregateFlag is 0 and DialInFlag is "0". If any one differs, for
                // example DialInFlag "1", a fee of 12345 becomes "(12,345)".
                if (this.ReprintFlag == "0" && !this.IsBracketDisplay && this.SubLineNumberAggregateFlag == Decimal.Zero && this.DialInFlag == "0")
                {
                    // The pattern always prints at least one digit, so a fee of 0 shows as "0" and
                    // -500 shows as "-500".
                    return this.Fee.ToString("##,##0");
                }
                else
                {
                    return string.Format("({0})", this.Fee.ToString("##,##0"));
                }
            }
        }

        public bool IsBracketDisplay { get; set; }

        /// <summary>
        /// 再印字フラグ
        /// </summary>
        public string ReprintFlag { get; set; }

        /// <summary>
        /// 減額相殺可フラグ
        /// </summary>
        public string SubtractAvailabeFlag { get; set; }

        /// <summary>
        /// 子回線集約フラグ
        /// </summary>
        public decimal SubLineNumberAggregateFlag { get; set; }

        /// <summary>
        /// 内線呼フラグ
        /// </summary>
        public string DialInFlag { get; set; }

        /// <summary>
        /// 階層タイプ
        /// </summary>
        /// <remarks>1:部門、2部署名、3:グループ = 課金項目コードの末尾から数えて何桁目が0以外の場合に、1、2、3とする</remarks>
        public decimal HierarchyType { get; set; }

        public string TaxTypeName { get; set; }

        /// <summary>
        /// ItemCode, ItemText, Fee and SubLineNumberAggregateFlag are not set here and keep their
        /// type defaults of null or 0.
        /// </summary>
        public BillingDetail()
        {
            this.OfficeName = string.Empty;
            this.GroupName = string.Empty;
            this.ReprintFlag = "0";
            this.SubtractAvailabeFlag = "0";
            this.DialInFlag = "0";
            this.HierarchyType = Decimal.Zero;
            this.IsBracketDisplay = false;
            this.TaxTypeName = string.Empty;
        }
    }
}
