/*
 * Supports a screen that totals billing breakdown rows by department, line number, billing line
 * number and breakdown name, then writes the rows to an Excel workbook or a FlexReport print
 * document. The two fill-in methods load the dropdown lists. GetSearchResultStatus counts the
 * matching rows, checks the count against the warning and limit thresholds, and records the chosen
 * conditions in the current* fields. FillSearchResult loads the rows and their total. ExportExcel
 * and GetPrintDocument only read that stored state, so they reflect whatever the last status check
 * and fill left behind. A non-empty department code needs DepartmentItems to be loaded before the
 * status check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using C1.WPF.Document;
using C1.WPF.Excel;
using C1.WPF.FlexReport;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;
using DashStyle = C1.WPF.Document.DashStyle;

namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>内訳別集計表示画面のバインディングモデルクラス</summary>
    public class CountingModel
    {
        #region メンバ変数
        /// <summary>ワーニング件数</summary>
        private int _warnintCount;

        /// <summary>リミット件数</summary>
        private int _limitCount;

        /// <summary>トランザクションデータベース1の接続文字列</summary>
        private string _tranDb1ConnectionString;

        /// <summary>検索対象の部課コード</summary>
        private string currentDepartmentCode = string.Empty;

        /// <summary>検索対象の部課名</summary>
        private string currentDepartmentName = string.Empty;

        /// <summary>検索対象の回線番号</summary>
        private string currentLineNumber = string.Empty;

        /// <summary>検索対象の請求回線番号</summary>
        private string currentBillingLineNumber = string.Empty;

        /// <summary>検索対象の内訳名</summary>
        private string currentDetailName = string.Empty;

        /// <summary>表示対象月</summary>
        private string currentYearMonth = string.Empty;

        /// <summary>Excel印刷フォーマット（5.4.1.2.2 内訳別集計表示）</summary>
        private readonly List<ExcelGridFormat> _UchiwakebetsuShuukeiExcelFormats = new List<ExcelGridFormat>()
                                                                                     {
                                                                                         new ExcelGridFormat() { Header = "部課名", Width = 2500 },
                                                                                         new ExcelGridFormat() { Header = "回線番号", Width = 1500 },
                                                                                         new ExcelGridFormat() { Header = "請求回線番号", Width = 1500 },
                                                                                         new ExcelGridFormat() { Header = "請求会社", Width = 1500 },
                                                                                         new ExcelGridFormat() { Header = "利用会社", Width = 3000 },
                                                                                         new ExcelGridFormat() { Header = "内訳名", Width = 4000 },
                                                                                         new ExcelGridFormat() { Header = "税区分", Width = 2500 },
                                                                                         new ExcelGridFormat() { Header = "内訳金額", Width = 2000 }
                                                                                     };

        /// <summary>印刷フォーマット（5.4.1.2.3 内訳別集計表示印刷出力パターン）</summary>
        private readonly List<PrintTableFormat> _uchiwakeShuukeiPrintTableFormats = new List<PrintTableFormat>()
                                                                                                       {
                                                                                                           new PrintTableFormat() { Header = "部課名", Width = 2500U },
                                                                                                           new PrintTableFormat() { Header = "回線番号", Width = 1500U },
                                                                                                           new PrintTableFormat() { Header = "請求回線番号", Width = 1500U },
                                                                                                           new PrintTableFormat() { Header = "請求会社", Width = 1500U },
                                                                                                           new PrintTableFormat() { Header = "利用会社", Width = 3000U },
                                                                                                           new PrintTableFormat() { Header = "内訳名", Width = 4000U },
                                                                                                           new PrintTableFormat() { Header = "税区分", Width = 2500U },
                                                                                                           new PrintTableFormat() { Header = "内訳金額", Width = 2000U }
                                                                                                       };
        #endregion

        #region プロパティ
        /// <summary>部課リストを取得、設定する</summary>
        public List<部課情報Ｆ> DepartmentItems { get; private set; }

        /// <summary>回線番号リストを取得、設定する</summary>
        public List<利用料金内訳Ｆ> LineNumberItems { get; private set; }

        /// <summary>請求回線番号リストを取得、設定する</summary>
        public List<利用料金内訳Ｆ> BillingLineNumberItems { get; private set; }

        /// <summary>内訳名リストを取得、設定する</summary>
        public List<利用料金内訳Ｆ> DetailNameItems { get; private set; }

        /// <summary>検索結果のリストを取得、設定する</summary>
        public List<BillingStatementItem> SearchResult { get; private set; }

        /// <summary>検索結果の内訳金額合計を取得、設定する</summary>
        public decimal SearchResultTotalPrice { get; private set; }

        /// <summary>検索結果の件数を取得、設定する</summary>
        public int ResultCount { get; private set; }
        #endregion

        #region 公開メソッド（検索条件制御用）
        /// <summary>コンストラクタ</summary>
        /// <param name="warningCount">ワーニング件数</param>
        /// <param name="limitCount">リミット件数</param>
        /// <param name="tranDb1ConnectionString">トランザクションデータベース1の接続文字列</param>
        public CountingModel(int warningCount, int limitCount, string tranDb1ConnectionString)
        {
            // Both thresholds are stored as given, with no check on their order or sign;
            // GetSearchResultStatus compares ResultCount against them.
            _warnintCount = warningCount;
            _limitCount = limitCount;
            // Every public data method opens its own CountingDataAccess with this string and
            // disposes it before returning, so no connection outlives a call.
            _tranDb1ConnectionString = tranDb1ConnectionString;
        }

        /// <summary>検索条件リストのフィルイン（部課基準）</summary>
        /// <param name="departmentCode">部課コード。空文字や、nullの指定可能</param>
        /// <param name="yearMonth">年月yyyyMM</param>
        public bool FillSearchConditionListByDepartmentCode(string departmentCode, string yearMonth)
        {
            // Traces entry with the arguments; the finally block traces exit on both the success
            // and the failure path.
            Logger.TraceBeginMethod(GetType(), departmentCode, yearMonth);
            try
            {
                // The using block disposes the data access object even when one of the four
                // queries throws.
                using (var dao = new CountingDataAccess(_tranDb1ConnectionString))
                {
                    // The four lists are assigned one after another. If a later query throws, the
                    // earlier properties already hold the new lists while the later ones keep
                    // their previous values, and the method returns false.
                    DepartmentItems = dao.GetDepartmentItemsByDepartmentCode(departmentCode, yearMonth);
                    LineNumberItems = dao.GetLineNumberItemsByDepartmentCode(departmentCode, yearMonth);
                    BillingLineNumberItems = dao.GetBillingLineNumberItemsByDepartmentCode(departmentCode, yearMonth);
                    DetailNameItems = dao.GetDetailNameItemsByDepartmentCode(departmentCode, yearMonth);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("データベース接続中、エラーが発生しました。" + "\nStackTrace={0}", ex.ToFormattedMessage());
                // Any exception from opening the connection or running a query becomes false;
                // callers get no exception and must check the return value.
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            // Reached only when all four lists have been reassigned from the department-based
            // queries.
            return true;
        }

        /// <summary>検索条件リストのフィルイン（回線番号基準）</summary>
        /// <param name="lineNumber">回線番号。空文字や、nullの指定可能</param>
        /// <param name="yearMonth">年月yyyyMM</param>
        public bool FillSearchConditionListByLineNumber(string lineNumber, string yearMonth)
        {
            // Same sequence as the department-based fill, but each list is queried by line number
            // instead of department code.
            Logger.TraceBeginMethod(GetType(), lineNumber, yearMonth);
            try
            {
                using (var dao = new CountingDataAccess(_tranDb1ConnectionString))
                {
                    // As in the department-based fill, a failure partway leaves the earlier lists
                    // replaced and the later ones unchanged.
                    DepartmentItems = dao.GetDepartmentItemsByLineNumber(lineNumber, yearMonth);
                    LineNumberItems = dao.GetLineNumberItemsByLineNumber(lineNumber, yearMonth);
                    BillingLineNumberItems = dao.GetBillingLineNumberItemsByLineNumber(lineNumber, yearMonth);
                    DetailNameItems = dao.GetDetailNameItemsByLineNumber(lineNumber, yearMonth);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("データベース接続中、エラーが発生しました。" + "\nStackTrace={0}", ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            // True only when all four line-number-based queries completed.
            return true;
        }
        #endregion

        #region 公開メソッド（検索結果制御用）
        /// <summary>検索結果のステータスを取得する</summary>
        /// <param name="departmentCode">部課コード</param>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="billingLineNumber">請求回線番号</param>
        /// <param name="detailName">内訳名</param>
        /// <param name="yearMonth">年月(yyyyMM)</param>
        /// <returns>検索結果ステータス</returns>
        public SearchResultStatus GetSearchResultStatus(string departmentCode, string lineNumber, string billingLineNumber, string detailName, string yearMonth)
        {
            // All five conditions are traced; any of them may be empty, because the data access
            // layer receives them unchanged.
            Logger.TraceBeginMethod(GetType(), departmentCode, lineNumber, billingLineNumber, detailName, yearMonth);
            try
            {
                using (var dao = new CountingDataAccess(_tranDb1ConnectionString))
                {
                    // Only the count is queried here, so an oversized result can be rejected
                    // before any rows are loaded.
                    this.ResultCount = dao.GetBillingStatementParentItemCount(departmentCode, lineNumber, billingLineNumber, detailName, yearMonth);
                    // The conditions are stored before the threshold checks, so the Excel and
                    // print headings show these conditions even when the status is LimitCountOver
                    // or WarningCountOver.
                    this.currentDepartmentCode = departmentCode;
                    // Looks up the name in the already loaded DepartmentItems; FirstOrDefault
                    // gives null when no entry matches. If DepartmentItems was never filled, Where
                    // throws and the catch returns Error.
                    this.currentDepartmentName = string.IsNullOrEmpty(departmentCode) ? string.Empty : (this.DepartmentItems.Where(p => p.部課コード == departmentCode).Select(p => p.部課名)).FirstOrDefault();
                    this.currentLineNumber = lineNumber;
                    this.currentBillingLineNumber = billingLineNumber;
                    this.currentDetailName = detailName;
                    this.currentYearMonth = yearMonth;

                    // Checks run in order: limit, then warning, then zero. With warning 1000 and
                    // limit 5000, a count of 6000 gives LimitCountOver, 1500 gives
                    // WarningCountOver, 0 gives NoResultExist and 10 falls through to Normal.
                    if (ResultCount >= _limitCount)
                    {
                        return SearchResultStatus.LimitCountOver;
                    }

                    // Because this check comes before the zero check, a warning count of 0 or less
                    // makes an empty result report WarningCountOver instead of NoResultExist.
                    if (ResultCount >= _warnintCount)
                    {
                        return SearchResultStatus.WarningCountOver;
                    }

                    if (ResultCount <= 0)
                    {
                        return SearchResultStatus.NoResultExist;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("データベース接続中、エラーが発生しました。" + "\nStackTrace={0}", ex.ToFormattedMessage());
                // The current* fields may already hold the new conditions when a later step
                // throws, because they are assigned before the checks.
                return SearchResultStatus.Error;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            // Normal means 0 < ResultCount < warning count, given that the warning count is at
            // most the limit count.
            return SearchResultStatus.Normal;
        }

        /// <summary>検索結果をクリアする</summary>
        public void ClearSearchResult()
        {
            // Resets every stored condition and result so later exports print no conditions.
            // ResultCount and the four dropdown lists are left as they are.
            this.currentDepartmentCode = string.Empty;
            this.currentDepartmentName = string.Empty;
            this.currentLineNumber = string.Empty;
            this.currentBillingLineNumber = string.Empty;
            this.currentDetailName = string.Empty;
            this.currentYearMonth = string.Empty;
            // An empty list rather than null, so ExportExcel and GetPrintDocument still write the
            // total row, showing 0.
            this.SearchResult = new List<BillingStatementItem>();
            this.SearchResultTotalPrice = decimal.Zero;
        }

        /// <summary>検索結果リストのフィルイン</summary>
        /// <param name="departmentCode">部課コード</param>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="billingLineNumber">請求回線番号</param>
        /// <param name="detailName">内訳名</param>
        /// <param name="yearMonth">年月yyyyMM</param>
        public bool FillSearchResult(string departmentCode, string lineNumber, string billingLineNumber, string detailName, string yearMonth)
        {
            // Normally called after GetSearchResultStatus with the same conditions, because the
            // exports take their headings from the current* fields set there and not from these
            // arguments.
            Logger.TraceBeginMethod(GetType(), departmentCode, lineNumber, billingLineNumber, detailName, yearMonth);
            try
            {
                using (var dao = new CountingDataAccess(_tranDb1ConnectionString))
                {
                    // Loads every matching row with no cap; the count check in
                    // GetSearchResultStatus is the only thing that limits the size.
                    this.SearchResult = dao.GetBillingStatementParentItems(departmentCode, lineNumber, billingLineNumber, detailName, yearMonth);
                    // Sums only rows whose 親子区分 is 0 and whose 再掲表示 is the char '0', treating a
                    // null amount as zero. Rows of 1000 (0,'0'), 500 (1,'0'), 300 (0,'1') and null
                    // (0,'0') total 1000.
                    this.SearchResultTotalPrice = this.SearchResult.Where(p => p.利用料金内訳ｆ.親子区分 == 0 && p.利用料金内訳ｆ.再掲表示 == '0').Select(p => p.利用料金内訳ｆ.内訳金額 ?? decimal.Zero).Sum();
                }
            }
            catch (Exception ex)
            {
                // On failure the rows, the total and the stored conditions are all reset, so a
                // later export shows an empty table with no conditions.
                this.ClearSearchResult();
                Logger.Error("データベース接続中、エラーが発生しました。" + "\nStackTrace={0}", ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            // SearchResult and SearchResultTotalPrice are now consistent with each other.
            return true;
        }
        #endregion

        #region 公開メソッド（Excel出力）
        /// <summary>Excelファイルを出力する</summary>
        /// <param name="excelPath">Excelの絶対パス</param>
        /// <param name="targetPosition">対象箇所</param>
        /// <returns>正常にExcelファイルの出力に成功した場合はtrue。失敗した場合はfalse</returns>
        public bool ExportExcel(string excelPath, string targetPosition)
        {
            // excelPath is passed straight to Save, so the file is written or overwritten there.
            Logger.TraceBeginMethod(GetType(), excelPath, targetPosition);
            try
            {
                // A new workbook is used; the data goes into its first sheet.
                var book = new C1XLBook();
                XLSheet sheet = book.Sheets[0];

                // シート名
                sheet.Name = string.Format("内訳別集計表示 {0}", this.currentYearMonth);

                // 内容記述
                int rowIndex = 0;
                // Row 0 holds targetPosition. The style is set before the value so that the
                // post-increment on the value line moves to the next row.
                sheet[rowIndex, 0].Style = new XLStyle(book) { Font = new XLFont("ＭＳ Ｐゴシック", 11) };
                sheet[rowIndex++, 0].Value = targetPosition;

                // Row 1 lists only the non-blank conditions, each followed by a space. A
                // department name of A and a breakdown name of B give "【抽出条件】部課名:A 内訳名:B ".
                sheet[rowIndex, 0].Style = new XLStyle(book) { Font = new XLFont("ＭＳ Ｐゴシック", 11) };
                sheet[rowIndex++, 0].Value = string.Format("【抽出条件】{0}{1}{2}{3}",
                                                            string.IsNullOrWhiteSpace(this.currentDepartmentName) ? string.Empty : string.Format("部課名:{0} ", this.currentDepartmentName),
                                                            string.IsNullOrWhiteSpace(this.currentLineNumber) ? string.Empty : string.Format("回線番号:{0} ", this.currentLineNumber),
                                                            string.IsNullOrWhiteSpace(this.currentBillingLineNumber) ? string.Empty : string.Format("請求回線番号:{0} ", this.currentBillingLineNumber),
                                                            string.IsNullOrWhiteSpace(this.currentDetailName) ? string.Empty : string.Format("内訳名:{0} ", this.currentDetailName));

                // スタイル定義
                XLStyle grayHeaderdStyle = new XLStyle(book) { AlignHorz = XLAlignHorzEnum.Center, Font = new XLFont("ＭＳ Ｐゴシック", 11) };
                // Data cells use the same font as the header, only without the centering.
                XLStyle dataStyle = new XLStyle(book) { Font = new XLFont("ＭＳ Ｐゴシック", 11) };
                // The amount column keeps a numeric value and shows thousands separators, so
                // 1234567 displays as 1,234,567.
                XLStyle moneyStyle = new XLStyle(book) { Format = "#,##0", Font = new XLFont("ＭＳ Ｐゴシック", 11) };

                // ヘッダー記述
                int colIndex = 0;
                // Row 2 is the header row. The order of this list must match the column indexes
                // used for the data below, and each column width is taken from its entry.
                foreach (ExcelGridFormat format in this._UchiwakebetsuShuukeiExcelFormats)
                {
                    sheet[rowIndex, colIndex].Style = grayHeaderdStyle;
                    sheet[rowIndex, colIndex].Value = format.Header;

                    // 横幅設定
                    sheet.Columns[colIndex].Width = format.Width;
                    colIndex++;
                }

                // Data starts at row 3.
                rowIndex++;

                // データ記述
                if (this.SearchResult != null)
                {
                    // Writes one sheet row per result, in list order, with the same column layout
                    // as the print version.
                    foreach (BillingStatementItem billingStatementItem in this.SearchResult)
                    {
                        // Excel出力の内容一覧に基づき記述
                        sheet[rowIndex, 0].Value = billingStatementItem.部課情報ｆ.部課名;
                        sheet[rowIndex, 0].Style = dataStyle;
                        sheet[rowIndex, 1].Value = billingStatementItem.部課回線情報リンクｆ.電話番号;
                        sheet[rowIndex, 1].Style = dataStyle;
                        sheet[rowIndex, 2].Value = billingStatementItem.利用料金内訳ｆ.請求番号;
                        sheet[rowIndex, 2].Style = dataStyle;
                        sheet[rowIndex, 3].Value = billingStatementItem.利用料金内訳ｆ.請求企業名;
                        sheet[rowIndex, 3].Style = dataStyle;
                        sheet[rowIndex, 4].Value = billingStatementItem.TrimedUsingOfficeName;
                        sheet[rowIndex, 4].Style = dataStyle;
                        sheet[rowIndex, 5].Value = billingStatementItem.利用料金内訳ｆ.請求内訳;
                        sheet[rowIndex, 5].Style = dataStyle;
                        sheet[rowIndex, 6].Value = billingStatementItem.利用料金内訳ｆ.税区分名;
                        sheet[rowIndex, 6].Style = dataStyle;
                        // The amount is stored as a number rather than text, so the sheet can
                        // still calculate with it; moneyStyle handles the display.
                        sheet[rowIndex, 7].Value = billingStatementItem.利用料金内訳ｆ.内訳金額;
                        sheet[rowIndex, 7].Style = moneyStyle;
                        rowIndex++;
                    }
                }

                // 内訳金額合計
                rowIndex++;
                // One blank row is left after the data. With 5 result rows, the data fills rows 3
                // to 7, row 8 is blank and the total sits in row 9, columns 6 and 7.
                sheet[rowIndex, 6].Value = "内訳金額合計";
                sheet[rowIndex, 6].Style = grayHeaderdStyle;

                // With no result list, only the label is written and the amount cell stays empty.
                if (this.SearchResult != null)
                {
                    sheet[rowIndex, 7].Value = this.SearchResultTotalPrice;
                    sheet[rowIndex, 7].Style = moneyStyle;
                }

                // ブックを保存
                book.Save(excelPath, FileFormat.OpenXml);
            }
            catch (Exception ex)
            {
                // A failure while building or saving returns false; a file at excelPath may or may
                // not have been written.
                Logger.Error("Excel出力中、エラーが発生しました。" + "\nStackTrace={0}", ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }
        #endregion

        #region 公開メソッド（印刷出力）
        /// <summary>印刷結果ドキュメントを作成する</summary>
        /// <param name="departmentHierarchyName">部課階層名</param>
        /// <param name="currentYearMonthDateTime">表示対象月</param>
        /// <returns>印刷プレビューのドキュメント</returns>
        public C1.WPF.FlexReport.C1FlexReport GetPrintDocument(string departmentHierarchyName, DateTime currentYearMonthDateTime)
        {
            // departmentHierarchyName and currentYearMonthDateTime only affect the header text;
            // the data and conditions come from the stored fields.
            Logger.TraceBeginMethod(GetType(), departmentHierarchyName, currentYearMonthDateTime);
            try
            {
                // A4 landscape is set before the definition is loaded.
                var report = new C1.WPF.FlexReport.C1FlexReport();
                report.PageSettings = new C1PageSettings { PaperSize = System.Printing.PageMediaSizeName.ISOA4, Landscape = true };
                // The layout named 内訳別集計表示 is loaded from BillingReport.flxr, resolved against the
                // current working directory; a missing file ends in the catch and a null return.
                report.Load(".\\BillingReport.flxr", "内訳別集計表示");
                report.ReportName = "ビリング管理ツール";

                // The first subsection of the detail section acts as the template for one data
                // row; GrowOnly lets it grow for wrapped text but never shrink.
                SubSection subSection = report.Sections.Detail.SubSections[0];
                subSection.Visible = true;
                subSection.AutoHeight = AutoSizeBehavior.GrowOnly;

                // Running left offset used to place table columns side by side.
                double fullsize = 0;

                // 各表示エリアの高さ
                const double BaseOffset = 57;
                // Running top offset for the page header. Each field is placed at the current
                // offset, then the offset and the section height grow by that field's height.
                double pageHeaderHeight = 0;
                // The header area heights add up to 193 + 511 + 454 + 369 + 299 = 1826, which
                // becomes the final page header height.
                double printDateHeight = 193;
                double pageHeaderTitleHeight = 511;
                double pageHeaderHierarchyHeight = 454;
                double searchConditionHeight = 369;
                double resultHeaderHeight = 299;

                // 印刷日時表示エリア
                TextField printDateField = new TextField()
                {
                    Align = FieldAlignEnum.RightBottom,
                    Text = string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now),
                    Top = pageHeaderHeight,
                    Left = 0,
                    Width = report.Layout.Width,
                    Height = printDateHeight,
                    Font =
                        {
                            Name = "ＭＳ Ｐゴシック",
                            Size = 9
                        }
                };
                // The print timestamp is taken once, when the document is built, and is repeated
                // on every page.
                report.Sections.PageHeader.Fields.Add(printDateField);
                pageHeaderHeight += printDateHeight;
                report.Sections.PageHeader.Height = pageHeaderHeight;

                // ヘッダータイトル表示エリア
                TextField appTitlField = new TextField
                {
                    Align = FieldAlignEnum.CenterTop,
                    Text = string.Format("内訳別集計表示 {0:yyyy年MM月}", currentYearMonthDateTime),
                    Top = pageHeaderHeight,
                    Left = 0,
                    MarginTop = BaseOffset,
                    MarginLeft = BaseOffset,
                    MarginBottom = BaseOffset,
                    MarginRight = BaseOffset,
                    Width = report.Layout.Width,
                    Height = pageHeaderTitleHeight,
                    Font =
                        {
                            Name = "ＭＳ Ｐゴシック",
                            Size = 14
                        }
                };
                // The title shows the month from the argument, for example 2024年04月, not
                // currentYearMonth.
                report.Sections.PageHeader.Fields.Add(appTitlField);
                pageHeaderHeight += pageHeaderTitleHeight;
                report.Sections.PageHeader.Height = pageHeaderHeight;

                // ヘッダー部課階層表示エリア
                TextField hierarchyField = new TextField
                {
                    Align = FieldAlignEnum.LeftBottom,
                    Text = departmentHierarchyName,
                    Top = pageHeaderHeight,
                    Left = 0,
                    MarginTop = BaseOffset,
                    MarginLeft = BaseOffset,
                    MarginBottom = BaseOffset,
                    MarginRight = BaseOffset,
                    Width = report.Layout.Width,
                    Height = pageHeaderHierarchyHeight,
                    Font =
                        {
                            Name = "ＭＳ Ｐゴシック",
                            Size = 8
                        }
                };
                // The hierarchy text is printed as given; an empty string leaves a blank band of
                // the same height.
                report.Sections.PageHeader.Fields.Add(hierarchyField);
                pageHeaderHeight += pageHeaderHierarchyHeight;
                report.Sections.PageHeader.Height = pageHeaderHeight;

                // Same condition text as row 1 of the Excel export, so both outputs describe the
                // search the same way.
                const string SearchConditionItemFormat = "【抽出条件】{0}{1}{2}{3}";
                TextField searchCondition = new TextField
                {
                    Align = FieldAlignEnum.LeftMiddle,
                    Text = string.Format(SearchConditionItemFormat,
                                            string.IsNullOrWhiteSpace(this.currentDepartmentName) ? string.Empty : string.Format("部課名:{0} ", this.currentDepartmentName),
                                            string.IsNullOrWhiteSpace(this.currentLineNumber) ? string.Empty : string.Format("回線番号:{0} ", this.currentLineNumber),
                                            string.IsNullOrWhiteSpace(this.currentBillingLineNumber) ? string.Empty : string.Format("請求回線番号:{0} ", this.currentBillingLineNumber),
                                            string.IsNullOrWhiteSpace(this.currentDetailName) ? string.Empty : string.Format("内訳名:{0} ", this.currentDetailName)),
                    Top = pageHeaderHeight,
                    Left = 0,
                    MarginTop = BaseOffset,
                    MarginLeft = BaseOffset,
                    MarginBottom = BaseOffset,
                    MarginRight = BaseOffset,
                    Width = report.Layout.Width,
                    Height = searchConditionHeight,
                    Font =
                        {
                            Name = "ＭＳ Ｐゴシック",
                            Size = 8
                        }
                };

                // The header is now 1527 tall, and the table header row starts at that offset.
                report.Sections.PageHeader.Fields.Add(searchCondition);
                pageHeaderHeight += searchConditionHeight;
                report.Sections.PageHeader.Height = pageHeaderHeight;

                // テーブルヘッダー記述
                fullsize = 0;
                // Each header cell starts where the previous one ended, using the same
                // proportional widths as the data cells so the columns line up.
                for (int i = 0; i < this._uchiwakeShuukeiPrintTableFormats.Count; i++)
                {
                    // Header cells repeat on every page because they belong to the page header
                    // section.
                    TextField hField = new TextField()
                    {
                        Align = FieldAlignEnum.CenterBottom,
                        Text = this._uchiwakeShuukeiPrintTableFormats[i].Header,
                        Top = pageHeaderHeight,
                        Left = fullsize,
                        MarginTop = BaseOffset,
                        MarginLeft = BaseOffset,
                        MarginBottom = BaseOffset,
                        MarginRight = BaseOffset,
                        Width = this.GetPrintDocumentWidth(i, report.Layout.Width),
                        Height = resultHeaderHeight,
                        BackColor = Colors.AliceBlue,
                        ForeColor = Colors.DarkBlue,
                        Border = new Border(21.0, Colors.Black, DashStyle.Solid),
                        Font =
                        {
                            Name = "ＭＳ Ｐゴシック",
                            Size = 8
                        }
                    };
                    report.Sections.PageHeader.Fields.Add(hField);
                    // The width is computed again with the same arguments, so it matches the Width
                    // given to the field above.
                    fullsize += this.GetPrintDocumentWidth(i, report.Layout.Width);
                }

                // Adds the 299-tall table header row, giving the final page header height of 1826.
                pageHeaderHeight += resultHeaderHeight;
                report.Sections.PageHeader.Height = pageHeaderHeight;

                // レポートデータ記述
                pageHeaderHeight = 0;
                // From here pageHeaderHeight is reused as an offset inside the detail subsection,
                // so it restarts at 0 along with the left offset.
                fullsize = 0;
                // With no result list, no data fields or data source are set up, and the report
                // prints only its header and footer.
                if (this.SearchResult != null)
                {
                    // Every column is a string named Data0 to Data7; the amount is formatted
                    // before it goes into the table.
                    DataTable bindingData = new DataTable();
                    const string ColnName = "Data";
                    // One table column and one bound field are created per print format entry, so
                    // both stay in step with the eight headers.
                    for (int index = 0; index < this._uchiwakeShuukeiPrintTableFormats.Count; index++)
                    {
                        bindingData.Columns.Add(ColnName + index, typeof(string));

                        FieldAlignEnum alignment;
                        // Column 6 (tax class) is centered, column 7 (amount) is right-aligned,
                        // and the rest are left-aligned.
                        switch (index)
                        {
                            case 6:
                                alignment = FieldAlignEnum.CenterBottom;
                                break;
                            case 7:
                                alignment = FieldAlignEnum.RightBottom;
                                break;
                            default:
                                alignment = FieldAlignEnum.LeftBottom;
                                break;
                        }

                        // 表示するものは 表示させたい順に記述する
                        TextField dataField = new TextField()
                        {
                            Name = ColnName + index,
                            Align = alignment,
                            Anchor = AnchorEnum.TopAndBottom,
                            AutoHeight = AutoSizeBehavior.GrowOnly,
                            Top = pageHeaderHeight,
                            Left = fullsize,
                            MarginTop = BaseOffset,
                            MarginLeft = BaseOffset,
                            MarginBottom = BaseOffset,
                            MarginRight = BaseOffset,
                            WordWrap = true,
                            Width = this.GetPrintDocumentWidth(index, report.Layout.Width),
                            Height = resultHeaderHeight,
                            BackColor = Colors.White,
                            ForeColor = Colors.Black,
                            Border = new Border(21.0, Colors.Black, DashStyle.Solid),
                            Font =
                            {
                                Name = "ＭＳ Ｐゴシック",
                                Size = 8
                            }
                        };
                        // The expression names the DataTable column, which is what binds this
                        // field to the row values.
                        dataField.Text.Expression = ColnName + index;
                        subSection.Fields.Add(dataField);
                        fullsize += this.GetPrintDocumentWidth(index, report.Layout.Width);
                    }

                    // Values must be added in the same order as the Data0 to Data7 columns.
                    foreach (BillingStatementItem billingStatementItem in this.SearchResult)
                    {
                        // Excel出力の内容一覧に基づき記述
                        bindingData.Rows.Add(
                            billingStatementItem.部課情報ｆ.部課名,
                            billingStatementItem.部課回線情報リンクｆ.電話番号,
                            billingStatementItem.利用料金内訳ｆ.請求番号,
                            billingStatementItem.利用料金内訳ｆ.請求企業名,
                            billingStatementItem.TrimedUsingOfficeName,
                            billingStatementItem.利用料金内訳ｆ.請求内訳,
                            billingStatementItem.利用料金内訳ｆ.税区分名,
                            string.Format("{0:#,##0}", billingStatementItem.利用料金内訳ｆ.内訳金額));
                    }

                    // Assigning the DataTable makes the detail subsection repeat once per row.
                    report.DataSource.Recordset = bindingData;

                    // Each data row starts 299 tall, the same as a header cell, and can grow
                    // through AutoHeight.
                    pageHeaderHeight += resultHeaderHeight;
                    subSection.Height = pageHeaderHeight;
                }

                // フッター部分記述
                pageHeaderHeight = (BaseOffset * 2) + 28;
                // The footer total starts at top 57 × 2 + 28 = 142. The left offset adds up the
                // widths of columns 0 to 5, so the label sits under the tax class column and the
                // amount under the amount column.
                fullsize = 0;
                fullsize += this.GetPrintDocumentWidth(0, report.Layout.Width);
                fullsize += this.GetPrintDocumentWidth(1, report.Layout.Width);
                fullsize += this.GetPrintDocumentWidth(2, report.Layout.Width);
                fullsize += this.GetPrintDocumentWidth(3, report.Layout.Width);
                fullsize += this.GetPrintDocumentWidth(4, report.Layout.Width);
                fullsize += this.GetPrintDocumentWidth(5, report.Layout.Width);
                TextField moneySumLabel = new TextField()
                {
                    Align = FieldAlignEnum.CenterBottom,
                    Text = "内訳金額合計",
                    Top = pageHeaderHeight,
                    Left = fullsize,
                    MarginTop = BaseOffset,
                    MarginLeft = BaseOffset,
                    MarginBottom = BaseOffset,
                    MarginRight = BaseOffset,
                    Width = this.GetPrintDocumentWidth(6, report.Layout.Width),
                    Height = resultHeaderHeight,
                    BackColor = Colors.AliceBlue,
                    ForeColor = Colors.Black,
                    Border = new Border(21.0, Colors.Black, DashStyle.Solid),
                    Font =
                    {
                        Name = "ＭＳ Ｐゴシック",
                        Size = 8
                    }
                };
                // The label stays in place even when there is no result list.
                report.Sections.Footer.Fields.Add(moneySumLabel);
                fullsize += this.GetPrintDocumentWidth(6, report.Layout.Width);
                // The total is formatted as text; with no result list, the amount cell is blank.
                TextField moneySumField = new TextField()
                {
                    Align = FieldAlignEnum.RightBottom,
                    Text = this.SearchResult != null ? string.Format("{0:#,##0}", this.SearchResultTotalPrice) : string.Empty,
                    Top = pageHeaderHeight,
                    Left = fullsize,
                    MarginTop = BaseOffset,
                    MarginLeft = BaseOffset,
                    MarginBottom = BaseOffset,
                    MarginRight = BaseOffset,
                    Width = this.GetPrintDocumentWidth(7, report.Layout.Width),
                    Height = resultHeaderHeight,
                    BackColor = Colors.White,
                    ForeColor = Colors.Black,
                    Border = new Border(21.0, Colors.Black, DashStyle.Solid),
                    Font =
                    {
                        Name = "ＭＳ Ｐゴシック",
                        Size = 8
                    }
                };

                report.Sections.Footer.Fields.Add(moneySumField);
                pageHeaderHeight += resultHeaderHeight;
                // Footer height is 142 + 299 = 441.
                report.Sections.Footer.Height = pageHeaderHeight;

                // A FlexReport expression evaluated per page, producing text such as "2 / 5".
                const string RightBottomPageNumber = "=[Page] & \" / \" & [Pages]";
                TextField pageNumber = new TextField()
                {
                    Align = FieldAlignEnum.CenterBottom,
                    Text = RightBottomPageNumber,
                    Top = 0,
                    Left = 0,
                    Width = report.Layout.Width,
                    Height = 284,
                    Font =
                    {
                        Name = "ＭＳ Ｐゴシック",
                        Size = 10
                    }
                };
                // The page number spans the full layout width.
                report.Sections.PageFooter.Fields.Add(pageNumber);

                // 以下を追加しないと、印刷プレビューが真っ白のままになる
                report.Render();

                // ドキュメントを生成
                report.Generate();

                // The caller receives the generated report.
                return report;
            }
            catch (Exception ex)
            {
                Logger.Error("印刷出力中、エラーが発生しました。" + "\nStackTrace={0}", ex.ToFormattedMessage());
                // Any failure returns null, so callers must check before previewing or printing.
                return null;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region 非公開メソッド
        /// <summary>印刷ドキュメント上のカラム幅を取得する</summary>
        /// <param name="clolmnIndex">カラムのインデックス</param>
        /// <param name="reportWidth">帳票ドキュメント幅</param>
        /// <returns>印刷ドキュメント上のカラム幅</returns>
        private double GetPrintDocumentWidth(int clolmnIndex, double reportWidth)
        {
            // Total of all format widths, 2500 + 1500 + 1500 + 1500 + 3000 + 4000 + 2500 + 2000 =
            // 18500. It is recomputed on every call.
            uint fullColWidth = 0;
            foreach (PrintTableFormat format in this._uchiwakeShuukeiPrintTableFormats)
            {
                fullColWidth += format.Width;
            }

            // Scales the column's share of 18500 to the report width and floors to two decimals.
            // With a width of 15000, column 0 gives floor(15000 × 2500 × 100 / 18500) / 100 =
            // 2027.02. Because of the flooring, the columns can total slightly less than the
            // report width, and an index of 8 or more throws.
            return Math.Floor(reportWidth * this._uchiwakeShuukeiPrintTableFormats[clolmnIndex].Width * 100.0 / fullColWidth) / 100;
        }
        #endregion
    }
}
