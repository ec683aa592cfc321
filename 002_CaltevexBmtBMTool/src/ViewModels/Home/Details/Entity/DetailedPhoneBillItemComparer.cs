/*
 * Lets LINQ set operations and hash-based collections treat two call records as one. They match
 * when date, start time, line number, destination and duration agree ignoring trailing spaces, and
 * their fees are equal.
 */
using System;
using System.Collections.Generic;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    /// <summary>
    /// [通信履歴テーブル]において同一のレコードかどうか判定する際に利用します。
    /// </summary>
    public class DetailedPhoneBillItemComparer : IEqualityComparer<DetailedPhoneBillItem>
    {
        /// <summary>
        /// [利用日・利用開始時刻・回線番号・着信先・利用時間・金額]でEqualsされます。
        /// </summary>
        /// <param name="x">比較元情報</param>
        /// <param name="y">比較先情報</param>
        /// <returns>true: 等価、false: 非等価</returns>
        public bool Equals(DetailedPhoneBillItem x, DetailedPhoneBillItem y)
        {
            // Trailing spaces are ignored but leading ones are not; all five string fields of both
            // items must be non-null.
            return (x.CallDate.TrimEnd() == y.CallDate.TrimEnd()
            && x.CallStart.TrimEnd() == y.CallStart.TrimEnd()
            && x.LineNumber.TrimEnd() == y.LineNumber.TrimEnd()
            && x.Destination.TrimEnd() == y.Destination.TrimEnd()
            && x.Duration.TrimEnd() == y.Duration.TrimEnd()
            && x.Fee == y.Fee);
        }

        /// <summary>
        /// 利用開始時刻を対象にHashCodeを計算します。
        /// </summary>
        /// <param name="item">対象情報</param>
        /// <returns>ハッシュコード</returns>
        public int GetHashCode(DetailedPhoneBillItem item)
        {
            if (item == null)
            {
                return 0;
            }

            // Only the start time feeds the hash. This stays consistent with Equals, because equal
            // items share CallStart up to trailing spaces; the remaining fields are checked in
            // Equals.
            int hCode = item.CallStart == null ? 0 : item.CallStart.TrimEnd().GetHashCode();

            // CallStartTime is derived from CallStart and also evaluates DisplayCallDate.
            // BillingYearMonth and CallDate must therefore be filled in whenever CallStart holds a
            // full, non-all-nines time.
            int hCode2 = item.CallStartTime == null ? 0 : item.CallStartTime.GetHashCode();

            return hCode ^ hCode2;
        }
    }
}
