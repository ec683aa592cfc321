/*
 * Holds the department, department-line link and usage-charge breakdown records behind one row of
 * the billing statement screen, and derives an office name from the charge record's company-name
 * text.
 */
using System;

using System.Linq;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.BMTCommon.Extensions;
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 請求明細画面のアイテム情報
    /// </summary>
    public class BillingStatementItem
    {


        #region 定数

        /// <summary>
        /// 抽出対象となる名前の左側の区切り文字
        /// </summary>
        private const string LeftDelimiter = "【";

        /// <summary>
        /// 切出対象となる名前の右側の区切り文字
        /// </summary>
        private const string RightDelimiter = "ご利用分】";

        #endregion
        public 部課情報Ｆ 部課情報ｆ { get; set; }
        public 部課回線情報リンクＦ 部課回線情報リンクｆ { get; set; }
        public 利用料金内訳Ｆ 利用料金内訳ｆ { get; set; }

        #region プロパティ

        /// <summary>
        /// 利用料金内訳Ｆの利用会社名から「【」から「ご利用分】」までを切り取り、利用事業所名を取得する。
        /// </summary>
        public string TrimedUsingOfficeName
        {
            get
            {
                // A missing charge record or a blank company name gives an empty string rather
                // than null.
                if (this.利用料金内訳ｆ == null || string.IsNullOrWhiteSpace(this.利用料金内訳ｆ.利用会社名))
                {
                    return string.Empty;
                }

                string name = this.利用料金内訳ｆ.利用会社名.Trim();

                // Without both delimiters the whole trimmed name is returned unchanged.
                if (!name.Contains(LeftDelimiter) || !name.Contains(RightDelimiter))
                {
                    return name;
                }

                // Uses the first occurrence of each delimiter: for XX【YYご利用分】 the left one is at
                // index 2 so start is 3, the right one is at index 5 so length is 2, giving YY.
                int start = name.IndexOf(LeftDelimiter, StringComparison.Ordinal) + LeftDelimiter.Length;
                int length = name.IndexOf(RightDelimiter, StringComparison.Ordinal) - start;

                return name.Substring(start, length);
            }
        }

        #endregion
    }
}
