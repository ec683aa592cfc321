/*
 * Writes a Shift_JIS CSV with one line per discount row of each department for a chosen month, and
 * loads the months available for export. GetDepartmentList walks the department tree from a root
 * code down five levels and gives each department its path of names. It then sorts the departments
 * with ExportLineCsvCompairer. ExportLineInfoCsv walks that sorted list and writes each
 * department's discount rows beneath its name path. Both public methods open their own data access
 * with the stored connection string and report failure as a logged false.
 */
namespace Caltevex.Bmt.Model.Model.Home
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Caltevex.Bmt.BMTCommon.Extensions;
    using Caltevex.Bmt.BMTool.Utility;
    using Caltevex.Bmt.Model.DataAccess;
    using Caltevex.Bmt.Model.DataAccess.Entity;

    /// <summary> 空文字列を末尾に並べる文字列比較器クラス。 </summary>
    public class ExportLineCsvCompairer : Comparer<string>
    {
        /// <summary> 空文字列を後ろにして2つの文字列を比較します</summary>
        public override int Compare(string x, string y)
        {
            // A null or empty string sorts after any non-empty one. For example, Compare("", "A")
            // returns 1 and Compare("A", "") returns -1, so "A" comes first.
            if(string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y))
            {
                return 1;
            }
            if(!string.IsNullOrEmpty(x) && string.IsNullOrEmpty(y))
            {
                return -1;
            }
            // When both strings are non-empty, or both are empty, string.CompareTo decides using
            // culture-sensitive comparison, and two empty strings give 0.
            return x.CompareTo(y);
        }
    }

    /// <summary>
    /// 回線一覧CSV出力に必要なDataModelのクラスです
    /// </summary>
    public class ExportLineNumberCsvDataModel
    {
        /// <summary> 対象年月 </summary>
        public List<DateTime> YearMonthList { get; set; }

        /// <summary> Transactionテーブルの接続文字列 </summary>
        private string _tranDb1ConnectionString;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tranDb1ConnectionString">Transactionテーブルの接続文字列</param>
        public ExportLineNumberCsvDataModel(string tranDb1ConnectionString)
        {
            // The connection string is kept for both public methods, and each of them opens and
            // disposes its own data access with it.
            this._tranDb1ConnectionString = tranDb1ConnectionString;
        }

        /// <summary>
        /// 年月のリストを取得する
        /// </summary>
        /// <returns>true;正常終了</returns>
        public bool FillExportTargetYearMonthList()
        {
            // トレース開始.
            Logger.TraceBeginMethod(this.GetType());
            try
            {
                using (var da = new ExportLineNumberCsvDataDataAccess(_tranDb1ConnectionString))
                {
                    // 年月リストを取得します
                    this.YearMonthList = da.GetExportTargetYearMonthList();
                    // YearMonthList is set only when the query succeeds. On failure it keeps its
                    // previous value and false is returned.
                    return true;
                }
            }
            // ReSharper disable once CatchAllClause
            catch (Exception ex)
            {
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                // トレース終了
                Logger.TraceEndMethod(this.GetType());
            }
        }
        
        /// <summary>
        /// 回線一覧(CSV)を出力する
        /// </summary>
        /// <param name="targetDateTime">対象年月</param>
        /// <param name="exportPath">出力パス</param>
        /// <returns>TRUE;正常出力    FALSE;異常終了</returns>
        public bool ExportLineInfoCsv(DateTime targetDateTime, string exportPath)
        {
            // トレース開始
            Logger.TraceBeginMethod(this.GetType(), targetDateTime, exportPath);
            try
            {
                // 用意したデータを出力する
                using (var da = new ExportLineNumberCsvDataDataAccess(this._tranDb1ConnectionString))
                using (var sw = new System.IO.StreamWriter(exportPath, false, System.Text.Encoding.GetEncoding("shift_jis")))
                {
                    // 部門取得
                    this.GetDepartmentList(da, targetDateTime, "0000000000000000").ForEach(
                        d =>
                        {
                            // 割引取得
                            da.GetDiscountInfos(targetDateTime, d.DepartmentCode).ForEach(
                                l =>
                                {
                                    // Departments arrive in the sorted order from
                                    // GetDepartmentList, which is called with the fixed parent
                                    // code "0000000000000000". Each department's discount rows
                                    // follow in the order GetDiscountInfos returns them. Every row
                                    // becomes one line of 18 fields: five level names, phone
                                    // number, usage, ten amounts and the subtotal.
                                    var sb = new StringBuilder();
                                    // Indexes 0 to 4 always exist because GetDepartmentList builds
                                    // every name list with five entries. Unused levels hold empty
                                    // strings, so a level-1 department writes two names followed
                                    // by three empty fields.
                                    sb.AppendFormat("{0},", d.HierarchalDepartmentList[0].Trim());
                                    sb.AppendFormat("{0},", d.HierarchalDepartmentList[1].Trim());
                                    sb.AppendFormat("{0},", d.HierarchalDepartmentList[2].Trim());
                                    sb.AppendFormat("{0},", d.HierarchalDepartmentList[3].Trim());
                                    sb.AppendFormat("{0},", d.HierarchalDepartmentList[4].Trim());
                                    sb.AppendFormat("{0},", l.電話番号.Trim());
                                    sb.AppendFormat("{0},", l.利用用途.Trim());
                                    // The "0" format writes each amount as whole-number text with
                                    // no decimals and no group separators.
                                    sb.AppendFormat("{0},", l.基本料金.ToString("0"));
                                    sb.AppendFormat("{0},", l.県内通話＿通信料.ToString("0"));
                                    sb.AppendFormat("{0},", l.県内割引額.ToString("0"));
                                    sb.AppendFormat("{0},", l.携帯通話＿通信料.ToString("0"));
                                    sb.AppendFormat("{0},", l.携帯割引額.ToString("0"));
                                    sb.AppendFormat("{0},", l.携帯料金.ToString("0"));
                                    sb.AppendFormat("{0},", l.PHS等料金.ToString("0"));
                                    sb.AppendFormat("{0},", l.専用線料金.ToString("0"));
                                    sb.AppendFormat("{0},", l.その他料金.ToString("0"));
                                    sb.AppendFormat("{0},", l.消費税料金.ToString("0"));
                                    // The last field has no trailing comma. When 親子 is nonzero the
                                    // subtotal is wrapped in parentheses, so 500 is written as
                                    // "(500)"; otherwise it is written as "500".
                                    sb.AppendFormat("{0}", l.親子 != 0 ? string.Format("({0})", l.小計.ToString("0")) : l.小計.ToString("0"));
                                    sw.WriteLine(sb.ToString());
                                });
                        });
                    // Closing flushes the file before true is returned. If an exception occurs
                    // partway through, the using disposes the writer, the file keeps the lines
                    // already written, and false is returned.
                    sw.Close();
                }
                return true;
            }
            // ReSharper disable once CatchAllClause
            catch (Exception ex)
            {
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                // トレース終了
                Logger.TraceEndMethod(this.GetType());
            }
        }

        /// <summary>
        /// 親部門から順に出力リストを作成する
        /// </summary>
        /// <param name="da">データエキスポート用のアクセス管理</param>
        /// <param name="targetDateTime">対象年月、</param>
        /// <param name="departmentCode">部門コード</param>
        /// <returns>CSVExportできるデータ構造のリストデータ</returns>
        private List<CsvLineInfoItem 
            > GetDepartmentList(ExportLineNumberCsvDataDataAccess da, DateTime targetDateTime, string departmentCode)
        {
            // Level 0 is the set of children of departmentCode. Each deeper level is queried once
            // per department of the level above, so there is one data access call per department
            // down to level 4, and levels below that are never fetched.
            var list = da.GetCsvDepartmentInfos(targetDateTime, departmentCode, 0); // 部門の取得
            var deptLvl1List = new List<CsvDepartmentInfoItem>();
            var deptLvl2List = new List<CsvDepartmentInfoItem>();
            var deptLvl3List = new List<CsvDepartmentInfoItem>();
            var deptLvl4List = new List<CsvDepartmentInfoItem>();
            list.ForEach(item2 => deptLvl1List.AddRange(da.GetCsvDepartmentInfos(targetDateTime, item2.DepartmentCode, 1)));
            deptLvl1List.ForEach(item3 => deptLvl2List.AddRange(da.GetCsvDepartmentInfos(targetDateTime, item3.DepartmentCode, 2)));
            deptLvl2List.ForEach(item4 => deptLvl3List.AddRange(da.GetCsvDepartmentInfos(targetDateTime, item4.DepartmentCode, 3)));
            deptLvl3List.ForEach(item5 => deptLvl4List.AddRange(da.GetCsvDepartmentInfos(targetDateTime, item5.DepartmentCode, 4)));
            var dept = new List<CsvLineInfoItem>();
            foreach (var item1 in list)
            {
                // Rows are built depth-first. Each row's list holds its ancestors' names and then
                // its own, padded with empty strings to exactly five entries.
                var hlist = new List<string> { item1.DepartmentName, string.Empty, string.Empty, string.Empty, string.Empty };
                dept.Add(new CsvLineInfoItem { DepartmentCode = item1.DepartmentCode, DepartmentLevel = 0, HierarchalDepartmentList = hlist });
                // Children are matched to their parent by UpperDepartmentCode. Each parent scans
                // the whole next-level list, so the work grows with the product of the two list
                // sizes.
                foreach (var item2 in deptLvl1List.Where(i => i.UpperDepartmentCode == item1.DepartmentCode))
                {
                    var hlist2 = new List<string> { item1.DepartmentName, item2.DepartmentName, string.Empty, string.Empty, string.Empty };
                    dept.Add(new CsvLineInfoItem { DepartmentCode = item2.DepartmentCode, DepartmentLevel = 1, HierarchalDepartmentList = hlist2 });
                    foreach (var item3 in deptLvl2List.Where(i => i.UpperDepartmentCode == item2.DepartmentCode))
                    {
                        var hlist3 = new List<string> { item1.DepartmentName, item2.DepartmentName, item3.DepartmentName, string.Empty, string.Empty };
                        dept.Add(new CsvLineInfoItem { DepartmentCode = item3.DepartmentCode, DepartmentLevel = 2, HierarchalDepartmentList = hlist3 });
                        foreach (var item4 in deptLvl3List.Where(i => i.UpperDepartmentCode == item3.DepartmentCode))
                        {
                            var hlist4 = new List<string> { item1.DepartmentName, item2.DepartmentName, item3.DepartmentName, item4.DepartmentName, string.Empty };
                            dept.Add(new CsvLineInfoItem { DepartmentCode = item4.DepartmentCode, DepartmentLevel = 3, HierarchalDepartmentList = hlist4 });
                            foreach (var item5 in deptLvl4List.Where(i => i.UpperDepartmentCode == item4.DepartmentCode))
                            {
                                var hlist5 = new List<string> { item1.DepartmentName, item2.DepartmentName, item3.DepartmentName, item4.DepartmentName, item5.DepartmentName };
                                dept.Add(new CsvLineInfoItem { DepartmentCode = item5.DepartmentCode, DepartmentLevel = 4, HierarchalDepartmentList = hlist5 });
                            }
                        }
                    }
                }
            }
            // The depth-first order is replaced by a sort on the five names. Because empty strings
            // sort last, a department follows its own subordinates: for example, [A], [A,B] and
            // [A,B,C] end up as A/B/C, then A/B, then A. Siblings are ordered by name.
            var comparer = new ExportLineCsvCompairer();
            return dept.OrderBy(d => d.HierarchalDepartmentList[0], comparer)
                .ThenBy(d => d.HierarchalDepartmentList[1], comparer)
                .ThenBy(d => d.HierarchalDepartmentList[2], comparer)
                .ThenBy(d => d.HierarchalDepartmentList[3], comparer)
                .ThenBy(d => d.HierarchalDepartmentList[4], comparer)
                .ToList();
        }
    }
}
