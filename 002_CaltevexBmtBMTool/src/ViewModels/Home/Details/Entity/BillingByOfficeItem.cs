/*
 * Holds one row of the per-office billing item table: a fixed total-column heading, identifying
 * texts, a list of months and a list of nullable fees.
 */
using Livet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    /// <summary>
    /// 部署別集計表用ビューモデルの属性項目　[課金項目集計テーブル]　用です。
    /// </summary>
    public class BillingByOfficeItem
    {
        public string All
        {
            get { return "合計"; }
        }

        public string ItemCode { get; set; }

        public string OfficeName { get; set; }

        public string GroupName { get; set; }

        public string ItemText { get; set; }

        public List<DateTime> ItemYearMonth { get; set; }

        public List<Decimal?> Fee { get; set; }

        // 料金月の合計
        public decimal Total
        {
            get
            {
                if (this.Fee == null)
                {
                    return Decimal.Zero;
                }

                // Sums only the fees that have values and returns 0 when Fee is null or empty;
                // unlike the department row, there is no formatted total text here.
                return this.Fee.Where(v => v.HasValue).Select(v => v.GetValueOrDefault()).Sum();
            }
        }
    }
}
