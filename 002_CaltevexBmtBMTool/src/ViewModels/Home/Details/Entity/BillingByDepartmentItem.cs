/*
 * Holds one row of the per-department billing table: a billing item with one nullable fee per
 * column plus their display texts. Total sums only the fees that have values. TotalText formats
 * that sum with thousands separators and wraps it in parentheses for dial-in parent and child
 * rows.
 */
using Livet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    /// <summary>
    /// 部署別集計における明細項目を表す値オブジェクトです。
    /// </summary>
    public class BillingByDepartmentItem
    {
        /// <summary>
        /// 合計列の列見出しを取得します。
        /// </summary>
        public string All { get; set; }

        /// <summary>
        /// 課金項目コードを取得または設定します。
        /// </summary>
        public string BillingItemCode { get; set; }

        /// <summary>
        /// 課金項目文言を取得または設定します。
        /// </summary>
        public string BillingItemText { get; set; }

        /// <summary>
        /// 金額のリストを取得または設定します。
        /// </summary>
        public List<Decimal?> Fee { get; set; }

        /// <summary>
        /// 金額の文言のリストを取得または設定します。
        /// </summary>
        public List<string> FeeText { get; set; }

        /// <summary>
        /// 内線呼レコードかどうかを表す値を取得または設定します。
        /// </summary>
        /// <remarks>0:内線呼レコードではない、1:内線呼親レコード、2:内線呼子レコード</remarks>
        public int IsDialinLine { get; set; }

        /// <summary>
        /// 課金項目の合計値を取得します。
        /// </summary>
        public decimal Total
        {
            get
            {
                if (this.Fee == null)
                {
                    return Decimal.Zero;
                }

                // Null entries are skipped, so blank cells add nothing; a null or empty list gives
                // 0, and {1200, null, 300} totals 1500.
                return this.Fee.Where(v => v.HasValue).Select(v => v.GetValueOrDefault()).Sum();
            }
        }

        public string TotalText
        {
            get
            {
                // Both 1 (parent) and 2 (child) take the bracketed form, so a Total of 1500
                // becomes "(1,500)", while 0 gives "1,500".
                if (this.IsDialinLine != 0)
                {
                    return "(" + this.Total.ToString("#,##0") + ")";
                }
                else
                {
                    return this.Total.ToString("#,##0");
                }
            }
        }

        /// <summary>
        /// 明細項目の分類を取得または設定します。
        /// </summary>
        public ItemType Type { get; set; }
    }
}
