/*
 * Pins down the extension methods that convert year-month text and dates, parse integers, cut
 * strings by Shift_JIS byte count, find disallowed characters and build hierarchy indents. It also
 * tests CsvReader on a Shift_JIS file. Every test calls these directly on literals or on a
 * temporary file and needs no database.
 */
using System;
using System.IO;
using System.Text;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.IO;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>The conversions and checks of BMTCommon that the screens and imports rest on.</summary>
    public class CommonRulesTests
    {
        /// <summary>
        /// In Shift_JIS, あ takes two bytes and a takes one; the byte-limit and CSV tests count with
        /// that.
        /// </summary>
        private static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");

        [Fact]
        public void YearMonthTextAndDatesConvertBothWays()
        {
            Assert.Equal(new DateTime(2024, 3, 1), "202403".YearMonthToDateTime());
            Assert.Equal("202403", new DateTime(2024, 3, 15).ToYearMonthString());
            Assert.Equal("202403", ((DateTime?)new DateTime(2024, 3, 15)).ToYearMonthString());
            // Five digits, or letters in the month, are rejected as out of range. Month 13 may
            // throw any kind of ArgumentException.
            Assert.Throws<ArgumentOutOfRangeException>(() => "20243".YearMonthToDateTime());
            Assert.Throws<ArgumentOutOfRangeException>(() => "2024AB".YearMonthToDateTime());
            Assert.ThrowsAny<ArgumentException>(() => "202413".YearMonthToDateTime());
        }

        [Fact]
        public void ToIntAcceptsNumbersOnly()
        {
            Assert.Equal(201904, "201904".ToInt());
            // Surrounding spaces and a minus sign are accepted, while letters and null both throw
            // ArgumentOutOfRangeException.
            Assert.Equal(-3, " -3 ".ToInt());
            Assert.Throws<ArgumentOutOfRangeException>(() => "12a".ToInt());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((string)null).ToInt());
        }

        [Fact]
        public void SubstringByteNeverSplitsADoubleByteCharacter()
        {
            // With 2 bytes, a uses 1, and あ would need bytes 2 and 3, so it is dropped rather than
            // cut in half. With 3 bytes, あ fits.
            Assert.Equal("a", "aあb".SubstringByte(2, ShiftJis));
            Assert.Equal("aあ", "aあb".SubstringByte(3, ShiftJis));
            // Null gives an empty string instead of an exception.
            Assert.Equal(string.Empty, ((string)null).SubstringByte(3, ShiftJis));
        }

        [Fact]
        public void CharacterChecksFindForbiddenAndNonShiftJisCharacters()
        {
            // An apostrophe and a percent sign both count as wrong characters, while plain kanji
            // do not.
            Assert.True("営業'部".HasWrongCharacter());
            Assert.True("100%".HasWrongCharacter());
            Assert.False("営業部".HasWrongCharacter());
            Assert.True("総務部?".IsShiftJisCharacters());
            // The ASCII question mark passes the Shift_JIS check, but é has no Shift_JIS code.
            Assert.False("caf\u00e9".IsShiftJisCharacters());
            // A surrogate pair, that is a character outside the basic plane, is detected, while an
            // ordinary kanji is not.
            Assert.True("\uD842\uDFB7".HasSurrogate());
            Assert.False("吉".HasSurrogate());
        }

        [Fact]
        public void HierarchyBlankIsOneIdeographicSpacePerLevel()
        {
            // Level 3 gives three U+3000 spaces, and level 0 gives none.
            Assert.Equal("\u3000\u3000\u3000", 3.ToHierarchyBlank());
            Assert.Equal(string.Empty, 0.ToHierarchyBlank());
        }

        [Fact]
        public void CsvReaderReadsShiftJisQuotedFieldsUntilTheEnd()
        {
            var path = Path.GetTempFileName();
            try
            {
                // The quoted field keeps its inner comma, and the unquoted third field keeps its
                // spaces.
                File.WriteAllText(path, "営業部,\"03-1234,5678\", 用途 \r\n2行目\r\n", ShiftJis);
                using (var reader = new CsvReader(path))
                {
                    // Peek returns 1 before the first read and -1 once both lines are read, with
                    // the trailing line break consumed.
                    Assert.Equal(1, reader.Peek());
                    Assert.Equal(new[] { "営業部", "03-1234,5678", " 用途 " }, reader.ReadLine());
                    Assert.Equal(new[] { "2行目" }, reader.ReadLine());
                    Assert.Equal(-1, reader.Peek());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CsvReaderRefusesAMissingFile()
        {
            // The constructor throws at once for a file that does not exist, before any read.
            Assert.Throws<FileNotFoundException>(() => new CsvReader(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv")));
        }
    }
}
