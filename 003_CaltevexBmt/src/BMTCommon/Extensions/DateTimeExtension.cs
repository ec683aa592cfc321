/*
 * Formats a DateTime as four-digit year and two-digit month, so 2024-04-15 gives 202404.
 */
using System;

namespace Caltevex.Bmt.BMTCommon.Extensions
{
    /// <summary>
    /// DateTimeの拡張メソッド
    /// </summary>
    public static class DateTimeExtension
    {
        private const string YearMonthFormatString = "yyyyMM";
        /// <summary>
        /// DateTime型の値をyyyyMMのstringに変換する
        /// </summary>
        /// <param name="targetDateTime">DateTime型</param>
        /// <returns>yyyyMMのstring</returns>
        public static string ToYearMonthString(this DateTime targetDateTime)
        {
            // Day and time are dropped, so reading this string back with
            // StringExtension.YearMonthToDateTime gives the first of the month.
            return targetDateTime.ToString(YearMonthFormatString);
        }
    }
}
