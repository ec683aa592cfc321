/*
 * Reads, saves and exports the assignment of phone lines to a department hierarchy, using
 * connection strings and database names fixed at construction. Each operation opens its own
 * DepartmentSettingDataAccess, and database failures in all of them except GetNewDepartmentCode
 * are logged and turned into a false return. The save path shrinks every database, replaces
 * department and line links for a month range in one transaction, recalculates billing and then
 * updates the purpose list in a second transaction. The export path builds an in-memory department
 * tree for one month with GetNode and flattens it to CSV rows through OutputCsv, which walks at
 * most five levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Transactions;

using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
namespace Caltevex.Bmt.Model.Model.Setting
{
	/// <summary>
	/// 回線部署紐付け設定処理モデル
	/// </summary>
	public class DepartmentSettingModel
	{
        /// <summary>
        /// 利用用途マスタ最大件数
        /// </summary>
        public int _purposeListMaxCount;

        /// <summary>
        /// Connection strings and database names are assigned only in the constructor and are
        /// passed unchanged to every data access object and to the shrink calls.
        /// </summary>
        private string _tranDb1ConnectionString;
        private string _masterDbConnectionString;
        private string _workDbConnectionString;
        private string _tranDb1Name;
        private string _tranDb2Name;
        private string _tranDb3Name;
        private string _workDbName;
        private string _masterDbName;

        /// <summary>
        /// 回線情報を取得
        /// </summary>
        public List<LineNumberSettingItem> LineNumberItems { get; set; }

        /// <summary>
        /// 部署情報を取得
        /// </summary>
        public List<DepartmentSettingItem> DepartmentItems { get; set; }

        /// <summary>
        /// 利用用途マスタ情報
        /// </summary>
        public List<global::Model.DataAccess.Transactions.利用用途Ｍ> PurposeList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DepartmentSettingModel(string tranDb1Name, string tranDb2Name, string tranDb3Name, string workDbName, string masterDbName, string tranDb1ConnectionString, string masterDbConnectionString, string workDbConnectionString, int purposeListMaxCount)
        {
            // The same limit bounds how many purposes FillDepartmentAndLineNumberInfo reads and
            // how many RemoveOldestPurpose keeps after a save.
            this._purposeListMaxCount = purposeListMaxCount;

            this._tranDb1ConnectionString = tranDb1ConnectionString;
            this._masterDbConnectionString = masterDbConnectionString;
            this._workDbConnectionString = workDbConnectionString;
            this._tranDb1Name = tranDb1Name;
            this._tranDb2Name = tranDb2Name;
            this._tranDb3Name = tranDb3Name;
            this._workDbName = workDbName;
            this._masterDbName = masterDbName;
        }

        /// <summary>
        /// 指定期間の部署情報、回線情報を取得します
        /// </summary>
        public bool FillDepartmentAndLineNumberInfo(DateTime fromDateTime, DateTime toDateTime, DateTime baseDateTime)
        {
            // No end trace is written here, unlike the save and export methods.
            Logger.TraceBeginMethod(GetType(), fromDateTime, toDateTime, baseDateTime);

            // DBの部署情報設定取得
            try
            {
                // LineNumberItems, DepartmentItems and PurposeList are replaced one after another.
                // If a later query throws, the earlier properties already hold the new data while
                // the later ones keep their old values.
                using (DepartmentSettingDataAccess dataAccess = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
                {
                    // Lines are filtered by the from/to range, but departments are taken as of
                    // baseDateTime alone.
                    LineNumberItems = dataAccess.GetLineNumberItems(fromDateTime, toDateTime, baseDateTime);
                    DepartmentItems = dataAccess.GetDepartmentItems(baseDateTime);

                    PurposeList = dataAccess.GetPurposeList(this._purposeListMaxCount);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the caller learns of the failure only through the
                // false result.
                Logger.Error("データベースの読込でエラーが発生しました。\n{0}", ex.ToFormattedMessage());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 拠点コードを新規採番取得
        /// </summary>
        public string GetNewDepartmentCode()
        {
            Logger.TraceBeginMethod(GetType());

            // Issuing the code inside a transaction commits the read and the numbering update
            // together. Unlike the other methods, exceptions propagate to the caller.
            // The scope ends before the data access closes its connection (Mono refuses to close an
            // enlisted connection once the scope is complete).
            using (DepartmentSettingDataAccess dataAccess = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
            using (var ts = new TransactionScope())
            {
                // An exception here skips Complete, so disposing the scope rolls back the
                // numbering update and the exception reaches the caller.
                string newDepartmentCode = dataAccess.GetNewDepartmentCode();
                ts.Complete();

                Logger.TraceEndMethod(GetType());
                return newDepartmentCode;
            }
        }

        /// <summary>
        /// 回線部署設定，利用用途マスタを保存
        /// </summary>
        /// <param name="fromDateTime">設定開始対象年月</param>
        /// <param name="toDateTime">設定終了対象年月</param>
        /// <param name="departmentTreeItems">部署情報</param>
        /// <param name="lineNumberItems">回線情報</param>
        public bool SaveDepartmentAndPurposeSetting(DateTime fromDateTime, DateTime toDateTime, List<DepartmentSettingItem> departmentTreeItems, List<LineNumberSettingItem> lineNumberItems, List<string> purposeItems)
        {
            // The lists are dereferenced for logging before the try, so a null departmentTreeItems
            // or lineNumberItems throws here without being logged or turned into false.
            Logger.TraceBeginMethod(GetType(), fromDateTime, toDateTime, departmentTreeItems.ToString(), lineNumberItems.ToString());

            try
            {
                // 各DBのshrinkを実行し領域を縮める
                DatabaseOptimizer.GetInstance().ShrinkDatabase(_tranDb1Name);
                // All five databases are shrunk before any transaction opens, so a failure here
                // returns false with no settings changed.
                DatabaseOptimizer.GetInstance().ShrinkDatabase(_tranDb2Name);
                DatabaseOptimizer.GetInstance().ShrinkDatabase(_tranDb3Name);
                DatabaseOptimizer.GetInstance().ShrinkDatabase(_workDbName);
                DatabaseOptimizer.GetInstance().ShrinkDatabase(_masterDbName);

                // Filled inside the transaction and kept outside it, because the insert steps need
                // the month list for every month in the range.
                List<DateTime> yearMonthList;
                // The scope timeout is one day (TimeSpan of 1 day, 0 hours, 0 minutes, 0 seconds),
                // which allows long replacement runs over many months.
                using (DepartmentSettingDataAccess dataAccess = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
                using (var ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(1, 0, 0, 0)))
                {
                    // The month list is read before the deletes, so it does not depend on rows
                    // that this transaction removes.
                    yearMonthList = dataAccess.GetYearMonthListByFromTo(fromDateTime, toDateTime);

                    // Department rows and department links for the range are deleted, and line
                    // links are reset, before any insert. This keeps the replacement from adding
                    // to data already stored for those months.
                    dataAccess.DeleteDepartmentInfo(fromDateTime, toDateTime);
                    dataAccess.DeleteDepartmentLinkInfo(fromDateTime, toDateTime);

                    dataAccess.InitializeDepartmentLineLinkInfo(fromDateTime, toDateTime);

                    // Every insert uses the same month list, so each month in the range gets the
                    // same department tree and line assignments.
                    dataAccess.InsertDepartmentInfo(yearMonthList, departmentTreeItems);
                    dataAccess.InsertDepartmentLinkInfo(yearMonthList, departmentTreeItems);
                    dataAccess.InsertDepartmentLineLinkInfo(yearMonthList, lineNumberItems);
                    // Nothing is written until Complete; an exception in any step above rolls back
                    // the whole replacement.
                    ts.Complete();
                }
                // Billing recalculation runs on a fresh connection after the first transaction
                // commits, so it sees the new assignments. It is not enlisted in a scope, so if it
                // fails the new assignments stay committed.
                using (DepartmentSettingDataAccess dataAccess = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
                {
                    dataAccess.ExecuteRecalcBilling(fromDateTime, toDateTime);
                }
                // Runs in a separate transaction. A failure here returns false while the
                // department changes and the recalculation are already kept.
                using (DepartmentSettingDataAccess dataAccess = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
                using (var ts = new TransactionScope())
                {
                    dataAccess.AddPurposeList(purposeItems);
                    // Runs after the add, so the newly saved purposes count toward the
                    // _purposeListMaxCount limit.
                    dataAccess.RemoveOldestPurpose(_purposeListMaxCount);

                    dataAccess.UpdateSystemManagementMaster();
                    ts.Complete();
                }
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
            return true;
        }
        /// <summary>
        /// 部署マスタ・回線マスタCSV出力
        /// </summary>
        /// <param name="filePath">出力ファイルパス</param>
        /// <param name="yearMonth">対象年月</param>
        public bool ExportDepartmentSetting(string filePath, DateTime yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), filePath, yearMonth);
            // These start empty and are then replaced by the query results.
            List<DepartmentSettingItem> departmentList = new List<DepartmentSettingItem>();
            List<LineNumberSettingItem> lineList = new List<LineNumberSettingItem>();
            List<DepartmentNode> nodes = new List<DepartmentNode>();

            try
            {
                using (DepartmentSettingDataAccess dataAccess = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
                {
                    // Passing the one month as from, to and base date limits both queries to a
                    // single month.
                    lineList = dataAccess.GetLineNumberItems(yearMonth, yearMonth, yearMonth);
                    departmentList = dataAccess.GetDepartmentItems(yearMonth);
                }

                // Roots are level-0 departments, excluding code "0000000000000001", followed by
                // the department with that code whatever its level. Union also drops duplicates,
                // so that department appears once even if it is itself level 0. Its rows are
                // therefore written after all other root trees.
                departmentList.Where(d => d.Level == 0 && d.DepartmentCode != "0000000000000001").Union(departmentList.Where(d => d.DepartmentCode == "0000000000000001")).ToList()
                .ForEach(r =>
                {
                    DepartmentNode parent = new DepartmentNode();
                    parent.DepartmentSetting = r;
                    nodes.Add(GetNode(parent, departmentList, lineList));
                });

                // The false argument overwrites any existing file. The writer is disposed before
                // the method returns, including when OutputCsv throws.
                using (StreamWriter sw = new StreamWriter(filePath, false, DepartmentSettingCsvInfo.Enc))
                {
                    this.OutputCsv(sw, nodes);
                }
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
            return true;
        }

        /// <summary>
        /// Builds the subtree under parent by recursion and returns the same instance it was given.
        /// Lines are matched on DepartmentCode and children on UpperDepartmentCode, with each call
        /// scanning both full lists. For example, with A the parent of B and line L1 belonging to
        /// B, A gets an empty line list and one child B whose line list holds L1.
        /// </summary>
        private DepartmentNode GetNode(DepartmentNode parent, List<DepartmentSettingItem> departmentList, List<LineNumberSettingItem> lineList)
        {
            string departmentCode = parent.DepartmentSetting.DepartmentCode;
            parent.LineNumberList = lineList.Where(l => l.DepartmentCode == departmentCode).ToList();
            List<DepartmentNode> children = new List<DepartmentNode>();
            departmentList.Where(d => d.UpperDepartmentCode == departmentCode).ToList()
                .ForEach(d =>
                {
                    DepartmentNode child = new DepartmentNode();
                    child.DepartmentSetting = d;
                    children.Add(GetNode(child, departmentList, lineList));
                });
            // Children is always set, possibly to an empty list. OutputCsv relies on this when it
            // calls ForEach without a null check.
            parent.Children = children;
            return parent;
        }

        /// <summary>
        /// A tree node used only during export. It holds one department, the lines assigned
        /// directly to it and its child nodes.
        /// </summary>
        private class DepartmentNode
        {
            public DepartmentSettingItem DepartmentSetting { get; set; }
            public List<LineNumberSettingItem> LineNumberList { get; set; }
            public List<DepartmentNode> Children { get; set; }
        }

        /// <summary>
        /// Writes one row per line and one row per department that has neither lines nor children,
        /// filling DepartmentName1 through DepartmentName5 along the path from the root. Within
        /// each node, rows from deeper levels are written before the node's own line rows. Only
        /// five levels are walked.
        /// </summary>
        private void OutputCsv(StreamWriter sw, List<DepartmentNode> nodes)
        {
            // One variable is shared by all the lambdas; each row gets a new instance before it is
            // written.
            DepartmentSettingFileItem item;
            nodes.ForEach(tree1 =>
            {
                tree1.Children.ForEach(tree2 =>
                {
                    tree2.Children.ForEach(tree3 =>
                    {
                        tree3.Children.ForEach(tree4 =>
                        {
                            tree4.Children.ForEach(tree5 =>
                            {
                                //回線設定あり
                                tree5.LineNumberList.ForEach(tree5LineNumber => 
                                {
                                    item = new DepartmentSettingFileItem();
                                    item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                                    item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                                    item.DepartmentName3 = tree3.DepartmentSetting.DepartmentName;
                                    item.DepartmentName4 = tree4.DepartmentSetting.DepartmentName;
                                    item.DepartmentName5 = tree5.DepartmentSetting.DepartmentName;
                                    item.LineNumber = tree5LineNumber.LineNumber;
                                    item.Purpose = tree5LineNumber.Purpose;
                                    sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                                });
                                //回線設定なし
                                if(!tree5.LineNumberList.Any() && !tree5.Children.Any())
                                {
                                    item = new DepartmentSettingFileItem();
                                    item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                                    item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                                    item.DepartmentName3 = tree3.DepartmentSetting.DepartmentName;
                                    item.DepartmentName4 = tree4.DepartmentSetting.DepartmentName;
                                    item.DepartmentName5 = tree5.DepartmentSetting.DepartmentName;
                                    sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                                }
                            });
                            //回線設定あり
                            tree4.LineNumberList.ForEach(tree4LineNumber =>
                            {
                                item = new DepartmentSettingFileItem();
                                item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                                item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                                item.DepartmentName3 = tree3.DepartmentSetting.DepartmentName;
                                item.DepartmentName4 = tree4.DepartmentSetting.DepartmentName;
                                item.LineNumber = tree4LineNumber.LineNumber;
                                item.Purpose = tree4LineNumber.Purpose;
                                sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                            });
                            //回線設定なし
                            if (!tree4.LineNumberList.Any() && !tree4.Children.Any())
                            {
                                item = new DepartmentSettingFileItem();
                                item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                                item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                                item.DepartmentName3 = tree3.DepartmentSetting.DepartmentName;
                                item.DepartmentName4 = tree4.DepartmentSetting.DepartmentName;
                                sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                            }
                        });
                        //回線設定あり
                        tree3.LineNumberList.ForEach(tree3LineNumber =>
                        {
                            item = new DepartmentSettingFileItem();
                            item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                            item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                            item.DepartmentName3 = tree3.DepartmentSetting.DepartmentName;
                            item.LineNumber = tree3LineNumber.LineNumber;
                            item.Purpose = tree3LineNumber.Purpose;
                            sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                        });
                        //回線設定なし
                        if (!tree3.LineNumberList.Any() && !tree3.Children.Any())
                        {
                            item = new DepartmentSettingFileItem();
                            item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                            item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                            item.DepartmentName3 = tree3.DepartmentSetting.DepartmentName;
                            sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                        }
                    });
                    //回線設定あり
                    tree2.LineNumberList.ForEach(tree2LineNumber =>
                    {
                        // For example, with root A, child B and line L2 on B, this writes a row
                        // with A, B, L2, and L2's purpose.
                        item = new DepartmentSettingFileItem();
                        item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                        item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                        item.LineNumber = tree2LineNumber.LineNumber;
                        item.Purpose = tree2LineNumber.Purpose;
                        sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                    });
                    //回線設定なし
                    if (!tree2.LineNumberList.Any() && !tree2.Children.Any())
                    {
                        item = new DepartmentSettingFileItem();
                        item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                        item.DepartmentName2 = tree2.DepartmentSetting.DepartmentName;
                        sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                    }
                });
                //回線設定あり
                tree1.LineNumberList.ForEach(tree1LineNumber =>
                {
                    item = new DepartmentSettingFileItem();
                    item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                    item.LineNumber = tree1LineNumber.LineNumber;
                    item.Purpose = tree1LineNumber.Purpose;
                    sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                });
                //回線設定なし
                if (!tree1.LineNumberList.Any() && !tree1.Children.Any())
                {
                    item = new DepartmentSettingFileItem();
                    item.DepartmentName1 = tree1.DepartmentSetting.DepartmentName;
                    sw.WriteLine(DepartmentSettingFileItem.Join(item, true));
                }
            });
        }
    }
}
