/*
 * Home screen model that loads the newest month's department data and runs a department/line
 * search on a BackgroundWorker, putting the rows it finds in SearchResult.
 * FillRecentDepartmentInfo reads the imported year-month list and the newest year-month, then
 * passes that year-month to three queries that fill the public lists. FillSearchResult picks one
 * of three queries by which inputs are non-blank and turns '*' into '%'. For each row, it attaches
 * a copy of the department tree for that row's department code and year-month. Both methods open
 * their own HomeMainDataAccess per call and report failure by logging and returning false or Fault
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.Model.DataAccess;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;
using System.Transactions;

namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// ホーム画面、モデルクラス
    /// </summary>
    public class HomeMainModel
    {
        /// <summary>
        /// 情報検索処理実行状態
        /// </summary>
        public enum SearchResultStatus
        {
            /// <summary>
            /// 成功
            /// </summary>
            Success,

            /// <summary>
            /// 検索結果件数上限を超過
            /// </summary>
            OutOfSearchCountLimit,

            /// <summary>
            /// キャンセル
            /// </summary>
            Cancel,

            /// <summary>
            /// 失敗
            /// </summary>
            Fault
        }

        #region フィールド

        /// <summary>
        /// 部課回線情報検索最大結果数
        /// </summary>
        private int _searchResultMaxCount;

        /// <summary>
        /// 部課情報Ｆ一覧
        /// </summary>
        public List<部課情報Ｆ> DepartmentItems;

        /// <summary>
        /// 部課情報Fリンク一覧
        /// </summary>
        public List<部課情報リンクＦ> DepartmentLinkItems;

        /// <summary>
        /// 部課回線情報リンクＦ一覧
        /// </summary>
        public List<部課回線情報リンクＦ> DepartmentLineLinkInfos;

        /// <summary>
        /// 検索結果一覧
        /// </summary>
        public List<SearchResultItem> SearchResult;

        /// <summary>
        /// データベース接続文字列
        /// </summary>
        private string _tranDb1ConnectionString;
	    #endregion
	
	    #region プロパティ
	
	    /// <summary>
	    /// 取込済年月一覧
	    /// </summary>
	    public List<DateTime> YearMonthList { get; set; }

        /// <summary>
        /// 最新年月(取込情報Ｆの年月最大値)
        /// </summary>
        public string NewestYearMonth { get; private set; }

        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="serachResultMaxCount">検索結果最大取得件数</param>
        /// <param name="tranDb1ConnectionString">データベース接続文字列</param>
        public HomeMainModel(int serachResultMaxCount, string tranDb1ConnectionString)
        {
            // This value serves twice in FillSearchResult: it is passed to the data access
            // constructor, and it is the cap checked before each result is added.
            _searchResultMaxCount = serachResultMaxCount;
            _tranDb1ConnectionString = tranDb1ConnectionString;
        }

        /// <summary>
        /// 直近情報をデータベースから取得します。
        /// </summary>
        public bool FillRecentDepartmentInfo()
        {
            Logger.TraceBeginMethod(this.GetType());
            try
            {
                // The second constructor argument here is a fixed 500, whereas FillSearchResult
                // passes _searchResultMaxCount.
                using (HomeMainDataAccess dataAccess = new HomeMainDataAccess(_tranDb1ConnectionString, 500))
                {
                    this.YearMonthList = dataAccess.GetYearMonthListFromImportInfo();
                    // NewestYearMonth must be assigned before the next three calls, because each
                    // of them is given this value.
                    this.NewestYearMonth = dataAccess.GetNewestYearMonthFromDepartimentInfo();

                    // 部課情報を取得
                    this.DepartmentItems = dataAccess.GetDepartmentInfo(this.NewestYearMonth);

                    // 部課情報リンクを取得
                    this.DepartmentLinkItems = dataAccess.GetDepartmentLink(this.NewestYearMonth);

                    // 部課回線情報リンクを取得
                    this.DepartmentLineLinkInfos = dataAccess.GetLineNumberInfo(this.NewestYearMonth);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from opening or querying ends up here as false. Properties
                // assigned before the failing call keep their new values, and the remaining ones
                // keep whatever they held before.
                Logger.Error("データベースの処理中にエラーが発生しました。\nStackTrace={0}", ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }

            // Reached only after all five reads finished without an exception.
            return true;
        }

        /// <summary>
        /// 情報検索処理開始
        /// </summary>
        /// <param name="worker">BackgroundWorker</param>
        /// <param name="departmentName">部課名</param>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="from">対象期間FROM</param>
        /// <param name="to">対象期間TO</param>
        /// <returns>情報検索処理実行状態</returns>
        public SearchResultStatus FillSearchResult(BackgroundWorker worker, string departmentName, string lineNumber, DateTime from, DateTime to)
        {
            // worker is dereferenced here, outside the try block, so a null worker throws to the
            // caller instead of returning Fault.
            Logger.TraceBeginMethod(this.GetType(), worker.ToString(), departmentName, lineNumber, from, to);
            try
            {
                // Counts the items added in whichever branch runs. Example with a max of 3 and 5
                // rows: rows 1–3 are added and the count reaches 3, then row 4 returns
                // OutOfSearchCountLimit with 3 items kept. With exactly 3 rows the loop ends
                // normally and the result is Success.
                int resultcnt = 0;

                using (HomeMainDataAccess dataAccess = new HomeMainDataAccess(_tranDb1ConnectionString, _searchResultMaxCount))
                {
                    // Each call starts from a new empty list, so earlier results are dropped. If
                    // both inputs are blank, no branch runs and the method returns Success with
                    // this empty list.
                    this.SearchResult = new List<SearchResultItem>();

                    #region 部課名および回線番号が入力されている場合
                    // Because this combined check comes first, the line-only and name-only
                    // branches below run only when the other input is blank.
                    if (!string.IsNullOrWhiteSpace(lineNumber) && !string.IsNullOrWhiteSpace(departmentName))
                    {
                        // 検索結果を取得
                        var departmentNameMatch = departmentName.Replace('*', '%');
                        // Each '*' in the input becomes '%'; for example "03*" is passed as "03%".
                        var lineNumbeMatch = lineNumber.Replace('*', '%');
                        var lineList = dataAccess.GetSearchResultByDpartmentNameAndLineNumber(departmentNameMatch, lineNumbeMatch, from, to);

                        // These trackers hold the department code and year-month whose tree is
                        // currently in loopDepartmentItems; a row whose pair differs from them
                        // triggers a new fetch.
                        string loopDepartmentCode = string.Empty;
                        string loopYearMonth = string.Empty;
                        List<部課情報Ｆ> loopDepartmentItems = new List<部課情報Ｆ>();

                        // The cap and cancel checks run at the top of each iteration, before that
                        // row is added.
                        foreach (var lineInfo in lineList)
                        {
                            // 検索結果の最大件数を超えた場合検索結果CountLimitで終了
                            if (resultcnt >= this._searchResultMaxCount)
                            {
                                // Items already added stay in SearchResult, so the caller sees a
                                // partial list.
                                return SearchResultStatus.OutOfSearchCountLimit;
                            }

                            // キャンセルが要求された場合Cancelで終了
                            if (worker.CancellationPending)
                            {
                                // Cancellation is polled once per row, so it takes effect before
                                // the next item is added.
                                return SearchResultStatus.Cancel;
                            }

                            // 部課コードの切り替わりの際に検索結果を取得する
                            if (loopDepartmentCode != lineInfo.部課コード || loopYearMonth != lineInfo.年月)
                            {
                                loopDepartmentCode = lineInfo.部課コード;
                                loopYearMonth = lineInfo.年月;
                                // The tree is refetched only when the (code, year-month) pair
                                // changes. Rows with pairs (A, m1), (A, m1), (B, m1) cause two
                                // GetDepartmentTree calls. Each added item receives its own copy
                                // of this list, so items never share one list instance.
                                loopDepartmentItems = dataAccess.GetDepartmentTree(loopDepartmentCode, lineInfo.年月.YearMonthToDateTime());
                            }

                            // 検索結果の追加
                            this.SearchResult.Add(new SearchResultItem
                            {
                                DepartmentLineNumberLinkItem = lineInfo,
                                DepartmentsTree = new List<部課情報Ｆ>(loopDepartmentItems)
                            });

                            // 件数を足す
                            resultcnt++;
                        }

                        // 検索結果取得が終わった時点で再度キャンセルの有無を確かめる
                        if (worker.CancellationPending)
                        {
                            // Catches a cancel that arrived during the final iteration or after
                            // it, so the result is Cancel even though SearchResult already holds
                            // every row.
                            return SearchResultStatus.Cancel;
                        }

                    }
                    #endregion

                    #region 回線情報のみ入力されている場合
                    else if (!string.IsNullOrWhiteSpace(lineNumber))
                    {
                        // 検索結果を取得
                        var lineNumbeMatch = lineNumber.Replace('*', '%');
                        // Same steps as the combined branch, but the query is filtered by line
                        // number only.
                        var lineItems = dataAccess.GetSearchResultFromLineNumber(lineNumbeMatch, from, to);

                        string loopDepartmentCode = string.Empty;
                        string loopYearMonth = string.Empty;
                        List<部課情報Ｆ> loopDepartmentItems = new List<部課情報Ｆ>();

                        foreach (var lineInfo in lineItems)
                        {
                            // 検索結果の最大件数を超えた場合検索結果CountLimitで終了
                            if (resultcnt >= this._searchResultMaxCount)
                            {
                                // Same cap rule as the combined branch: at most
                                // _searchResultMaxCount items are kept.
                                return SearchResultStatus.OutOfSearchCountLimit;
                            }

                            // キャンセルが要求された場合Cancelで終了
                            if (worker.CancellationPending)
                            {
                                return SearchResultStatus.Cancel;
                            }

                            // 部課コードの切り替わりの際に検索結果を取得する
                            if (loopDepartmentCode != lineInfo.部課コード || loopYearMonth != lineInfo.年月)
                            {
                                loopDepartmentCode = lineInfo.部課コード;
                                loopYearMonth = lineInfo.年月;
                                // As in the combined branch, the tree is fetched only when the
                                // row's department code or year-month differs from the previous
                                // row's.
                                loopDepartmentItems = dataAccess.GetDepartmentTree(loopDepartmentCode, lineInfo.年月.YearMonthToDateTime());
                            }

                            // 検索結果の追加
                            this.SearchResult.Add(new SearchResultItem
                            {
                                DepartmentLineNumberLinkItem = lineInfo,
                                DepartmentsTree = new List<部課情報Ｆ>(loopDepartmentItems)
                            });

                            // 件数を足す
                            resultcnt++;
                        }

                        // 検索結果取得が終わった時点で再度キャンセルの有無を確かめる
                        if (worker.CancellationPending)
                        {
                            // Late cancel check, with the same effect as in the combined branch.
                            return SearchResultStatus.Cancel;
                        }
                    }
                    #endregion

                    #region 部課名のみ入力されている場合
                    else if (!string.IsNullOrWhiteSpace(departmentName))
                    {
                        // 検索結果を取得
                        var departmentMatch = departmentName.Replace('*', '%');
                        // In this branch the rows are department records, so each result fills
                        // DepartmentItem and leaves DepartmentLineNumberLinkItem unset.
                        var departmentItems = dataAccess.GetSearchResultFromDepartmentInfo(departmentMatch, from, to);

                        string loopDepartmentCode = string.Empty;
                        string loopYearMonth = string.Empty;
                        List<部課情報Ｆ> loopDepartmentItems = new List<部課情報Ｆ>();

                        foreach (var departmentItem in departmentItems)
                        {
                            // 検索結果の最大件数を超えた場合検索結果CountLimitで終了
                            if (resultcnt >= this._searchResultMaxCount)
                            {
                                return SearchResultStatus.OutOfSearchCountLimit;
                            }

                            // キャンセルが要求された場合Cancelで終了
                            if (worker.CancellationPending)
                            {
                                return SearchResultStatus.Cancel;
                            }

                            // 部課コードの切り替わりの際に検索結果を取得する
                            if (loopDepartmentCode != departmentItem.部課コード || loopYearMonth != departmentItem.年月)
                            {
                                loopDepartmentCode = departmentItem.部課コード;
                                loopYearMonth = departmentItem.年月;
                                // The tree fetch is cached the same way, keyed by the department
                                // row's own code and year-month.
                                loopDepartmentItems = dataAccess.GetDepartmentTree(loopDepartmentCode, departmentItem.年月.YearMonthToDateTime());
                            }

                            // 検索結果の追加
                            this.SearchResult.Add(new SearchResultItem
                            {
                                DepartmentItem = departmentItem,
                                DepartmentsTree = new List<部課情報Ｆ>(loopDepartmentItems)
                            });

                            // 件数を足す
                            resultcnt++;
                        }

                        // 検索結果取得が終わった時点で再度キャンセルの有無を確かめる
                        if (worker.CancellationPending)
                        {
                            // Late cancel check; the collected department rows remain in
                            // SearchResult.
                            return SearchResultStatus.Cancel;
                        }
                    }
                    #endregion
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from the query, the tree fetches or the year-month conversion all
                // become Fault, and any items added before the failure remain in SearchResult.
                Logger.Error("データベースアクセス中、エラーが発生しました。\nStackTrace={0}", ex.ToFormattedMessage());
                return SearchResultStatus.Fault;
            }
            finally
            {
                // Runs on every exit after the try begins, including the early Cancel and
                // OutOfSearchCountLimit returns.
                Logger.TraceEndMethod(this.GetType());
            }

            // Reached when the chosen branch finishes under the cap without a cancel, or when both
            // inputs were blank.
            return SearchResultStatus.Success;
        }

    }
}
