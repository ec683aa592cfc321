/*
 * Provides string helpers for parsing integers and yyyyMM year-months, byte-limited truncation,
 * and character checks. The checks cover surrogates, Shift_JIS (code page 932) coverage and the
 * forbidden characters in CommonConst.WrongCharactors. YearMonthToDateTime builds on ToInt, so
 * both report bad input with ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using System.Text;
using Caltevex.Bmt.BMTool.Constants;

namespace Caltevex.Bmt.BMTCommon.Extensions
{
    /// <summary>
    /// Stringの拡張メソッド
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// 年月が入っている文字列の長さ
        /// </summary>
        private const int YearMonthStringLength = 6;

        /// <summary>
        /// int型に変換する
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int ToInt(this string text)
        {
            int value;
            // Null, empty, non-numeric or out-of-range text fails int.TryParse and reaches the
            // throw below.
            if (int.TryParse(text, out value))
            {
                return value;
            }

            throw new ArgumentOutOfRangeException("指定されたパラメーターに誤りがあります。");
        }

        /// <summary>
        /// yyyyMMが入っている文字列をDateTimeへ変換する
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static DateTime YearMonthToDateTime(this string text)
        {
            // Null text throws NullReferenceException here. Example: "202404" gives year 2024 and
            // month 4, so April 1, 2024. A month of 00 or 13 passes ToInt but makes the DateTime
            // constructor throw.
            if (text.Length != YearMonthStringLength)
            {
                throw new ArgumentOutOfRangeException("指定されたパラメータに誤りがあります。");
            }

            var year = ToInt(text.Substring(0, 4));
            var month = ToInt(text.Substring(4, 2));

            return new DateTime(year, month, 1);
        }

        /// <summary>
        /// SubStringのencode版
        /// </summary>
        /// <param name="text"></param>
        /// <param name="length"></param>
        /// <param name="enc"></param>
        /// <returns></returns>
        public static string SubstringByte(this string text, int length, Encoding enc)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            int byteCount = 0;
            StringBuilder subText = new StringBuilder();

            // Bytes are counted per char, and the loop stops at the first char that would pass the
            // limit, so a multi-byte char is never split. Example with Shift_JIS and length 2:
            // "aあb" adds 1 byte, then 2 more for a total of 3, so only "a" is returned.
            foreach (char c in text)
            {
                byteCount += enc.GetByteCount(c.ToString());

                if (byteCount > length)
                {
                    break;
                }

                subText.Append(c);
            }

            return subText.ToString();
        }

        /// <summary>
        /// サロゲートペアがあるかどうか
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool HasSurrogate(this string text)
        {
            // True when any UTF-16 code unit is a high or low surrogate, even an unpaired one.
            return text.ToCharArray().Any(Char.IsSurrogate);
        }

        /// <summary>
        /// 文字列がシフトJIS文字で構成されているかどうか
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsShiftJisCharacters(this string text)
        {
            //元の文字列に含まれる?は変換不可の文字と区別するため、事前に別の文字に置き換える
            string replacedText = text.Replace('?', '0');

            //文字列をシフトJIS(932)のbyte配列に変換し、変換できない文字に置き換えられた?が含まれないことを確認する。
            return (Encoding.GetEncoding(932).GetBytes(replacedText).Where(c => (c == '?')).Count() == 0);
        }

        /// <summary>
        /// 禁止文字（'   %   *   "）が含まれているかの確認
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool HasWrongCharacter(this string text)
        {
            // An empty string yields an empty array, so the result is false.
            return (CommonConst.WrongCharactors.IndexOfAny(text.ToCharArray()) >= 0);
        }
    }
}
