/*
 * Checks how BillingFile sorts a billing file into kinds from its file name, with the IsWestB_EDI
 * flag changing some outcomes. It also checks how BillingYearMonth rejects text that is not a year
 * and month, and how DepartmentSettingFileItem.Join lays out one comma-separated line. The File
 * helper reduces each case to a name and that one flag.
 */
using System;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>The file-name rules that decide how a billing file is read, and the department-setting file lines.</summary>
    public class BillingFileRulesTests
    {
        private static BillingFile File(string name, bool westBEdi = false)
        {
            // A relative folder is put in front of the name. Every rule below is asserted by the
            // file name alone.
            return new BillingFile { FilePath = System.IO.Path.Combine("in", name), IsWestB_EDI = westBEdi };
        }

        [Fact]
        public void HostFilesAreKnownByFirstLetterOrWestBEdiName()
        {
            Assert.True(File("E0123456789.txt").IsHst);
            Assert.True(File("Scsv_201904.csv").IsHst);
            Assert.False(File("Ecsv_201904.csv").IsHst);
            Assert.False(File("D00000123456.txt").IsHst);
            // A leading E is not enough on its own: this longer E name is not a host file.
            Assert.False(File("E2345678901234567.txt").IsHst);
            Assert.True(File("A12300Z0123456789.TX", westBEdi: true).IsHst);
            Assert.True(File("A123PAK0123456789.TX", westBEdi: true).IsHst);
            // The same name without the IsWestB_EDI flag is not a host file, so the flag decides
            // that case.
            Assert.False(File("A123PAK0123456789.TX").IsHst);
        }

        [Fact]
        public void FileKindsFollowTheirNames()
        {
            Assert.True(File("F0001_2.csv").IsIPOPS);
            Assert.False(File("F0001_1.csv").IsIPOPS);
            Assert.True(File("D00000123456.txt").IsFrontier);
            Assert.True(File("A2345678901234567.TXT").IsClamp);
            Assert.True(File("ABCD1234567890123456").IsB_EDI);
            Assert.True(File("R1.txt").IsHikari);
            Assert.True(File("A123CAB0123456789.TX", westBEdi: true).IsWestB_EDI_CUSTOM);
            Assert.Equal("ABC2024", File("ABC202401.csv").ManagementFileNamePrefix);
        }

        [Fact]
        public void BillingYearMonthMustBeYearAndMonth()
        {
            var file = File("E0123456789.txt");
            file.BillingYearMonth = "201904";
            // Neither a slash form nor month 13 is accepted, and a rejected value leaves the
            // earlier one in place.
            Assert.Throws<FormatException>(() => file.BillingYearMonth = "2019/4");
            Assert.Throws<FormatException>(() => file.BillingYearMonth = "201913");
            Assert.Equal("201904", file.BillingYearMonth);
        }

        [Fact]
        public void DepartmentSettingLineHasSevenTrimmedColumns()
        {
            var item = new DepartmentSettingFileItem
            {
                DepartmentName1 = " 本社 ",
                DepartmentName2 = "営業部",
                LineNumber = "0312345678 ",
                Purpose = "FAX",
            };
            // By default Join trims each field and writes the unset columns as empty text. Passing
            // false keeps the spaces.
            Assert.Equal("本社,営業部,,,,0312345678,FAX", DepartmentSettingFileItem.Join(item));
            Assert.Equal(" 本社 ,営業部,,,,0312345678 ,FAX", DepartmentSettingFileItem.Join(item, false));
            // For null, Join writes only the separators: six commas for seven empty columns.
            Assert.Equal(",,,,,,", DepartmentSettingFileItem.Join(null));
            Assert.Equal(DepartmentSettingCsvInfo.VBFormatColumnsCount, DepartmentSettingFileItem.Join(null).Split(',').Length);
        }
    }
}
