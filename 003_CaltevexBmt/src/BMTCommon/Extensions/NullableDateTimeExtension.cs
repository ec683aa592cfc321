/*
 * Lets a nullable DateTime use the same yyyyMM formatting as DateTimeExtension, returning an empty
 * string instead of throwing when no value is held.
 */
using System;

namespace Caltevex.Bmt.BMTCommon.Extensions
{
    /// <summary>
    /// DateTime型で拡張した方法
    /// </summary>
    public static class NullableDateTimeExtension
    {
        /// <summary>
        /// DateTime型の値をyyyyMMのstringに変換する、値がなければ空文字を返す
        /// </summary>
        /// <param name="targetDateTime">DateTime型</param>
        /// <returns>yyyyMMのstring、値をもっていなければ空の文字列</returns>
        public static string ToYearMonthString(this DateTime? targetDateTime)
        {
            return targetDateTime.HasValue ? targetDateTime.Value.ToYearMonthString() : string.Empty;
        }
    }
}
