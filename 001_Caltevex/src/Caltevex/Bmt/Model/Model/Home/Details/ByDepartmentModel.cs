/*
 * Loads billing data for one department code, writes caller-built tables to a three-sheet Excel
 * workbook, and builds a printable C1FlexReport. FillDepartmentItems fills the public list
 * properties from HomeMainDataAccess. ExportExcel and GetPrintDocument work only from their
 * arguments, not from those properties. ExportExcel sends each row/column grid to its own sheet
 * writer, and each writer asks a matching style method for every cell. GetPrintDocument builds one
 * header and detail layout per section through GetPrintPageHeaders and GetPrintFields, which fill
 * a shared DataTable in a fixed column order. The public methods log and swallow exceptions,
 * returning false or null.
 */
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using C1.WPF.Document;
using C1.WPF.Excel;
using C1.WPF.FlexReport;

namespace Caltevex.Bmt.Model.Model.Home.Details {
    /// <summary>
    /// ビリング画面（部課別）のモデル
    /// </summary>
    public class ByDepartmentModel {
        /// <summary>部課別一覧Excel名前付ける</summary>
        private readonly string[] SheetNames = new string[] {
            "部課別ご利用料金",
            "会社別ご利用料金",
            "通話明細内訳",
        };

        /// <summary>
        /// トランデータベース1接続文字列
        /// </summary>
        private string _tranDb1ConnectionString;
        /// <summary>空行のテキスト列を挿入</summary>
        private const int DepartmentBillingDetailTextCol = 0;

        /// <summary>部課別利用料金リスト</summary>
        public List<ItemByDepartment> BillingItemByDepartment { get; private set; }
        /// <summary>会社別利用料金リスト</summary>
        public List<ItemByOffice> BillingItemByOffice { get; private set; }
        /// <summary>通話明細内訳リスト</summary>
        public List<通話明細内訳Ｆ> DetailedPhoneBill { get; private set; }
        /// <summary>パン屑リスト</summary>
        public Dictionary<BreadcrumbLayer, 部課情報Ｆ> CrumbbreadList { get; private set; }

        /// <summary>表示中YearMonth</summary>
        public DateTime CurrentYearMonth { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tranDb1ConnectionString"></param>
        public ByDepartmentModel(string tranDb1ConnectionString) {
            // Only FillDepartmentItems uses the connection string, and it opens a new data access
            // object for each call.
            this._tranDb1ConnectionString = tranDb1ConnectionString;
        }

        /// <summary>
        /// 部課別一覧/会社別一覧/通話別明細内訳を取得する
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="selectedYearMonth"></param>
        /// <param name="departmentTreeDateTime">ツリー表示日付</param>
        /// <param name="targetCode">対象のコード</param>
        /// <returns></returns>
        public bool FillDepartmentItems(DateTime from, DateTime to, DateTime selectedYearMonth, DateTime departmentTreeDateTime, string targetCode) {
            // Logs every argument on entry; the matching end trace is in the finally block, so it
            // runs on success and on failure.
            Logger.TraceBeginMethod(GetType(), from, to, selectedYearMonth, departmentTreeDateTime, targetCode);

            try {
                // The data access object is disposed when the using block ends. The five fetches
                // run in order, so if one throws, the properties set before it hold new data and
                // the rest keep the previous call's values.
                using (var dataAccess = new HomeMainDataAccess(_tranDb1ConnectionString, 500)) {
                    // 部課別一覧を取得する
                    BillingItemByDepartment = dataAccess.GetItemsByDepartment(from, to, departmentTreeDateTime, targetCode);
                    // 会社別一覧を取得する
                    BillingItemByOffice = dataAccess.GetItemsByOffices(from, to, targetCode);
                    // 現在表示している年月を記録しておく
                    CurrentYearMonth = selectedYearMonth;
                    // 通話明細内訳を取得する
                    DetailedPhoneBill = dataAccess.GetDetailedPhoneBillByDepartmentCode(selectedYearMonth, targetCode);
                    // パン屑リストを取得する
                    CrumbbreadList = dataAccess.GetCrumbbreadList(departmentTreeDateTime, targetCode);
                }

                // True is returned only after all four lists and CurrentYearMonth have been
                // replaced.
                return true;
            }
            catch (Exception ex) {
                // Any exception is logged, not rethrown, so callers must check the false result
                // before reading the properties.
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally {
                // Runs on both the true and false paths.
                Logger.TraceEndMethod(GetType());
            }
        }

        #region Excel出力
        /// <summary>
        /// 指定のページスタイルを取得する
        /// </summary>
        /// <param name="xls"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private XLStyle GetOfficeSheetStyle(C1XLBook xls, int row, int col) {
            // Row 0 (title) gets plain text. Row 1 (column headings) is centred except column 0.
            // Data cells after column 0 use the "#,##0" format, so 1234567 shows as 1,234,567. A
            // new XLStyle is built for every call.
            if (row == 0) {
                return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            }

            // Heading row: column 0 keeps default alignment so the row label lines up with the
            // data labels below it.
            if (row == 1) {
                if (col == 0)
                    return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
                else
                    return new XLStyle(xls) { AlignHorz = XLAlignHorzEnum.Center, Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            }

            // Data rows: column 0 holds labels, and the other columns hold amounts shown with
            // thousands separators.
            if (col == 0)
                return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            else
                return new XLStyle(xls) { Format = "#,##0", Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
        }

        /// <summary>
        /// 会社別一覧シートの内容を作成する
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="sheet"></param>
        /// <param name="cellData"></param>
        private void OfficeBillingListToExcelSheet(string sheetName, XLSheet sheet, List<List<object>> cellData) {
            // Writes the grid cell by cell. rowIndex and colIndex follow the position in the
            // nested lists, so rows may have different lengths and a row's column count decides
            // how many cells it fills.
            int rowIndex = 0;
            int colIndex = 0;
            sheet.Name = sheetName;
            cellData.ForEach(rowData => {
                rowData.ForEach(colData => {
                    // 列の幅
                    sheet.Columns[colIndex].Width = colIndex == 0 ? 3000 : 1500;
                    sheet[rowIndex, colIndex].Style = GetOfficeSheetStyle(sheet.Book, rowIndex, colIndex);
                    // A boxed decimal is unboxed before it is written; every other value,
                    // including null, is written as it is.
                    if (colData is decimal) {
                        sheet[rowIndex, colIndex].Value = (decimal)colData;
                    }
                    else {
                        // シートにデータを設定する
                        sheet[rowIndex, colIndex].Value = colData;
                    }
                    colIndex++;
                });
                // colIndex is a captured local, so it must be reset here or the next row would
                // continue to the right of this one.
                colIndex = 0;
                rowIndex++;
            });
        }

        /// <summary>
        /// ページスタイルを取得する
        /// </summary>
        /// <param name="xls"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private XLStyle GetDepartmentSheetStyle(C1XLBook xls, int row, int col) {
            // Same rules as GetOfficeSheetStyle: plain title row, centred headings except column
            // 0, and "#,##0" for data cells after column 0.
            if (row == 0) {
                return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            }

            if (row == 1) {
                if (col == 0)
                    return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
                else
                    return new XLStyle(xls) { AlignHorz = XLAlignHorzEnum.Center, Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            }

            if (col == 0)
                return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            else
                return new XLStyle(xls) { Format = "#,##0", Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
        }

        /// <summary>
        /// 部課別一覧シートの内容を作成する
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="sheet"></param>
        /// <param name="cellData"></param>
        private void DepartmentBillingListToExcelSheet(string sheetName, XLSheet sheet, List<List<object>> cellData) {
            int rowIndex = 0;
            int colIndex = 0;
            sheet.Name = sheetName;
            cellData.ForEach(rowData => {
                rowData.ForEach(colData => {
                    // 列の幅
                    sheet.Columns[colIndex].Width = colIndex == 0 ? 3000 : 1500;
                    // Every cell first gets the font and format chosen by GetDepartmentSheetStyle.
                    sheet[rowIndex, colIndex].Style = GetDepartmentSheetStyle(sheet.Book, rowIndex, colIndex);
                    // For every column after 0, on any row, that style is replaced by a new
                    // right-aligned style with no font or number format set, so only column 0
                    // keeps the style from GetDepartmentSheetStyle.
                    if (colIndex > 0) {
                        sheet[rowIndex, colIndex].Style = new XLStyle(sheet.Book) { AlignHorz = XLAlignHorzEnum.Right };
                    }

                    // Decimals are written unboxed, so the sheet receives a number and not text.
                    if (colData is decimal) {
                        sheet[rowIndex, colIndex].Value = (decimal)colData;
                    }
                    else {
                        // 部課別なら末尾の空白を削除する
                        if (colIndex == DepartmentBillingDetailTextCol && colData != null) {
                            colData = colData.ToString().Trim();
                        }

                        // シートにデータを設定する
                        sheet[rowIndex, colIndex].Value = colData;
                    }

                    colIndex++;
                });
                colIndex = 0;
                rowIndex++;
            });
        }

        /// <summary>
        /// ページスタイルを取得する
        /// </summary>
        /// <param name="xls"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private XLStyle GetPhoneBillingSheetStyle(C1XLBook xls, int row, int col) {
            // Same title and heading rules as the other sheets. In data rows, column 5 uses
            // "#,##0.0" and is centred, so 1234.56 shows as 1,234.6. Other data columns after 0
            // are centred with no number format.
            if (row == 0) {
                return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            }

            if (row == 1) {
                if (col == 0)
                    return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
                else
                    return new XLStyle(xls) { AlignHorz = XLAlignHorzEnum.Center, Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            }

            if (col == 0)
                return new XLStyle(xls) { Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            else if (col == 5)
                return new XLStyle(xls) { Format = "#,##0.0", AlignHorz = XLAlignHorzEnum.Center, Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
            else
                return new XLStyle(xls) { AlignHorz = XLAlignHorzEnum.Center, Font = new XLFont("ＭＳ Ｐゴシック", 11f) };
        }

        /// <summary>
        /// 通話別明細内訳シートの内容を作成する
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="sheet"></param>
        /// <param name="cellData"></param>
        private void PhoneBillingListToExcelSheet(string sheetName, XLSheet sheet, List<List<object>> cellData) {
            // Same cell walk as the other sheet writers, with column 0 narrower (1300) and every
            // other column 1700.
            int rowIndex = 0;
            int colIndex = 0;
            sheet.Name = sheetName;
            cellData.ForEach(r => {
                r.ForEach(c => {
                    // 列の幅
                    sheet.Columns[colIndex].Width = colIndex == 0 ? 1300 : 1700;
                    sheet[rowIndex, colIndex].Style = GetPhoneBillingSheetStyle(sheet.Book, rowIndex, colIndex);
                    // Decimals are written unboxed; other values are written unchanged.
                    if (c is decimal) {
                        sheet[rowIndex, colIndex].Value = (decimal)c;
                    }
                    else {
                        sheet[rowIndex, colIndex].Value = c;
                    }
                    colIndex++;
                });
                // Reset for the next row, as in the other writers.
                colIndex = 0;
                rowIndex++;
            });
        }

        /// <summary>
        /// 利用料金情報をExcelに出力する
        /// </summary>
        /// <param name="excelFileExportPath"></param>
        /// <param name="billingFeeByDepartmentData"></param>
        /// <param name="billingFeeByOfficeData"></param>
        /// <param name="detailedTelephoneBillData"></param>
        /// <returns>正常終了比判定フラグ</returns>
        public bool ExportExcel(string excelFileExportPath, List<List<object>> billingFeeByDepartmentData, List<List<object>> billingFeeByOfficeData, List<List<object>> detailedTelephoneBillData) {
            // This runs before the try block, so a null list argument throws to the caller instead
            // of returning false. List.ToString logs only the type name, not the contents.
            Logger.TraceBeginMethod(GetType(), excelFileExportPath, billingFeeByDepartmentData.ToString(), billingFeeByOfficeData.ToString(), detailedTelephoneBillData.ToString());
            try {
                // データをExcel化する
                C1XLBook xls = new C1XLBook();
                // Adds sheets until the book has at least as many as SheetNames (three), so
                // Sheets[0] to Sheets[2] below exist whatever count a new C1XLBook starts with.
                while (xls.Sheets.Count < SheetNames.Count()) {
                    xls.Sheets.Add();
                }

                // 部課別一覧シートの内容を作成する
                DepartmentBillingListToExcelSheet(SheetNames[0], xls.Sheets[0], billingFeeByDepartmentData);

                // 会社別一覧のシートの内容を作成する
                OfficeBillingListToExcelSheet(SheetNames[1], xls.Sheets[1], billingFeeByOfficeData);

                // 通話別明細内訳のシートの内容を作成する
                PhoneBillingListToExcelSheet(SheetNames[2], xls.Sheets[2], detailedTelephoneBillData);

                // 保存する
                xls.Save(excelFileExportPath, FileFormat.OpenXml);

                // True is returned only after all three sheets are written and Save succeeds.
                return true;
            }
            catch (Exception ex) {
                // Errors from building or saving are logged and reported as false; no partial file
                // handling is done here.
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region 印刷
        /// <summary>
        /// 印刷するC1FlexReportを取得する
        /// </summary>
        /// <param name="departmentTree"></param>
        /// <param name="departmentHeader"></param>
        /// <param name="departmentItem"></param>
        /// <param name="officeHeader"></param>
        /// <param name="officeItem"></param>
        /// <param name="caltevexAreaOffceHeader"></param>
        /// <param name="caltevexAreaOfficeItem"></param>
        /// <param name="caltevexCommHeader"></param>
        /// <param name="caltevexCommItem"></param>
        /// <param name="caltevexDocomoHeader"></param>
        /// <param name="caltevexDocomoItem"></param>
        /// <returns></returns>
        public C1FlexReport GetPrintDocument(
            string departmentTree,
            BillingPrintHeaderItem departmentHeader, List<BillingPrintDetailLine> departmentItem,
            BillingPrintHeaderItem officeHeader, List<BillingPrintDetailLine> officeItem,
            BillingPrintHeaderItem caltevexAreaOffceHeader, List<BillingPrintDetailLine> caltevexAreaOfficeItem,
            BillingPrintHeaderItem caltevexCommHeader, List<BillingPrintDetailLine> caltevexCommItem,
            BillingPrintHeaderItem caltevexDocomoHeader, List<BillingPrintDetailLine> caltevexDocomoItem) {
            // This call is outside the try block, so a null header or item list throws a
            // NullReferenceException to the caller instead of producing a null return.
            Logger.TraceBeginMethod(GetType(),
                departmentHeader.ToString(), departmentItem.ToString(),
                officeHeader.ToString(), officeItem.ToString(),
                caltevexAreaOffceHeader.ToString(), caltevexAreaOfficeItem.ToString(),
                caltevexCommHeader.ToString(), caltevexCommItem.ToString(),
                caltevexDocomoHeader.ToString(), caltevexDocomoItem.ToString());
            try {
                // Pages are A4 landscape; doc.Layout.Width, read later, sets every field width.
                C1FlexReport doc = new C1FlexReport();
                C1PageSettings PageSettings = new C1PageSettings();
                PageSettings.PaperSize = System.Printing.PageMediaSizeName.ISOA4;
                PageSettings.Landscape = true;
                doc.PageSettings = PageSettings;

                // レポート構造を読み込む
                doc.Load(".\\BillingReport.flxr", "利用明細表示");
                // The layout is loaded from a path relative to the process working directory, by
                // the report name given to Load.
                doc.ReportName = "ビリング管理ツール";

                // レポートヘッダーのセクションを取得する
                Group g = doc.Groups[0];
                // Groups on the RepIndex string. The five sections use "1" to "5", single digits,
                // so ascending string order matches section order.
                g.GroupBy = "RepIndex";
                g.Sort = SortEnum.Ascending;

                // The table has 3 + 20 × 4 = 83 columns. GetPrintFields builds object[] rows in
                // exactly this order: RepIndex, DataIndex, DataVisible, then Data, Align,
                // BackColor and ForeColor for each of the 20 slots.
                DataTable dt = new DataTable();
                dt.Columns.Add("RepIndex", typeof(string));         // 見出しフィールドのインデックス
                dt.Columns.Add("DataIndex", typeof(int));           // データ増分のオートナンバー
                dt.Columns.Add("DataVisible", typeof(bool));        // 明細行の表示/非表示
                // 20 is the fixed number of column slots per line. A detail line with more than 20
                // items would write past the 83-element row array in GetPrintFields.
                for (int m = 0; m < 20; m++) {
                    dt.Columns.Add("Data" + m.ToString(), typeof(string));  // 共通フィールドのデータ列
                    dt.Columns.Add("Align" + m.ToString(), typeof(int));  // 共通フィールドのデータ列（配置）
                    dt.Columns.Add("BackColor" + m.ToString(), typeof(Color));  // 共通フィールドのデータ列（背景色）
                    dt.Columns.Add("ForeColor" + m.ToString(), typeof(Color));  // 共通フィールドのデータ列（前景色）
                }

                // 印刷フィールドを設定する
                int repIndex = 0;
                // dataIndex starts at 1 and is carried through all five sections, so DataIndex
                // rises across the whole table and does not restart per section.
                int dataIndex = 1;
                // Each section uses sub-section repIndex (0 to 4) of the page header, group header
                // and detail, while its rows are tagged repIndex + 1. The page header gets the
                // timestamp line but no department tree.
                GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], departmentHeader, true);
                // Only the department section's group header gets isPage true and the tree text,
                // so the tree is printed once above that section.
                GetPrintPageHeaders(doc, g.SectionHeader.SubSections[repIndex], departmentHeader, true, departmentTree);
                // Returns the next free DataIndex, which the next section continues from.
                dataIndex = GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, departmentHeader, departmentItem, repIndex + 1, dataIndex);
                repIndex++;

                GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], officeHeader, true);
                // The other group headers use isPage false: a 40-unit gap, then the title and the
                // column headings.
                GetPrintPageHeaders(doc, g.SectionHeader.SubSections[repIndex], officeHeader, false);
                dataIndex = GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, officeHeader, officeItem, repIndex + 1, dataIndex);
                repIndex++;

                GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], caltevexAreaOffceHeader, true);
                GetPrintPageHeaders(doc, g.SectionHeader.SubSections[repIndex], caltevexAreaOffceHeader, false);
                dataIndex = GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, caltevexAreaOffceHeader, caltevexAreaOfficeItem, repIndex + 1, dataIndex);
                repIndex++;

                GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], caltevexCommHeader, true);
                GetPrintPageHeaders(doc, g.SectionHeader.SubSections[repIndex], caltevexCommHeader, false);
                dataIndex = GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, caltevexCommHeader, caltevexCommItem, repIndex + 1, dataIndex);
                repIndex++;

                GetPrintPageHeaders(doc, doc.Sections.PageHeader.SubSections[repIndex], caltevexDocomoHeader, true);
                GetPrintPageHeaders(doc, g.SectionHeader.SubSections[repIndex], caltevexDocomoHeader, false);
                dataIndex = GetPrintFields(doc, doc.Sections.Detail.SubSections[repIndex], dt, caltevexDocomoHeader, caltevexDocomoItem, repIndex + 1, dataIndex);
                // After five sections repIndex is 5; the report layout must supply at least five
                // sub-sections in each of the three sections.
                repIndex++;

                // フィールドを設定する
                doc.DataSource.Recordset = dt;

                // The page footer shows "current / total", for example "2 / 5", by an expression
                // the report evaluates at render time.
                TextField tfText = new TextField {
                    Align = FieldAlignEnum.CenterBottom,
                    Text = "=[Page] & \" / \" & [Pages]",
                    Top = 0,
                    Left = 0,
                    Width = doc.Layout.Width,
                    Height = 284,
                };
                // The footer font is set after construction because Font is reached through the
                // field.
                tfText.Font.Name = "ＭＳ Ｐゴシック";
                tfText.Font.Size = 10;
                doc.Sections.PageFooter.Fields.Add(tfText);

                // 印刷内容をレンダリングする
                doc.Render();
                // C1FlexReportを生成する
                doc.Generate();

                // The returned report has already been rendered and generated, so the caller can
                // show or print it directly.
                return doc;
            }
            catch (Exception e) {
                // On any failure the error is logged and null is returned; callers must check for
                // null.
                Logger.Error("印刷出力中、エラーが発生しました。\nStackTrace={0}", e.ToFormattedMessage());
                return null;
            }
            finally {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// グループヘッダー印刷フィールドを作成する
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="departmentTree"></param>
        /// <returns></returns>
        private TextField GetDepartmentPrintField(C1FlexReport doc, string departmentTree) {
            // 部課ツリーのフィールドを作る
            TextField tfBlank = new TextField {
                Align = FieldAlignEnum.LeftTop,
                Text = departmentTree,
                Top = 0,
                Left = 0,
                Width = doc.Layout.Width,
                Height = 284,
            };
            // The tree field is a fixed 284 high and the full layout width. Only
            // GetPrintPageHeaders uses it, and it moves the field's Top to the current height.
            tfBlank.Font.Name = "ＭＳ Ｐゴシック";
            tfBlank.Font.Size = 12;

            return tfBlank;
        }

        /// <summary>
        /// ページヘッダー印刷フィールドを作成する
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="header">列ヘッダー</param>
        /// <param name="tree">部課ツリー</param>
        /// <returns></returns>
        private bool GetPrintPageHeaders(C1FlexReport doc, SubSection sec, BillingPrintHeaderItem header, bool isPage, string tree = "") {
            // Builds fields from top to bottom and adds each one's height to the running height.
            // sec.Height is updated after each addition so the section always holds its fields.
            sec.Visible = true;

            // 項目ごとの幅を計算する
            double width = System.Math.Floor(doc.Layout.Width * 100 / header.HeaderItems.Count) / 100;
            double left = 0;
            double height = 0;

            // Page variant: a right-aligned timestamp taken when the report is built, 193 high,
            // then either the tree (284) or a 57 gap. Without a tree the header ends at 193 + 57 +
            // 567 + 299 = 1116. With the tree it ends at 193 + 284 + 567 + 299 = 1343.
            if (isPage) {
                // 縦方向の空白を作成するフィールドを作る
                TextField tfBlank = new TextField {
                    Align = FieldAlignEnum.RightBottom,
                    Text = string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now),
                    Top = 0,
                    Left = 0,
                    Width = doc.Layout.Width,
                    MarginBottom = 0,
                    Height = 193,
                };
                tfBlank.Font.Name = "ＭＳ Ｐゴシック";
                tfBlank.Font.Size = 10;
                sec.Fields.Add(tfBlank);
                height += 193;
                sec.Height = height;

                // 部課ツリー印刷フィールドを作成する
                if (!string.IsNullOrEmpty(tree)) {
                    TextField tfDepartment = GetDepartmentPrintField(doc, tree);
                    tfDepartment.Top = height;
                    sec.Fields.Add(tfDepartment);
                    height += tfDepartment.Height;
                    sec.Height = height;
                }
                else {
                    height += 57;
                    sec.Height = height;
                }
            }
            else {
                // 縦方向の空白を作成するフィールドを作る
                height += 40;
                sec.Height = height;
            }

            // 縦方向のマージン
            double mv = 57;
            double rowHeight = 299;
            double tableFields = 567;
            // ヘッダーテキスト印刷フィールドを作成する
            var TfHeaderText = new TextField {
                Align = FieldAlignEnum.LeftMiddle,
                Text = header.HeaderText,
                Top = height,
                Left = 0,
                MarginTop = mv,
                MarginLeft = mv,
                MarginBottom = mv,
                MarginRight = mv,
                Width = doc.Layout.Width,
                Height = tableFields,
            };
            TfHeaderText.Font.Name = "ＭＳ ゴシック";
            TfHeaderText.Font.Size = 14;
            sec.Fields.Add(TfHeaderText);
            height += tableFields;
            sec.Height = height;

            // ヘッダーフィールドを設定する
            left = 0;
            // Each heading item becomes one dark-blue cell, with the item's horizontal alignment
            // mapped to the bottom-aligned field alignment. Unrecognised alignments become centre.
            // Cells are placed left to right by adding width to left.
            foreach (var headerItem in header.HeaderItems) {
                // 印刷フィールドを設定する
                FieldAlignEnum align = headerItem.Align == AlignHorzEnum.Left ? FieldAlignEnum.LeftBottom
                    : headerItem.Align == AlignHorzEnum.Right ? FieldAlignEnum.RightBottom
                    : FieldAlignEnum.CenterBottom;

                var tfItem = new TextField {
                    Align = align,
                    Text = headerItem.Text,
                    Top = height,
                    Left = left,
                    MarginTop = mv,
                    MarginLeft = mv,
                    MarginBottom = mv,
                    MarginRight = mv,
                    Width = width,
                    Height = rowHeight,
                    BackColor = Colors.DarkBlue,
                    ForeColor = Colors.White,
                    Border = new Border(21, Colors.Black, C1.WPF.Document.DashStyle.Solid)
                };
                tfItem.Font.Name = "ＭＳ Ｐゴシック";
                tfItem.Font.Size = 8;
                sec.Fields.Add(tfItem);
                left += width;
            }
            // The heading row's height is added once, after all cells, because the cells sit side
            // by side.
            height += rowHeight;
            sec.Height = height;

            // Always returns true; failures surface as exceptions to GetPrintDocument.
            return true;
        }

        /// <summary>
        /// 印刷明細行フィールドを作成する
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sec"></param>
        /// <param name="dt"></param>
        /// <param name="header"></param>
        /// <param name="items"></param>
        /// <param name="repIndex">見出しフィールドのインデックス</param>
        /// <param name="dataIndex">データ増分のオートナンバー</param>
        private int GetPrintFields(C1FlexReport doc, SubSection sec, DataTable dt, BillingPrintHeaderItem header, List<BillingPrintDetailLine> items, int repIndex, int dataIndex) {
            // CanGrow lets the detail band grow when wrapped cell text needs more height than the
            // 299 row.
            sec.Visible = true;
            sec.AutoHeight = AutoSizeBehavior.CanGrow;
            // 項目ごとの幅を計算する
            double width = System.Math.Floor(doc.Layout.Width * 100 / header.HeaderItems.Count) / 100;
            double left = 0;
            // 縦方向のマージン
            double mv = 57;
            double rowHeight = 299;

            // 共通フィールドを設定する
            int i = 0;
            // Adds all 20 bound cells, Data0 to Data19, at the same widths as the headings. Only
            // the first HeaderItems.Count are visible, so unused slots are hidden rather than
            // absent. Each Text.Expression names its data column.
            for (i = 0; i < 20; i++) {
                // 印刷フィールドを設定する
                var tfReportKey = new TextField {
                    Name = "Data" + i.ToString(),
                    Align = FieldAlignEnum.CenterBottom,
                    Anchor = AnchorEnum.Position,           // BackColor.Expression動作のため
                    AutoHeight = AutoSizeBehavior.CanGrow,
                    Top = 0,
                    Left = left,
                    MarginTop = mv,
                    MarginLeft = mv,
                    MarginBottom = mv,
                    MarginRight = mv,
                    WordWrap = true,
                    Width = width,
                    Height = rowHeight,
                    BackColor = Colors.White,
                    ForeColor = Colors.Black,
                    Border = new Border(21, Colors.Black, C1.WPF.Document.DashStyle.Solid),
                    Visible = i < header.HeaderItems.Count
                };
                tfReportKey.Text.Expression = "Data" + i.ToString();
                tfReportKey.Font.Name = "ＭＳ Ｐゴシック";
                tfReportKey.Font.Size = 8;
                sec.Fields.Add(tfReportKey);
                left += width;
            }

            // 利用料金情報がある場合データを設定する
            sec.Height = rowHeight;
            // Lines with no items are skipped and do not use up a DataIndex.
            foreach (var item in items) {
                if (item.Items.Count > 0) {
                    // The row array matches the DataTable schema of 83 slots. j moves through it
                    // in the same order the columns were added.
                    object[] row = new object[3 + 20 * 4];
                    int j = 0;
                    row[j++] = repIndex.ToString();
                    row[j++] = dataIndex;
                    row[j++] = true;

                    // 階層情報を判定してブランクを設定する
                    string blank = item.HierarcyLevel.ToHierarchyBlank();
                    string groupLine = item.IsGroupingLine ? (item.IsCollapse ? "＋" : "－") : string.Empty;

                    int hi = 0;
                    foreach (var i_item in item.Items) {
                        var text = hi == 0 ? blank + groupLine : string.Empty;
                        row[j++] = text + i_item.Text;
                        // 印刷フィールドを設定する
                        FieldAlignEnum align = i_item.Align == AlignHorzEnum.Left ? FieldAlignEnum.LeftBottom
                            : i_item.Align == AlignHorzEnum.Right ? FieldAlignEnum.RightBottom
                            : FieldAlignEnum.CenterBottom;
                        row[j++] = (int)align;
                        // 背景色と前景色
                        Color back = i_item.IsItemExist ? Colors.White : Colors.DarkGray;
                        Color fore = Colors.Black;
                        if (item.IsGroupingLine) {
                            back = Colors.LightCyan;
                            fore = Colors.DarkBlue;
                        }
                        row[j++] = back;
                        row[j++] = fore;
                        hi++;
                    }
                    // Fills the remaining slots up to 20 with empty cells, so every column of the
                    // row gets a value.
                    for (; hi < 20; hi++) {
                        row[j++] = string.Empty;
                        row[j++] = (int)FieldAlignEnum.CenterBottom;
                        row[j++] = Colors.LightCyan;
                        row[j++] = Colors.Black;
                    }

                    dt.Rows.Add(row);
                    dataIndex++;
                }
            }

            // With no items at all, one row with DataVisible false is added, so the section's
            // group still has a record. If items exist but all have zero cells, no row is added.
            if (items.Count == 0) {
                object[] row = new object[3 + 20 * 4];
                int j = 0;
                row[j++] = repIndex.ToString();
                row[j++] = dataIndex;
                row[j++] = false;
                for (int hi = 0; hi < 20; hi++) {
                    row[j++] = string.Empty;
                    row[j++] = (int)FieldAlignEnum.CenterBottom;
                    row[j++] = Colors.LightCyan;
                    row[j++] = Colors.Black;
                }

                dt.Rows.Add(row);
                dataIndex++;
            }

            // Returns the DataIndex the next section should start from: the input plus the number
            // of rows added.
            return dataIndex;
        }
        #endregion
    }
}
