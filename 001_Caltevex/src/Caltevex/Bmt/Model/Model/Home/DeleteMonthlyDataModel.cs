/*
 * Deletes, shrinks and flags monthly transaction data, with each public method opening its own
 * data access and turning any exception into a logged false instead of throwing. The connection
 * string and six database names are fixed at construction. FillYearMonthList loads the selectable
 * months into YearMonthList. Delete runs twelve table deletes for one year-month inside a single
 * transaction. ShrinkDatabase shrinks the six named databases, and
 * UpdateSystemManagementsDataUpdateFlg updates a flag in its own transaction. No public method
 * calls another, so the caller chooses the order of steps.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using DatabaseOptimizer = Caltevex.Bmt.BMTCommon.Utility.DatabaseOptimizer;

namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    ///     Modelクラス：月次データ削除
    /// </summary>
    public class DeleteMonthlyDataModel
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tranDB1ConnectionString">DB接続文字列（BMT管理DB）</param>
        /// <param name="shrinkTargetDatabaseNameTranDB1">データベース名（BMT管理DB）</param>
        /// <param name="shrinkTargetDatabaseNameTranDB2">データベース名（BMT管理DB）</param>
        /// <param name="shrinkTargetDatabaseNameTranDB3">データベース名（BMT管理DB）</param>
        /// <param name="shrinkTargetDatabaseNameTranOutDB1">データベース名（BMT管理DB）</param>
        /// <param name="shrinkTargetDatabaseNameTranOutDB2">データベース名（BMT管理DB）</param>
        /// <param name="shrinkTargetDatabaseNameTranOutDB3">データベース名（BMT管理DB）</param>
        public DeleteMonthlyDataModel(string tranDB1ConnectionString,
                                      string shrinkTargetDatabaseNameTranDB1,
                                      string shrinkTargetDatabaseNameTranDB2,
                                      string shrinkTargetDatabaseNameTranDB3,
                                      string shrinkTargetDatabaseNameTranOutDB1,
                                      string shrinkTargetDatabaseNameTranOutDB2,
                                      string shrinkTargetDatabaseNameTranOutDB3)
        {
            // Values are stored without checks. The connection string is used by
            // FillYearMonthList, Delete and UpdateSystemManagementsDataUpdateFlg, while the six
            // database names are used only by ShrinkDatabase.
            _tranDB1ConnectionString = tranDB1ConnectionString;
            _shrinkTargetDatabaseNameTranDB1 = shrinkTargetDatabaseNameTranDB1;
            _shrinkTargetDatabaseNameTranDB2 = shrinkTargetDatabaseNameTranDB2;
            _shrinkTargetDatabaseNameTranDB3 = shrinkTargetDatabaseNameTranDB3;
            _shrinkTargetDatabaseNameTranOutDB1 = shrinkTargetDatabaseNameTranOutDB1;
            _shrinkTargetDatabaseNameTranOutDB2 = shrinkTargetDatabaseNameTranOutDB2;
            _shrinkTargetDatabaseNameTranOutDB3 = shrinkTargetDatabaseNameTranOutDB3;
        }
        #endregion

        #region Fields
        /// <summary>
        /// DB接続文字列（BMT管理DB）
        /// </summary>
        private string _tranDB1ConnectionString;

        /// <summary>
        /// データベース名（BMT管理DB）
        /// </summary>
        private string _shrinkTargetDatabaseNameTranDB1;

        /// <summary>
        /// データベース名（BMT管理DB）
        /// </summary>
        private string _shrinkTargetDatabaseNameTranDB2;

        /// <summary>
        /// データベース名（BMT管理DB）
        /// </summary>
        private string _shrinkTargetDatabaseNameTranDB3;

        /// <summary>
        /// データベース名（BMT管理DB）
        /// </summary>
        private string _shrinkTargetDatabaseNameTranOutDB1;

        /// <summary>
        /// データベース名（BMT管理DB）
        /// </summary>
        private string _shrinkTargetDatabaseNameTranOutDB2;

        /// <summary>
        /// データベース名（BMT管理DB）
        /// </summary>
        private string _shrinkTargetDatabaseNameTranOutDB3;
        #endregion

        #region Properties
        /// <summary>
        ///     年月リスト
        /// </summary>
        ///<remarks>※FillYearMonthList実行時に値がセットされます</remarks>
        public List<DateTime> YearMonthList { get; private set; }
        #endregion

        #region ModelMethods

        /// <summary>
        ///     年月リストを作成します
        /// </summary>
        /// <returns>true：正常終了、false：異常終了</returns>
        public bool FillYearMonthList()
        {
            // トレース開始
            Logger.TraceBeginMethod(this.GetType());
            try
            {
                // 年月リストを取得する
                using(DeleteMonthlyDataDataAccess da = new DeleteMonthlyDataDataAccess(_tranDB1ConnectionString))
                {
                    // The property is assigned only after GetYearMonthList returns, so on failure
                    // it keeps its earlier value, which is null if it was never filled. Callers
                    // should test the returned bool before reading it.
                    this.YearMonthList = da.GetYearMonthList();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false rather than rethrown, as in every public
                // method here, so callers learn of failure only through the return value.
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
        /// 指定年月以前のデータを削除します
        /// </summary>
        /// <param name="yearMonth">削除処理対象年月変数</param>
        /// <returns>true：正常終了、false：異常終了</returns>
        public bool Delete(string yearMonth)
        {
            // トレース開始
            Logger.TraceBeginMethod(this.GetType(), yearMonth);
            try
            {
                // 指定年月以前のデータを削除する

                using (DeleteMonthlyDataDataAccess da = new DeleteMonthlyDataDataAccess(this._tranDB1ConnectionString))
                {
                    // All twelve deletes share this one scope. If any of them throws, Complete is
                    // never reached and disposing the scope rolls back the work enlisted in it.
                    // The scope is given a day, as the other long scopes are, separately from the
                    // command timeout.
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(1, 0, 0, 0)))
                    {
                        // yearMonth is passed unchanged to every delete. This method neither
                        // parses nor checks it, so its format is whatever the data access expects.
                        DeleteTransactions(da, yearMonth);
                        // Complete only marks the work for commit, and the commit itself happens
                        // when the scope is disposed at the closing brace. An exception raised
                        // there, such as an abort after the timeout, also lands in the catch and
                        // yields false.
                        ts.Complete();
                    }
                }
                return true;
            }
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
        /// データベースを縮小する
        /// </summary>
        /// <returns>true：正常終了、false：異常終了</returns>
        public bool ShrinkDatabase()
        {
            // トレース開始
            Logger.TraceBeginMethod(this.GetType());
            try
            {
                // The optimizer is obtained through GetInstance rather than constructed, and no
                // connection string from this class is given to it, so the databases are
                // identified by name alone.
                var dbOptimizer = DatabaseOptimizer.GetInstance();
                // The six shrinks run one after another outside any transaction. If one throws,
                // the rest are skipped and false is returned, while databases already shrunk stay
                // shrunk.
                dbOptimizer.ShrinkDatabase(this._shrinkTargetDatabaseNameTranDB1);
                dbOptimizer.ShrinkDatabase(this._shrinkTargetDatabaseNameTranDB2);
                dbOptimizer.ShrinkDatabase(this._shrinkTargetDatabaseNameTranDB3);
                dbOptimizer.ShrinkDatabase(this._shrinkTargetDatabaseNameTranOutDB1);
                dbOptimizer.ShrinkDatabase(this._shrinkTargetDatabaseNameTranOutDB2);
                dbOptimizer.ShrinkDatabase(this._shrinkTargetDatabaseNameTranOutDB3);
                // true means all six calls returned without throwing.
                return true;
            }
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
        /// Transactionテーブルのデータを削除します
        /// </summary>
        /// <param name="da">DeleteMonthlyDataDataAccess変数</param>
        /// <param name="yearMonth">削除処理対象年月変数</param>
        private void DeleteTransactions(DeleteMonthlyDataDataAccess da, string yearMonth)
        {
            // This is set once, before the first delete, so the same value applies to all twelve
            // calls made through this data access object. It is separate from the scope timeout
            // set in Delete.
            da.CommandTimeout = 0;
            // 明細番号別利用料請求
            da.DeleteDetailedUsageBillByYearMonth(yearMonth);
            // 明細番号別電話料請求
            da.DeleteDetailedPhoneBillByYearMonth(yearMonth);
            // 会社別部門別利用料請求
            da.DeleteCompanyUsageBillByYearMonth(yearMonth);
             // 割引概要
            da.DeleteDiscountDisplayByYearMonth(yearMonth);
            // 取込管理
            da.DeleteImportManagementByYearMonth(yearMonth);
            // 番号別明細
            da.DeleteNumberDetailByYearMonth(yearMonth);
            // 電話料請求
            da.DeletePhoneBillByYearMonth(yearMonth);
             // ホストチャージ
            da.DeleteHostChargeByYearMonth(yearMonth);
            // 按分区分別明細
            da.DeleteProportionalDivisionDetailByYearMonth(yearMonth);
            // 部門情報
            da.DeleteDepartmentInfoByYearMonth(yearMonth);
            // 部門リンク
            da.DeleteDepartmentLinkByYearMonth(yearMonth);
            // 部門回線リンク
            da.DeleteDepartmentLineLinkByYearMonth(yearMonth);
        }

        /// <summary>
        /// システム連携テーブルのデータ更新フラグを加工済に更新する。
        /// </summary>
        /// <returns>true：正常終了、false：異常終了</returns>
        public bool UpdateSystemManagementsDataUpdateFlg()
        {
            // トレース開始
            Logger.TraceBeginMethod(this.GetType());
            try
            {
                using (DeleteMonthlyDataDataAccess da = new DeleteMonthlyDataDataAccess(_tranDB1ConnectionString))
                {
                    // This is a default scope: Required, with the default timeout rather than the
                    // day-long one used in Delete. The single update commits on disposal only if
                    // Complete was reached.
                    using (TransactionScope ts = new TransactionScope())
                    {
                        da.UpdateSystemManagementsDataUpdateFlg();
                        ts.Complete();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }
        }
        #endregion
    }
}
