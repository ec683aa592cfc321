/*
 * Holds one row of the per-line billing table: a billing item with a nullable fee per column,
 * their display texts and a dial-in marker. Total adds the fees that have values. TotalText
 * formats that sum with thousands separators, in parentheses for dial-in rows.
 */
using Livet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    /// <summary>
    /// 回線別集計表用ビューモデルの属性項目 [課金詳細テーブル] 用です。
    /// </summary>
    public class BillingItemByLine
    {
        public string BillingItemCode { get; set; }

        public string BillingItemText { get; set; }

        /// <summary>
        /// 料金のリストを取得または設定します。
        /// </summary>
        /// <remarks>単位：円</remarks>
        public List<Decimal?> Fee { get; set; }

        public List<string> FeeText { get; set; }

        /// <summary>
        /// 内線呼レコードかどうかを表す値を取得または設定します。
        /// </summary>
        /// <remarks>0:内線呼レコードではない、1:内線呼親レコード、2:内線呼子レコード</remarks>
        public int IsDialInLineNumber { get; set; }

        /// <summary>
        /// 料金の合計を取得します。
        /// </summary>
        /// <remarks>単位：円</remarks>
        public decimal? Total
        {
            get
            {
                if (this.Fee == null)
                {
                    return Decimal.Zero;
                }

                // Sum over decimal? ignores nulls and yields 0 for an empty sequence, so {500,
                // null, 250} gives 750.
                return this.Fee.Where(f => f.HasValue).Sum();
            }
        }

        public string TotalText
        {
            get
            {
                if (!this.Total.HasValue)
                {
                    return null;
                }

                // 0 marks an ordinary line; parent (1) and child (2) dial-in rows both get
                // brackets, for example "(750)".
                if (this.IsDialInLineNumber == 0)
                {
                    return this.Total.Value.ToString("#,##0");
                }
                else
                {
                    return "(" + this.Total.Value.ToString("#,##0") + ")";
                }
            }
        }
    }
}
