/*
 * Loads the months that can be chosen on the department-settings screen, through a
 * DepartmentSettingDataAccess built from the three connection strings given to the constructor.
 * FillYearMonthList reports failure as false instead of throwing: any exception is logged and
 * swallowed. Callers must check the result before using YearMonthList, which stays null until a
 * first successful call.
 */
using System;
using System.Collections.Generic;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;

namespace Caltevex.Bmt.Model.Model.Setting
{
    /// <summary>
    /// 部署情報登録 対象年月選択
    /// </summary>
    public class ChooseYearMonthModel
    {
        /// <summary>
        /// Filled by FillYearMonthList (months of 部課情報Ｆ, newest first), and left unchanged when it fails.
        /// </summary>
        public List<DateTime> YearMonthList { get; private set; }

        #region Private field

        /// <summary>
        /// Passed unchanged to each DepartmentSettingDataAccess that FillYearMonthList opens; none
        /// is checked for null here.
        /// </summary>
        private string _tranDb1ConnectionString;
        private string _masterDbConnectionString;
        private string _workDbConnectionString;
        #endregion

        #region Constructor

        /// <summary>
        /// ChooseYearMonthModelクラスのインスタンスを初期化します。
        /// </summary>
        public ChooseYearMonthModel(string tranDb1ConnectionString, string masterDbConnectionString, string workDbConnectionString)
        {
            _tranDb1ConnectionString = tranDb1ConnectionString;
            _masterDbConnectionString = masterDbConnectionString;
            _workDbConnectionString = workDbConnectionString;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// 対象年月リストの取得を行います。
        /// </summary>
        public bool FillYearMonthList()
        {
            Logger.TraceBeginMethod(GetType());
            try
            {
                // A new data access object is opened on each call and disposed by the using block,
                // also on the early return.
                using (var da = new DepartmentSettingDataAccess(_tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString))
                {
                    YearMonthList = da.GetYearMonthList();
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception is caught here, including one thrown by the data access
                // constructor or by its disposal; the finally block still logs the trace end.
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
