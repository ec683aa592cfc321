/*
 * Loads one line number's billing data from the transaction database into public properties, and
 * turns caller-prepared tables into an Excel workbook or a landscape A4 FlexReport.
 * FillLineNumberItems opens one data-access object, settles on a billing month that actually
 * appears in the fetched rows, and fills the properties in sequence, with each later query using
 * that settled month. The Excel exports do not read the properties: they take nested row/column
 * lists, name each sheet and style every cell by its row and column position. The print methods
 * load a report template, build header fields and 20 bound detail fields per part, and feed one
 * DataTable whose RepIndex column keeps each part's rows together. Every public method logs its
 * entry and exit and turns exceptions into a false or null result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.Model.Home.Details
{
    /// <summary>
    /// 回線番号別処理モデルクラス
    /// </summary>
    public class ByLineNumberModel
    {
        #region フィールド
        /// <summary>
        /// トランザクション1のコネクション文字列
        /// </summary>
        private string _tranDb1ConnectionString;
        #endregion フィールド
        #region プロパティ
        /// <summary>
        /// 回線別ご利用料金情報
        /// </summary>
        public List<ItemByLineNumber> BillingItemByLineNumber { get; set; }
        /// <summary>
        /// パンくずリスト情報
        /// </summary>
        public Dictionary<BreadcrumbLayer, 部課情報Ｆ> CrumbbreadList { get; set; }
        /// <summary>
        /// ご利用料金内訳情報
        /// </summary>
        public List<BillingDetailItem> BillingDeitalItems { get; set; }
        /// <summary>
        /// 通話明細内訳情報
        /// </summary>
        public List<通話明細内訳Ｆ> DetailedPhoneBill { get; private set; }
        /// <summary>
        /// データ取得した回線情報リスト
        /// </summary>
        public 部課回線情報リンクＦ LineNumberInfo { get; set; }
        /// <summary>
        /// データ取得した選択年月
        /// </summary>
        public DateTime CurrentYearMonth { get; set; }
        #endregion プロパティ

        #region

        /// <summary>
        /// The three sheet titles in workbook order: index 0 goes to the per-line usage sheet, 1 to
        /// the breakdown sheet and 2 to the call-detail sheet, matching the order in which the
        /// three-sheet ExportExcel fills them. The two-sheet ExportExcel also reads its names from
        /// here.
        /// </summary>
        private readonly string[] SheetNames =
        {
            "回線別ご利用料金", "ご利用料金内訳", "通話明細内訳"
        };

        /// <summary>
        /// Used only for its count by the two-sheet ExportExcel, to decide how many sheets the new
        /// workbook needs; the names themselves are taken from SheetNames.
        /// </summary>
        private readonly string[] SheetNamesExceptPhoneBilling =
            {
                "回線別ご利用料金", "ご利用料金内訳"
            };

        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tranDb1ConnectionString">トランザクション1のコネクション文字列</param>
        public ByLineNumberModel(string tranDb1ConnectionString)
        {
            // Only stored here; no connection is opened until FillLineNumberItems creates its
            // data-access object with this string.
            _tranDb1ConnectionString = tranDb1ConnectionString;
        }
        /// <summary>
        /// 回線別に紐づけられた利文金額及び明細を取得する
        /// </summary>
        /// <param name="from">取得対象開始年月</param>
        /// <param name="to">取得対象終了年月</param>
        /// <param name="selectedYearMonth">選択年月</param>
        /// <param name="newestYearMonth">表示対象年月</param>
        /// <param name="lineNumber">回線番号</param>
        public bool FillLineNumberItems(DateTime from, DateTime to, DateTime selectedYearMonth, DateTime newestYearMonth, string lineNumber)
        {
            // Pairs with the TraceEndMethod call in the finally block, so the end trace is written
            // whether the method returns true or false.
            Logger.TraceBeginMethod(GetType(), from, to, selectedYearMonth, newestYearMonth, lineNumber);
            try
            {
                // One data-access object serves every query below and is disposed when the block
                // ends, including when a query throws.
                using (HomeMainDataAccess homeMainDataAccess = new HomeMainDataAccess(_tranDb1ConnectionString,
                    500))
                {
                    // Fetches the per-line rows for the whole from–to range; their 請求年月 values are
                    // what the selected month is checked against next.
                    BillingItemByLineNumber = homeMainDataAccess.GetItemsByLineNumber(from, to, lineNumber);

                    // Distinct non-blank billing months found in the fetched rows. The query is
                    // deferred, so each Any and Max call below runs it again over
                    // BillingItemByLineNumber.
                    var yearMonthList = BillingItemByLineNumber.Where(i => !string.IsNullOrWhiteSpace(i.請求年月)).Select(i => i.請求年月).Distinct();

                    //足りなかった対策
                    if (yearMonthList.Any() && !yearMonthList.Any(ym => ym == selectedYearMonth.ToYearMonthString()))
                        selectedYearMonth = yearMonthList.Max().YearMonthToDateTime();

                    // Records the month actually used: if the fetched rows have months but none
                    // equals the requested one, the check above replaces it with the largest month
                    // string converted back to a DateTime; if the rows have no months at all, the
                    // requested month is kept. Callers should read this rather than the month they
                    // passed in.
                    CurrentYearMonth = selectedYearMonth;

                    // This and the two queries that follow take the possibly replaced month, so
                    // the breakdown, call details and line info describe the same month as
                    // CurrentYearMonth, while newestYearMonth is passed through unchanged.
                    BillingDeitalItems = homeMainDataAccess.GetBillingDetailItem(selectedYearMonth, newestYearMonth, lineNumber);

                    // Set only here, because the property has a private setter; outside code sees
                    // the call details from the most recent fill.
                    DetailedPhoneBill = homeMainDataAccess.GetDetailedPhoneBillByLineNumber(selectedYearMonth, newestYearMonth, lineNumber);

                    // Takes the display month before the selected month, the reverse of the
                    // argument order in the two calls above.
                    LineNumberInfo = homeMainDataAccess.GetLineNumberInfo(newestYearMonth, selectedYearMonth, lineNumber);

                    // Depends on the line above: the breadcrumb is looked up by that line's
                    // department code, so a null LineNumberInfo throws here and the method ends in
                    // the false return.
                    CrumbbreadList = homeMainDataAccess.GetCrumbbreadList(selectedYearMonth, LineNumberInfo.部課コード);
                }
                // Reached only when every query succeeded, so all six properties now hold results
                // for the same line and month.
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed. Properties assigned before the failing step
                // keep their new values while later ones keep what the previous call left, so
                // callers must check the return value before reading them.
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        #region

        /// <summary>
        /// Picks the style of one cell on the per-line usage sheet from its position alone: row 0
        /// is plain in every column, row 1 is centred except column 0, and from row 2 on every
        /// column except column 0 gets the "#,##0" thousands-separated integer format. A new style
        /// object is created for each cell.
        /// </summary>
        private C1.WPF.Excel.XLStyle GetLineBillingStyle(C1.WPF.Excel.C1XLBook xls, int rowIndex, int colIndex)
        {
            if (rowIndex == 0)
            {
                return new C1.WPF.Excel.XLStyle(xls)
                {
                    Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                };

            }
            else if (rowIndex == 1)
            {
                // Line number
                if (colIndex == 0)
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
                else
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        AlignHorz = C1.WPF.Excel.XLAlignHorzEnum.Center,
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
            }
            else
            {
                // Other
                if (colIndex == 0)
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };


                }
                else
                {
                    // Example: a decimal 1234567 written to such a cell displays as 1,234,567.
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        Format = "#,##0",
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
            }
        }

        /// <summary>
        /// Writes a grid into the sheet row by row and cell by cell. The row and column counters
        /// live outside the lambdas, so each inner step advances colIndex and each outer step
        /// resets it and moves down one row; rows may have different lengths and each cell lands at
        /// its own position.
        /// </summary>
        private void LineBillingListToExcelSheet(string sheetName, C1.WPF.Excel.XLSheet sheet, List<List<object>> cellData)
        {
            int rowIndex = 0;
            int colIndex = 0;

            sheet.Name = sheetName;

            cellData.ForEach(r =>
            {
                r.ForEach(c =>
                {
                    // Width is reassigned for every cell of the column, so every column used on
                    // this sheet ends up 1500 wide.
                    sheet.Columns[colIndex].Width = 1500;
                    sheet[rowIndex, colIndex].Style = GetLineBillingStyle(sheet.Book, rowIndex, colIndex);
                    // Decimal zero is written as an empty string so zero amounts show as blank
                    // cells; other decimals stay numeric so the style's number format applies, and
                    // non-decimal values are written as they are, so an int 0 still shows as 0.
                    // Example: 0m gives a blank cell, 3200m shows as 3,200 in a data column.
                    if (c is decimal)
                    {
                        decimal val = (decimal)c;
                        if (val == 0.0m)
                            sheet[rowIndex, colIndex].Value = string.Empty;
                        else
                            sheet[rowIndex, colIndex].Value = val;
                    }
                    else
                    {
                        sheet[rowIndex, colIndex].Value = c;
                    }
                    colIndex++;
                });
                // Resets the column counter before the next row; without it the next row would
                // continue to the right of the previous one.
                colIndex = 0;
                rowIndex++;
            });
        }

        /// <summary>
        /// Writes a grid the same way as LineBillingListToExcelSheet, but widths and styles are
        /// chosen by column first: column 0 is 4000 wide and plain, column 1 is 2000 wide and
        /// centred, and every later column is 1300 wide, centred in row 1 and formatted "#,##0" in
        /// every other row, row 0 included.
        /// </summary>
        private void BillingDetailListToExcelSheet(string sheetName, C1.WPF.Excel.XLSheet sheet, List<List<object>> cellData)
        {
            int rowIndex = 0;
            int colIndex = 0;

            sheet.Name = sheetName;

            cellData.ForEach(r =>
            {
                r.ForEach(c =>
                {
                    // colIndex is the captured counter, so the switch sees the column of the cell
                    // currently being written.
                    switch (colIndex)
                    {
                        case 0:
                            sheet.Columns[0].Width = 4000;
                            sheet[rowIndex, colIndex].Style
                                = new C1.WPF.Excel.XLStyle(sheet.Book)
                            {
                                Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                            };

                            break;
                        case 1:
                            sheet.Columns[1].Width = 2000;
                            sheet[rowIndex, colIndex].Style
                                = new C1.WPF.Excel.XLStyle(sheet.Book)
                                {
                                    AlignHorz = C1.WPF.Excel.XLAlignHorzEnum.Center,
                                    Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                                };

                            break;
                        default:
                            sheet.Columns[colIndex].Width = 1300;
                            // if header row
                            if (rowIndex == 1)
                            {
                                // Billing Type
                                sheet[rowIndex, colIndex].Style
                                    = new C1.WPF.Excel.XLStyle(sheet.Book)
                                    {
                                        AlignHorz = C1.WPF.Excel.XLAlignHorzEnum.Center,
                                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                                    };

                            }
                            else
                            {
                                // Other
                                sheet[rowIndex, colIndex].Style
                                    = new C1.WPF.Excel.XLStyle(sheet.Book)
                                    {
                                        Format = "#,##0",
                                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                                    };

                            }
                            break;
                    }

                    // Same zero-blanking as the other sheets: decimal 0 becomes an empty cell,
                    // other decimals stay numeric so "#,##0" applies to them.
                    if (c is decimal)
                    {
                        decimal val = (decimal)c;
                        if (val == 0.0m)
                            sheet[rowIndex, colIndex].Value = string.Empty;
                        else
                            sheet[rowIndex, colIndex].Value = val;
                    }
                    else
                    {
                        sheet[rowIndex, colIndex].Value = c;
                    }
                    colIndex++;
                });
                // Reset so the next row starts again at column 0.
                colIndex = 0;
                rowIndex++;
            });
        }

        /// <summary>
        /// Style for the call-detail sheet. Rows 0 and 1 follow the same pattern as
        /// GetLineBillingStyle; from row 2 on, column 0 is plain, column 5 is centred with the
        /// one-decimal "#,##0.0" format, and every other column is centred with no number format.
        /// Example: a decimal 1234.5 in column 5 displays as 1,234.5.
        /// </summary>
        private C1.WPF.Excel.XLStyle GetPhoneBillingSheetStyle(C1.WPF.Excel.C1XLBook xls, int row, int col)
        {
            if (row == 0)
            {
                return new C1.WPF.Excel.XLStyle(xls)
                {
                    Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                };

            }
            else if (row == 1)
            {
                // Line number
                if (col == 0)
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };


                }
                else
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        AlignHorz = C1.WPF.Excel.XLAlignHorzEnum.Center,
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
            }
            else
            {
                // Billing Type
                if (col == 0)
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
                // Amount
                else if (col == 5)
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        Format = "#,##0.0",
                        AlignHorz = C1.WPF.Excel.XLAlignHorzEnum.Center,
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
                else
                {
                    return new C1.WPF.Excel.XLStyle(xls)
                    {
                        AlignHorz = C1.WPF.Excel.XLAlignHorzEnum.Center,
                        Font = new C1.WPF.Excel.XLFont("ＭＳ Ｐゴシック", 11.0F)
                    };

                }
            }
        }

        /// <summary>
        /// Writes the call-detail grid with the same row-by-row walk as the other two sheets;
        /// column 0 is 1300 wide, every other column 1700, and styles come from
        /// GetPhoneBillingSheetStyle.
        /// </summary>
        private void PhoneBillingListToExcelSheet(string sheetName, C1.WPF.Excel.XLSheet sheet, List<List<object>> cellData)
        {
            int rowIndex = 0;
            int colIndex = 0;

            sheet.Name = sheetName;

            cellData.ForEach(r =>
            {
                r.ForEach(c =>
                {
                    // Column width
                    sheet.Columns[colIndex].Width = (colIndex == 0) ? 1300 : 1700;
                    // Each cell style
                    sheet[rowIndex, colIndex].Style = GetPhoneBillingSheetStyle(sheet.Book, rowIndex, colIndex);

                    // Decimal zero becomes a blank cell here too; a non-zero amount in column 5
                    // keeps its number so the one-decimal format applies.
                    if (c is decimal)
                    {
                        var val = (decimal)c;
                        if (val == 0.0m)
                            sheet[rowIndex, colIndex].Value = string.Empty;
                        else
                            sheet[rowIndex, colIndex].Value = val;
                    }
                    else
                    {
                        sheet[rowIndex, colIndex].Value = c;
                    }
                    colIndex++;
                });
                // Reset so the next row starts again at column 0.
                colIndex = 0;
                rowIndex++;
            });
        }
        #endregion

        /// <summary>
        /// 表示情報をEXCEL形式で出力する
        /// </summary>
        /// <param name="billingFeeListByLineNumberData">回線別情報データ</param>
        /// <param name="billingFeeByOfficeData">内訳情報データ</param>
        /// <param name="detailedTelephoneBillData">通話明細内訳データ</param>
        /// <returns></returns>
        public bool ExportExcel(string exportExcelFilePath
            , List<List<object>> billingFeeListByLineNumberData
            , List<List<object>> billingFeeByOfficeData
            , List<List<object>> detailedTelephoneBillData)
        {
            // Builds a new three-sheet workbook from three caller-prepared grids, each a list of
            // rows and each row a list of cell values, and saves it to exportExcelFilePath.
            // Returns true on success and false after logging if building or saving fails; only
            // the first two grids appear in the entry trace.
            Logger.TraceBeginMethod(GetType(), billingFeeListByLineNumberData.ToString(), billingFeeByOfficeData.ToString());
            try
            {

                var book = new C1.WPF.Excel.C1XLBook();

                // Ensure sheet count
                while (book.Sheets.Count < SheetNames.Count())
                {
                    // Adds sheets until the workbook has at least as many as SheetNames lists,
                    // three, because the fill calls below index sheets 0 to 2 directly.
                    book.Sheets.Add();
                }
                // Each helper also renames its sheet, so the sheet order in the file is the order
                // of these three calls.
                LineBillingListToExcelSheet(SheetNames[0], book.Sheets[0], billingFeeListByLineNumberData);
                BillingDetailListToExcelSheet(SheetNames[1], book.Sheets[1], billingFeeByOfficeData);
                PhoneBillingListToExcelSheet(SheetNames[2], book.Sheets[2], detailedTelephoneBillData);
                // Saved in OpenXml format; the path and its extension are used as given.
                book.Save(exportExcelFilePath, C1.WPF.Excel.FileFormat.OpenXml);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToFormattedMessage());
                // The error is logged and swallowed, so false is the caller's only signal that no
                // file was written.
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 印刷出力用の情報を取得する
        /// </summary>
        /// <param name="departmentTree">部課ツリー</param>
        /// <param name="billingFeeListByLineNumberHeader">回線毎利用料一覧ヘダー情報</param>
        /// <param name="billingFeeListByLineNumberItems">回線毎利用料一覧データ</param>
        /// <param name="billingFeeDetailHeader">ご利用金額内訳ヘダー情報</param>
        /// <param name="billingFeeDetailItems">ご利用金額内訳データ</param>
        /// <param name="caltevexAreaOffceHeader">地域会社内訳ヘダー情報</param>
        /// <param name="caltevexAreaOfficeItem">地域会社内訳データ</param>
        /// <param name="caltevexCommHeader">長距離通信会社内訳ヘダー情報</param>
        /// <param name="caltevexCommItem">長距離通信会社内訳データ</param>
        /// <param name="caltevexDocomoHeader">携帯電話会社内訳ヘダー情報</param>
        /// <param name="caltevexDocomoItem">携帯電話会社内訳データ</param>
        /// <returns></returns>
        public C1.WPF.FlexReport.C1FlexReport GetPrintDocument(string departmentTree
            , BillingPrintHeaderItem billingFeeListByLineNumberHeader, List<BillingPrintDetailLine> billingFeeListByLineNumberItems
            , BillingPrintHeaderItem billingFeeDetailHeader, List<BillingPrintDetailLine> billingFeeDetailItems
            , BillingPrintHeaderItem caltevexAreaOffceHeader, List<BillingPrintDetailLine> caltevexAreaOfficeItem
            , BillingPrintHeaderItem caltevexCommHeader, List<BillingPrintDetailLine> caltevexCommItem
            , BillingPrintHeaderItem caltevexDocomoHeader, List<BillingPrintDetailLine> caltevexDocomoItem)
        {
            // Builds a landscape A4 report with five parts, per-line usage, usage breakdown and
            // three further header/line pairs, each printed from its own header and lines, and
            // returns the generated report, or null after logging an error. departmentTree appears
            // only in the first part's group header.
            Logger.TraceBeginMethod(GetType(), billingFeeListByLineNumberHeader.ToString(), billingFeeListByLineNumberItems.ToString(), billingFeeDetailHeader.ToString(), billingFeeDetailItems.ToString());

            try
            {
                C1.WPF.FlexReport.C1FlexReport doc = new C1.WPF.FlexReport.C1FlexReport()
                {
                    PageSettings = new C1.WPF.Document.C1PageSettings()
                    {
                        PaperSize = System.Printing.PageMediaSizeName.ISOA4,
                        Landscape = true
                    }
                };

                // The template path is relative, so it resolves against the process's current
                // directory. The named report inside it must have a first group and at least five
                // subsections in its page header, group header and detail sections, because the
                // steps below index them 0 to 4.
                doc.Load(".\\BillingReport.flxr", "利用明細表示");
                doc.ReportName = "ビリング管理ツール";

                // Grouping on RepIndex in ascending order keeps each part's rows together in call
                // order; the values are the strings "1" to "5", which sort the same as the
                // numbers.
                C1.WPF.FlexReport.Group group = doc.Groups[0];
                group.GroupBy = "RepIndex";
                group.Sort = C1.WPF.FlexReport.SortEnum.Ascending;
                // Column layout shared with GetPrintFields: RepIndex, DataIndex and DataVisible,
                // then Data, Align, BackColor and ForeColor for each of 20 display positions,
                // giving 3 + 20 × 4 = 83 columns, the length of every row array built there.
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("RepIndex", typeof(string));
                dt.Columns.Add("DataIndex", typeof(int));
                dt.Columns.Add("DataVisible", typeof(bool));
                for (int i = 0; i < 20; i++)
                {
                    dt.Columns.Add("Data" + i.ToString(), typeof(string));
                    dt.Columns.Add("Align" + i.ToString(), typeof(int));
                    dt.Columns.Add("BackColor" + i.ToString(), typeof(System.Windows.Media.Color));
                    dt.Columns.Add("ForeColor" + i.ToString(), typeof(System.Windows.Media.Color));
                }

                // repIndex selects the subsection for the current part and, plus one, becomes that
                // part's RepIndex value; dataIndex numbers detail rows across all parts and is
                // passed from each GetPrintFields call to the next.
                int repIndex = 0;
                int dataIndex = 1;

                //回線毎利用料一覧
                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], billingFeeListByLineNumberHeader, true);
                // Only this first group header gets the timestamp and the department tree; the
                // later parts pass false and get just a small spacer above their title.
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], billingFeeListByLineNumberHeader, true, departmentTree);
                // Example: starting at 1 with four usage lines that each have items, the call
                // returns 5, so the breakdown's first row is numbered 5.
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, billingFeeListByLineNumberHeader, billingFeeListByLineNumberItems, repIndex + 1, dataIndex);
                repIndex++;

                //ご利用料内訳
                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], billingFeeDetailHeader, true);
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], billingFeeDetailHeader, false);
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, billingFeeDetailHeader, billingFeeDetailItems, repIndex + 1, dataIndex);
                repIndex++;

                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], caltevexAreaOffceHeader, true);
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], caltevexAreaOffceHeader, false);
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, caltevexAreaOffceHeader, caltevexAreaOfficeItem, repIndex + 1, dataIndex);
                repIndex++;

                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], caltevexCommHeader, true);
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], caltevexCommHeader, false);
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, caltevexCommHeader, caltevexCommItem, repIndex + 1, dataIndex);
                repIndex++;

                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], caltevexDocomoHeader, true);
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], caltevexDocomoHeader, false);
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, caltevexDocomoHeader, caltevexDocomoItem, repIndex + 1, dataIndex);
                repIndex++;

                //DataSourceプロパティにデータテーブルを設定
                doc.DataSource.Recordset = dt;

                //ページ番号を表示するTextBoxの作成
                C1.WPF.FlexReport.TextField page = new C1.WPF.FlexReport.TextField
                {
                    Align = C1.WPF.FlexReport.FieldAlignEnum.CenterBottom,
                    Text = "=[Page] & \" / \" & [Pages]",
                    Top = 0,
                    Left = 0,
                    Width = doc.Layout.Width,
                    Height = 284,
                    Font = { Name = "ＭＳ Ｐゴシック", Size = 10 }
                };
                // The expression is evaluated per page, so the footer shows, for example, "2 / 7"
                // on the second of seven pages.
                doc.Sections.PageFooter.Fields.Add(page);

                // Builds the pages from the DataTable now, so the returned report already holds
                // its generated pages.
                doc.Generate();

                return doc;
            }
            catch (Exception ex)
            {
                Logger.Error("印刷出力中、エラーが発生しました。\nStackTrace={0}", ex.ToFormattedMessage());
                // Null is the caller's only signal of failure; the details are in the error log.
                return null;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        #region

        /// <summary>
        /// Full-width, 284-tall, left-aligned text field for the department tree;
        /// GetPrintPageHeaders sets its Top and uses this Height to advance its running height.
        /// </summary>
        private C1.WPF.FlexReport.TextField GetDepartmentPrintField(C1.WPF.FlexReport.C1FlexReport doc, string departmentTree)
        {
            return new C1.WPF.FlexReport.TextField
            {
                Align = C1.WPF.FlexReport.FieldAlignEnum.LeftTop,
                Text = departmentTree,
                Top = 0,
                Left = 0,
                Width = doc.Layout.Width,
                Height = 284,
                Font = { Name = "ＭＳ Ｐゴシック", Size = 12 }
            };
        }

        /// <summary>
        /// 印刷ページのヘダー部分を取得する
        /// </summary>
        /// <param name="doc">レポートドキュメントオブジェクト</param>
        /// <param name="sec">挿入先セクション</param>
        /// <param name="header">ヘダー情報</param>
        /// <param name="isPage">出力先のページ</param>
        /// <param name="tree">部課ツリー</param>
        /// <returns></returns>
        private bool GetPrintPageHeaders(C1.WPF.FlexReport.C1FlexReport doc, C1.WPF.FlexReport.SubSection sec, BillingPrintHeaderItem header, bool isPage, string tree = "")
        {
            // Fills one header subsection by stacking fields top to bottom, adding each field's
            // height to a running total and resizing the section after each step. Worked heights:
            // a page header with a tree is 193 + 284 + 567 + 299 = 1343, without a tree 193 + 57 +
            // 567 + 299 = 1116, and a header with isPage false is 40 + 567 + 299 = 906. It always
            // returns true.
            sec.Visible = true;

            //1項目当たりの横幅を計算
            double widthCell = Math.Floor(doc.Layout.Width * 100 / header.HeaderItems.Count) / 100;

            double left = 0;
            double height = 0;


            // With isPage true a right-aligned timestamp of the build time goes first, then either
            // the department tree or a 57 spacer; with false only a 40 spacer precedes the title.
            if (isPage)
            {
                C1.WPF.FlexReport.TextField now = new C1.WPF.FlexReport.TextField
                {
                    Align = C1.WPF.FlexReport.FieldAlignEnum.RightBottom,
                    Text = string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now),
                    Top = 0,
                    Left = 0,
                    Width = doc.Layout.Width,
                    MarginBottom = 0,
                    Height = 193,
                    Font = { Name = "ＭＳ Ｐゴシック", Size = 10 }
                };
                sec.Fields.Add(now);

                height += 193;
                sec.Height = height;

                // A null or empty tree gets the 57 spacer instead of the department field.
                if (!string.IsNullOrEmpty(tree))
                {
                    C1.WPF.FlexReport.TextField departmentName = GetDepartmentPrintField(doc, tree);
                    departmentName.Top = height;
                    sec.Fields.Add(departmentName);

                    height += departmentName.Height;
                    sec.Height = height;
                }
                else
                {
                    height += 57;
                    sec.Height = height;
                }
            }
            else
            {
                height += 40;
                sec.Height = height;
            }

            double marginSmallD = 57;
            double marginD = 567;
            double heightD = 299;

            // Title line across the full page width, 567 tall with 57 margins on every side,
            // placed under whatever the branches above added.
            C1.WPF.FlexReport.TextField widthTextField = new C1.WPF.FlexReport.TextField
            {
                Align = C1.WPF.FlexReport.FieldAlignEnum.LeftMiddle,
                Text = header.HeaderText,
                Top = height,
                Left = 0,
                MarginTop = marginSmallD,
                MarginLeft = marginSmallD,
                MarginBottom = marginSmallD,
                MarginRight = marginSmallD,
                Width = doc.Layout.Width,
                Height = marginD,
                Font = { Name = "ＭＳ ゴシック", Size = 14 }
            };

            sec.Fields.Add(widthTextField);
            height += marginD;
            sec.Height = height;

            // Column headings sit side by side, each widthCell wide: the page width divided evenly
            // by the heading count and truncated to two decimals. Example: width 15000 with 7
            // headings gives floor(214285.71…) / 100 = 2142.85.
            left = 0;
            foreach (BillingPrintDetailItem item in header.HeaderItems)
            {
                // Maps the item's horizontal alignment to a bottom-anchored field alignment: Left
                // to LeftBottom, Right to RightBottom and anything else to CenterBottom;
                // GetPrintFields uses the same mapping for detail cells.
                C1.WPF.FlexReport.FieldAlignEnum align = item.Align == C1.WPF.Document.AlignHorzEnum.Left ? C1.WPF.FlexReport.FieldAlignEnum.LeftBottom : item.Align == C1.WPF.Document.AlignHorzEnum.Right ? C1.WPF.FlexReport.FieldAlignEnum.RightBottom : C1.WPF.FlexReport.FieldAlignEnum.CenterBottom;
                C1.WPF.FlexReport.TextField createTextField = new C1.WPF.FlexReport.TextField
                {
                    Align = align,
                    Text = item.Text,
                    Top = height,
                    Left = left,
                    MarginTop = marginSmallD,
                    MarginLeft = marginSmallD,
                    MarginBottom = marginSmallD,
                    MarginRight = marginSmallD,
                    Width = widthCell,
                    Height = heightD,
                    BackColor = System.Windows.Media.Colors.DarkBlue,
                    ForeColor = System.Windows.Media.Colors.White,
                    Border = new C1.WPF.Document.Border((21), System.Windows.Media.Colors.Black,C1.WPF.Document.DashStyle.Solid),
                    Font = { Name = "ＭＳ Ｐゴシック", Size = 8 }
                };

                sec.Fields.Add(createTextField);
                // Columns are placed left to right by accumulating widthCell, so the heading at
                // position n starts at n × widthCell.
                left += widthCell;
            }

            // The heading row is 299 tall, the same height the detail fields start with.
            height += heightD;
            sec.Height = height;

            return true;
        }

        /// <summary>
        /// 印刷ページの詳細部分を取得する
        /// </summary>
        /// <param name="doc">印刷ドキュメントオブジェクト</param>
        /// <param name="sec">挿入先セクション</param>
        /// <param name="dt">挿入先テーブル</param>
        /// <param name="header">ヘダー情報</param>
        /// <param name="items">詳細情報</param>
        /// <param name="repIndex">出力先ページ数</param>
        /// <param name="dataIndex">挿入するDataTableのコラム項目Index</param>
        /// <returns></returns>
        private int GetPrintFields(C1.WPF.FlexReport.C1FlexReport doc, C1.WPF.FlexReport.SubSection sec, System.Data.DataTable dt, BillingPrintHeaderItem header, List<BillingPrintDetailLine> items, int repIndex, int dataIndex)
        {
            // Builds the detail subsection for one part and appends that part's rows to the shared
            // DataTable, returning the next unused DataIndex. GrowOnly lets the section grow when
            // wrapped text needs room but never shrink below the 299 set below.
            sec.Visible = true; sec.AutoHeight = C1.WPF.FlexReport.AutoSizeBehavior.GrowOnly;

            double wideCell = Math.Floor(doc.Layout.Width * 100 / header.HeaderItems.Count) / 100;
            double left = 0;
            double marginSmallD = 57;
            double widthD = 299;
            int idx = 0;

            // Always creates 20 fields named and bound to Data0 to Data19, matching the table's 20
            // Data columns. Positions beyond the heading count are hidden but still advance left,
            // so the visible fields line up with the headings of GetPrintPageHeaders, which use
            // the same width calculation.
            for (idx = 0; idx < 20; idx++)
            {
                //Detail作成
                C1.WPF.FlexReport.TextField textField = new C1.WPF.FlexReport.TextField
                {
                    Name = "Data" + idx.ToString(),
                    Align = C1.WPF.FlexReport.FieldAlignEnum.CenterBottom,
                    Anchor = C1.WPF.FlexReport.AnchorEnum.Area,
                    AutoHeight = C1.WPF.FlexReport.AutoSizeBehavior.GrowOnly,
                    Top = 0,
                    Left = left,
                    MarginTop = marginSmallD,
                    MarginLeft = marginSmallD,
                    MarginBottom = marginSmallD,
                    MarginRight = marginSmallD,
                    WordWrap = true,
                    Width = wideCell,
                    Height = widthD,
                    BackColor = System.Windows.Media.Colors.White,
                    ForeColor = System.Windows.Media.Colors.Black,
                    Border = new C1.WPF.Document.Border(21, System.Windows.Media.Colors.Black, C1.WPF.Document.DashStyle.Solid),
                    Visible = idx < header.HeaderItems.Count,
                    Text = { Expression = "Data" + idx.ToString() },
                    Font = { Name = "ＭＳ Ｐゴシック", Size = 8 }
                };
                sec.Fields.Add(textField);

                left += wideCell;
            }
            sec.Height = widthD;

            foreach (BillingPrintDetailLine billingItem in items)
            {
                // A line with no items produces no row and does not use up a DataIndex.
                if (0 < billingItem.Items.Count)
                {
                    // One slot per table column: 3 leading values plus 4 for each of 20 positions,
                    // 83 in all, so a line is expected to carry at most 20 items.
                    object[] row = new object[83];
                    int colIdx = 0;
                    // Stored as a string to match the string-typed RepIndex column that the report
                    // groups on.
                    row[colIdx++] = repIndex.ToString();
                    row[colIdx++] = dataIndex;
                    row[colIdx++] = true;

                    //名前の前に階層レベル分のスペースを入れる
                    string hierarchyBlank = billingItem.HierarcyLevel.ToHierarchyBlank();
                    // The prefix is built once per line: indentation for the hierarchy level and,
                    // for grouping lines, ＋ when collapsed or － when expanded. Only the first item
                    // gets it, so a collapsed grouping line's first item "X" becomes the
                    // indentation plus "＋X".
                    string groupingMark = billingItem.IsGroupingLine ? (billingItem.IsCollapse ? "＋" : "－") : string.Empty;
                    int itemIdx = 0;
                    foreach (BillingPrintDetailItem item in billingItem.Items)
                    {
                        string prefix = (itemIdx == 0) ? hierarchyBlank + groupingMark : string.Empty;
                        row[colIdx++] = prefix + item.Text;
                        C1.WPF.FlexReport.FieldAlignEnum align = (item.Align == C1.WPF.Document.AlignHorzEnum.Left) ? C1.WPF.FlexReport.FieldAlignEnum.LeftBottom :
                            (item.Align == C1.WPF.Document.AlignHorzEnum.Right) ? C1.WPF.FlexReport.FieldAlignEnum.RightBottom :
                            C1.WPF.FlexReport.FieldAlignEnum.CenterBottom;
                        row[colIdx++] = (int)align;
                        // Items whose IsItemExist is false are shaded dark grey; grouping lines
                        // override both colours with light cyan on dark blue for every item.
                        System.Windows.Media.Color backColor = item.IsItemExist ? System.Windows.Media.Colors.White : System.Windows.Media.Colors.DarkGray;
                        System.Windows.Media.Color foreColor = System.Windows.Media.Colors.Black;
                        if (billingItem.IsGroupingLine)
                        {
                            backColor = System.Windows.Media.Colors.LightCyan;
                            foreColor = System.Windows.Media.Colors.DarkBlue;
                        }
                        row[colIdx++] = backColor;
                        row[colIdx++] = foreColor;
                        itemIdx++;
                    }
                    // Pads the remaining positions with empty text, centred alignment and black on
                    // light cyan so every row fills all 83 slots. Example: 7 items fill slots 3 to
                    // 30 and the padding fills 31 to 82.
                    for (; itemIdx < 20; itemIdx++)
                    {
                        row[colIdx++] = string.Empty;
                        row[colIdx++] = (int)C1.WPF.FlexReport.FieldAlignEnum.CenterBottom;
                        row[colIdx++] = System.Windows.Media.Colors.LightCyan;
                        row[colIdx++] = System.Windows.Media.Colors.Black;
                    }
                    dt.Rows.Add(row);
                    dataIndex++;
                }
            }

            // When the part has no lines at all, one blank row with DataVisible false is added so
            // the part still has a record under its RepIndex group; it uses up one DataIndex. A
            // non-empty list whose lines all have zero items adds no row.
            if (items.Count == 0)
            {
                object[] emptyRow = new object[83];
                int colIdx = 0;
                emptyRow[colIdx++] = repIndex.ToString();
                emptyRow[colIdx++] = dataIndex;
                emptyRow[colIdx++] = false;
                for (int itemIdx = 0; itemIdx < 20; itemIdx++)
                {
                    emptyRow[colIdx++] = string.Empty;
                    emptyRow[colIdx++] = (int)C1.WPF.FlexReport.FieldAlignEnum.CenterBottom;
                    emptyRow[colIdx++] = System.Windows.Media.Colors.LightCyan;
                    emptyRow[colIdx++] = System.Windows.Media.Colors.Black;
                }
                dt.Rows.Add(emptyRow);
                dataIndex++;
            }
            // Example: starting at 5 with three lines that have items, rows 5, 6 and 7 are added
            // and 8 is returned.
            return dataIndex;
        }
        #endregion

        /// <summary>
        /// Two-part variant of GetPrintDocument with the same template, table layout and page
        /// footer, building only the per-line usage part and the breakdown part; it returns the
        /// report typed as object, or null after logging an error.
        /// </summary>
        public object GetPrintDocument(string departmentTree
            , BillingPrintHeaderItem billingFeeListByLineNumberHeader, List<BillingPrintDetailLine> billingFeeListByLineNumberItems
            , BillingPrintHeaderItem billingFeeDetailHeader, List<BillingPrintDetailLine> billingFeeDetailItems)
        {
            Logger.TraceBeginMethod(GetType(), billingFeeListByLineNumberHeader.ToString(), billingFeeListByLineNumberItems.ToString(), billingFeeDetailHeader.ToString(), billingFeeDetailItems.ToString());

            try
            {
                C1.WPF.FlexReport.C1FlexReport doc = new C1.WPF.FlexReport.C1FlexReport()
                {
                    PageSettings = new C1.WPF.Document.C1PageSettings()
                    {
                        PaperSize = System.Printing.PageMediaSizeName.ISOA4,
                        Landscape = true
                    }
                };

                doc.Load(".\\BillingReport.flxr", "利用明細表示");
                doc.ReportName = "ビリング管理ツール";

                C1.WPF.FlexReport.Group group = doc.Groups[0];
                group.GroupBy = "RepIndex";
                group.Sort = C1.WPF.FlexReport.SortEnum.Ascending;
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("RepIndex", typeof(string));
                dt.Columns.Add("DataIndex", typeof(int));
                dt.Columns.Add("DataVisible", typeof(bool));
                for (int i = 0; i < 20; i++)
                {
                    dt.Columns.Add("Data" + i.ToString(), typeof(string));
                    dt.Columns.Add("Align" + i.ToString(), typeof(int));
                    dt.Columns.Add("BackColor" + i.ToString(), typeof(System.Windows.Media.Color));
                    dt.Columns.Add("ForeColor" + i.ToString(), typeof(System.Windows.Media.Color));
                }


                int repIndex = 0;
                int dataIndex = 1;


                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], billingFeeListByLineNumberHeader, true);
                // As in the five-part version, only the first part's group header carries the
                // timestamp and the department tree.
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], billingFeeListByLineNumberHeader, true, departmentTree);
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, billingFeeListByLineNumberHeader, billingFeeListByLineNumberItems, repIndex + 1, dataIndex);
                repIndex++;


                this.GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], billingFeeDetailHeader, true);
                this.GetPrintPageHeaders(doc, group.SectionHeader.SubSections[repIndex], billingFeeDetailHeader, false);
                dataIndex = this.GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, billingFeeDetailHeader, billingFeeDetailItems, repIndex + 1, dataIndex);
                repIndex++;

                doc.DataSource.Recordset = dt;

                C1.WPF.FlexReport.TextField page = new C1.WPF.FlexReport.TextField
                {
                    Align = C1.WPF.FlexReport.FieldAlignEnum.CenterBottom,
                    Text = "=[Page] & \" / \" & [Pages]",
                    Top = 0,
                    Left = 0,
                    Width = doc.Layout.Width,
                    Height = 284,
                    Font = { Name = "ＭＳ Ｐゴシック", Size = 10 }
                };
                doc.Sections.PageFooter.Fields.Add(page);
                // Render is called before Generate here, while the five-part version calls only
                // Generate.
                doc.Render();
                doc.Generate();

                return doc;
            }
            catch (Exception ex)
            {
                Logger.Error("印刷出力中、エラーが発生しました。\nStackTrace={0}", ex.ToFormattedMessage());
                return null;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// Two-sheet variant that returns a boxed bool as object: true after saving, false after a
        /// logged failure. It creates only as many sheets as SheetNamesExceptPhoneBilling has and
        /// writes the usage and breakdown grids.
        /// </summary>
        public object ExportExcel(string exportExcelFilePath
            , List<List<object>> billingFeeListByLineNumberData
            , List<List<object>> billingFeeDetailData)
        {
            Logger.TraceBeginMethod(GetType(), billingFeeListByLineNumberData.ToString());

            try
            {
                C1.WPF.Excel.C1XLBook book = new C1.WPF.Excel.C1XLBook();
                // Ensure sheet count
                while (book.Sheets.Count < SheetNamesExceptPhoneBilling.Count())
                {
                    book.Sheets.Add();
                }
                // Sheet names come from SheetNames[0] and [1], which match the two entries of
                // SheetNamesExceptPhoneBilling.
                this.LineBillingListToExcelSheet(SheetNames[0], book.Sheets[0], billingFeeListByLineNumberData);
                this.BillingDetailListToExcelSheet(SheetNames[1], book.Sheets[1], billingFeeDetailData);
                // Saved in the same OpenXml format as the three-sheet export, to the path as
                // given.
                book.Save(exportExcelFilePath, C1.WPF.Excel.FileFormat.OpenXml);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

    }
}
