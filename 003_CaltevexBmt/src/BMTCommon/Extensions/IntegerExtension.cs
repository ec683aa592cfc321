/*
 * Builds an indentation string of full-width ideographic spaces (U+3000), one per hierarchy level,
 * so 3 yields three such spaces.
 */
using System.Text;

namespace Caltevex.Bmt.BMTCommon.Extensions
{
    /// <summary>
    /// 整数の拡張メソッド
    /// </summary>
    public static class IntegerExtension
    {
        /// <summary>
        /// 指定した長さの階層分ブランクを作成する
        /// </summary>
        /// <param name="length">指定された長さ</param>
        /// <returns>指定された長さ分ブランクを作成する</returns>
        public static string ToHierarchyBlank(this int length)
        {
            StringBuilder blankStringBuilder = new StringBuilder();

            // Zero or a negative length skips the loop and returns an empty string.
            for (int cnt = 0; cnt < length; cnt++)
            {
                blankStringBuilder.Append("\u3000");
            }

            return blankStringBuilder.ToString();
        }
    }
}
