/*
 * Exercises the Excel export of the department page and the line page. Each test builds row lists
 * in memory, writes them to a temporary .xlsx through the page model, opens the file with
 * ClosedXML and checks sheet names, cell values and cell styles. In each row list the first row is
 * the sheet title, the second the header row and the rest the data rows.
 */
using System.Collections.Generic;
using System.IO;
using Caltevex.Bmt.Model.Model.Home.Details;
using ClosedXML.Excel;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>Excel export of the shown details: the .xlsx is read back.</summary>
    public class ExcelExportTests
    {
        [Fact]
        public void DepartmentPageExportsThreeSheets()
        {
            // A random name in the temp folder keeps runs apart, and the finally block deletes the
            // file even when an assertion fails.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            // The title carries a month after a space and the data name has trailing spaces, so
            // the read-back can show that neither ends up in the output.
            var departments = new List<List<object>>
            {
                new List<object> { "部課別ご利用料金 2019年04月" },
                new List<object> { "部課名", "2019年04月" },
                new List<object> { "営業部  ", 1234567m },
            };
            var offices = new List<List<object>>
            {
                new List<object> { "会社別ご利用料金" },
                new List<object> { "会社名", "2019年04月" },
                new List<object> { "東日本", 1500m },
            };
            var calls = new List<List<object>>
            {
                new List<object> { "通話明細内訳" },
                new List<object> { "回線", "a", "b", "c", "d", "通話時間" },
                new List<object> { "0312345678", "", "", "", "", 12.5m },
            };
            try
            {
                Assert.True(new ByDepartmentModel("unused").ExportExcel(path, departments, offices, calls));
                using (var book = new XLWorkbook(path))
                {
                    // Each sheet is named after its title row: "部課別ご利用料金 2019年04月" becomes
                    // "部課別ご利用料金". The sheets follow the order of the arguments.
                    Assert.Equal(new[] { "部課別ご利用料金", "会社別ご利用料金", "通話明細内訳" }, new[] { book.Worksheet(1).Name, book.Worksheet(2).Name, book.Worksheet(3).Name });
                    // The trailing spaces of "営業部  " are not in the cell.
                    Assert.Equal("営業部", book.Worksheet(1).Cell(3, 1).GetString());
                    Assert.Equal(1234567m, book.Worksheet(1).Cell(3, 2).GetValue<decimal>());
                    // Amount cells are right-aligned.
                    Assert.Equal(XLAlignmentHorizontalValues.Right, book.Worksheet(1).Cell(3, 2).Style.Alignment.Horizontal);
                    Assert.Equal("#,##0", book.Worksheet(2).Cell(3, 2).Style.NumberFormat.Format);
                    Assert.Equal("ＭＳ Ｐゴシック", book.Worksheet(2).Cell(3, 2).Style.Font.FontName);
                    // The duration column of the call sheet gets one decimal place (12.5), while
                    // amounts on the other sheets use whole-number formats.
                    Assert.Equal("#,##0.0", book.Worksheet(3).Cell(3, 6).Style.NumberFormat.Format);
                    // Header cells are centred.
                    Assert.Equal(XLAlignmentHorizontalValues.Center, book.Worksheet(3).Cell(2, 2).Style.Alignment.Horizontal);
                    // The longer text in column 1 leaves it wider than the amount column.
                    Assert.True(book.Worksheet(1).Column(1).Width > book.Worksheet(1).Column(2).Width);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LinePageExportsTwoSheetsWithoutCallsAndThreeWithThem()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var lines = new List<List<object>>
            {
                new List<object> { "回線別ご利用料金" },
                new List<object> { "回線番号", "2019年04月", "2019年05月" },
                new List<object> { "0312345678", 0m, 2500m },
            };
            var details = new List<List<object>>
            {
                new List<object> { "ご利用料金内訳", "", 0m },
                new List<object> { "内訳", "税区分", "2019年04月" },
                new List<object> { "基本料", "課税", 1800m },
            };
            try
            {
                var model = new ByLineNumberModel("unused");
                Assert.Equal(true, model.ExportExcel(path, lines, details));
                using (var book = new XLWorkbook(path))
                {
                    Assert.Equal(2, book.Worksheets.Count);
                    Assert.Equal("回線別ご利用料金", book.Worksheet(1).Name);
                    Assert.Equal("ご利用料金内訳", book.Worksheet(2).Name);
                    // A zero amount (0m for 2019年04月) is written as an empty cell, while 2500
                    // stays a number.
                    Assert.Equal(string.Empty, book.Worksheet(1).Cell(3, 2).GetString());
                    Assert.Equal(2500m, book.Worksheet(1).Cell(3, 3).GetValue<decimal>());
                    // The 0m in the title row of the detail sheet still gets the amount format.
                    Assert.Equal("#,##0", book.Worksheet(2).Cell(1, 3).Style.NumberFormat.Format);
                    // The tax class cell "課税" is centred.
                    Assert.Equal(XLAlignmentHorizontalValues.Center, book.Worksheet(2).Cell(3, 2).Style.Alignment.Horizontal);
                    Assert.True(book.Worksheet(2).Column(1).Width > book.Worksheet(2).Column(2).Width);
                }

                // Writing again to the same path with a call list adds a third sheet, and a list
                // holding only its title row is enough to create it.
                Assert.True(model.ExportExcel(path, lines, details, new List<List<object>> { new List<object> { "通話明細内訳" } }));
                using (var book = new XLWorkbook(path))
                {
                    Assert.Equal("通話明細内訳", book.Worksheet(3).Name);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
