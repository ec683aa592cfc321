/*
 * Resets department settings for a chosen range of months. FillYearMonthList loads the months a
 * caller can pick from. InitializeDepartmentAndPurposeSetting deletes department and link data for
 * the range and resets line links in one transaction. It then recalculates billing through a
 * second data-access object, after that transaction has committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;

namespace Caltevex.Bmt.Model.Model.Setting
{
    /// <summary>
    /// 初期化
    /// </summary>
    public class InitializeDepartmentSettingModel
    {
        /// <summary>
        /// Filled by FillYearMonthList and left unchanged when that call fails; the setter is
        /// public, so callers can also assign it.
        /// </summary>
        public List<DateTime> YearMonthList { get; set; }

        #region Private field

        private string _tranDb1ConnectionString;
        private string _workDbConnectionString;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeDepartmentSettingModelクラスのインスタンスを初期化します。
        /// </summary>
        public InitializeDepartmentSettingModel(
            string tranDb1ConnectionString,
            string workDbConnectionString
            )
            : base()
        {
            _tranDb1ConnectionString = tranDb1ConnectionString;
            _workDbConnectionString = workDbConnectionString;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// 対象年月リストの取得を行います。
        /// </summary>
        /// <returns></returns>
        public bool FillYearMonthList()
        {
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Any exception, including one from creating the data access, is logged and
                // reported as false.
                using (var da = new InitializeDepartmentSettingDataAccess(
                    _tranDb1ConnectionString,
                    _workDbConnectionString))
                {
                    YearMonthList = da.GetYearMonthList();
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        public bool InitializeDepartmentAndPurposeSetting(DateTime from, DateTime to)
        {
            Logger.TraceBeginMethod(GetType(), from, to);
            try
            {
                using (var da = new InitializeDepartmentSettingDataAccess(
                    _tranDb1ConnectionString,
                    _workDbConnectionString))
                {
                    // The three changes commit together or not at all, because Complete is reached
                    // only when all three succeed.
                    using (var ts = new TransactionScope())
                    {
                        da.DeleteDepartmentInfo(from, to);
                        da.DeleteDepartmentLinkInfo(from, to);
                        da.InitializeDepartmentLineLinkInfo(from, to);
                        ts.Complete();
                    }
                }

                // Recalculation runs outside the transaction, so when it throws, the deletions
                // stay committed and the method still returns false.
                using (var da = new InitializeDepartmentSettingDataAccess(
                    _tranDb1ConnectionString,
                    _workDbConnectionString))
                {
                    da.ExecuteRecalcBilling(from, to);
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

        }
        #endregion

    }
}
