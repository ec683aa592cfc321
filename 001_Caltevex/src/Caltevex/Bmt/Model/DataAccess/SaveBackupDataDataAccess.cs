using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.Model.Backup;
using Model.DataAccess.Transactions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// Access class for data-backup processing
    /// </summary>
    public class SaveBackupDataDataAccess : IDisposable
    {
        /// <summary>
        /// Is object disposed or not
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Masters DB data context object
        /// </summary>
        private BMMSTDBDataContext mdcx;

        /// <summary>
        /// BillingCalculateInfo DB data context object
        /// </summary>
        private BMTTranDBDataContext tdcx;

        /// <summary>
        /// DataOutput DB data context object
        /// </summary>
        private BMTTranDBDataContext odcx;

        /// <summary>
        /// Table owner name
        /// </summary>
        private string _tableOwnerName;

        /// <summary>
        /// Database name for Tran-Out-1
        /// </summary>
        private string _databaseNameTranOutDB1;

        /// <summary>
        /// Database name for Tran-Out-2
        /// </summary>
        private string _databaseNameTranOutDB2;

        /// <summary>
        /// Database name for Tran-Out-3
        /// </summary>
        private string _databaseNameTranOutDB3;

        /// <summary>
        /// DataContext type
        /// </summary>
        public DataContextType TargetDataContextType { get; set; }

        /// <summary>
        /// Sql execute timeout
        /// </summary>
        public int CommandTimeout
        {
            // This reads and writes the timeout of the context chosen by TargetDataContextType, so
            // set the type first. The other context keeps its own value, which is 0 from the
            // constructor.
            get { return GetTargetDataContext().CommandTimeout; }
            set { GetTargetDataContext().CommandTimeout = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mstDbConnectionString">Masters DB connection string</param>
        /// <param name="tranDBConnectionString">BillingCalculateInfo DB connection string</param>
        /// <param name="tranOutDBConnectionString">DataOutput DB connection string</param>
        /// <param name="tableOwnerName">Table owner name"</param>
        /// <param name="databaseNameTranOutDB1">Database name for Tran-Out-1</param>
        /// <param name="databaseNameTranOutDB2">Database name for Tran-Out-2</param>
        /// <param name="databaseNameTranOutDB3">Database name for Tran-Out-3</param>
        public SaveBackupDataDataAccess(string mstDbConnectionString, string tranDBConnectionString, string tranOutDBConnectionString, string tableOwnerName, string databaseNameTranOutDB1, string databaseNameTranOutDB2, string databaseNameTranOutDB3)
        {
            // A CommandTimeout of 0 makes ADO.NET wait without limit, so long whole-table copies
            // and deletes are not cut off by the default timeout.
            this.mdcx = new BMMSTDBDataContext(mstDbConnectionString) { CommandTimeout = 0 };
            this.tdcx = new BMTTranDBDataContext(tranDBConnectionString) { CommandTimeout = 0 };
            this.odcx = new BMTTranDBDataContext(tranOutDBConnectionString) { CommandTimeout = 0 };
            this._tableOwnerName = tableOwnerName;
            this._databaseNameTranOutDB1 = databaseNameTranOutDB1;
            this._databaseNameTranOutDB2 = databaseNameTranOutDB2;
            this._databaseNameTranOutDB3 = databaseNameTranOutDB3;
        }

        /// <summary>
        /// Interfaced Dispose method
        /// </summary>
        public void Dispose()
        {
            //trace
            Logger.TraceBeginMethod(this.GetType());

            //Dispose
            this.Dispose(true);
            GC.SuppressFinalize(this);

            //trace
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Handles Dispose (Dispose detail)
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose does nothing because of this flag. When disposing is false, no
            // context is released.
            if (!this._disposed)
            {
                if (disposing)
                {
                    //Clean managed resource (dependent on outside resource)

                    if (this.mdcx != null)
                    {
                        if (this.mdcx.Connection.State == ConnectionState.Open) { this.mdcx.Connection.Close(); }
                        // ClearPool discards the pooled physical connections for this connection
                        // string, so no pooled session to the server stays behind after dispose.
                        // The cast requires the context's connection to be a SqlConnection.
                        SqlConnection.ClearPool((SqlConnection)this.mdcx.Connection);
                        this.mdcx.Dispose();
                    }

                    if (this.tdcx != null)
                    {
                        if (this.tdcx.Connection.State == ConnectionState.Open) { this.tdcx.Connection.Close(); }
                        SqlConnection.ClearPool((SqlConnection)this.tdcx.Connection);
                        this.tdcx.Dispose();
                    }

                    if (this.odcx != null)
                    {
                        if (this.odcx.Connection.State == ConnectionState.Open) { this.odcx.Connection.Close(); }
                        SqlConnection.ClearPool((SqlConnection)this.odcx.Connection);
                        this.odcx.Dispose();
                    }
                }
            }

            this._disposed = true;
        }

        /// <summary>
        /// Retrieve year-month list
        /// </summary>
        /// <returns>Year-month list</returns>
        public List<DateTime> GetYearMonthList()
        {
            Logger.TraceBeginMethod(GetType());

            // Duplicates are removed and ordering is done on the stored 請求年月 value, newest first.
            // The result is chronological only if the stored value sorts chronologically. Because
            // YearMonthToDateTime is in the last Select, LINQ to SQL applies it on the client
            // after the rows are read. An empty table yields an empty list. This always reads the
            // BillingCalculateInfo context, whatever TargetDataContextType is.
            List<DateTime> dateTimeList = (from billingYearMonth in this.tdcx.取込管理Ｄ
                                           select billingYearMonth.請求年月).Distinct().OrderByDescending(billingYearMonth => billingYearMonth).
                                           Select(billingYearMonth => billingYearMonth.YearMonthToDateTime()).ToList();

            Logger.TraceEndMethod(GetType());

            return dateTimeList;
        }

        /// <summary>
        /// Retrieve system management
        /// </summary>
        /// <returns>System management</returns>
        public Dbml.Masters.システム管理Ｍ GetSystemManagement()
        {
            Logger.TraceBeginMethod(GetType());

            // Single throws InvalidOperationException when the table is empty or holds more than
            // one row. The masters database must therefore hold exactly one system management row.
            Dbml.Masters.システム管理Ｍ systemManagement = this.mdcx.システム管理Ｍ.Single();

            Logger.TraceEndMethod(GetType());

            return systemManagement;
        }

        /// <summary>
        /// Update the system management
        /// </summary>
        public void UpdateSystemManagementsDataUpdateFlg()
        {
            Logger.TraceBeginMethod(GetType());

            // The parameterless overload records screen ID "S40".
            this.UpdateSystemManagementsDataUpdateFlg("S40");

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Update the system management
        /// </summary>
        /// <param name="screenId">Screen ID</param>
        public void UpdateSystemManagementsDataUpdateFlg(String screenId)
        {
            Logger.TraceBeginMethod(GetType(), screenId);

            // There is no WHERE clause, so every row of システム管理Ｍ is set. This runs on the
            // BillingCalculateInfo context, not the masters context that GetSystemManagement
            // reads, and it ignores TargetDataContextType. The time stored is local time.
            this.tdcx.ExecuteCommand("UPDATE システム管理Ｍ SET データ更新フラグ = {0}, 更新日時 = {1}, 更新業務ＩＤ = {2}",
                SystemManagement.DateUpdatedFlg.On, DateTime.Now, screenId);

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Initialize the system management
        /// </summary>
        /// <param name="screenId">Screen ID</param>
        /// <param name="isStartup">Is it an StartUp or not</param>
        public void InitializeSystemManagement(String screenId, bool isStartup)
        {
            Logger.TraceBeginMethod(GetType(), screenId, isStartup);

            //build sql
            StringBuilder builder = new StringBuilder();
            // Placeholders {0} to {4} map to 0, 0, an empty string, the current local time and
            // screenId, and are sent as SQL parameters.
            builder.Append("UPDATE システム管理Ｍ SET 接続先DB = {0}, データ更新フラグ = {1}, 参照ファイル名 = {2}, ");
            // The startup clause has no placeholder, so adding it does not shift the numbering of
            // {3} and {4}. When isStartup is false, システム起動フラグ keeps its current value.
            if (isStartup)
                builder.Append("システム起動フラグ = 1, ");
            builder.Append("更新日時 = {3}, 更新業務ID = {4}");

            this.tdcx.ExecuteCommand(builder.ToString(),
                SystemManagement.ConnectionDB.Newest, SystemManagement.DateUpdatedFlg.Off, string.Empty, System.DateTime.Now, screenId);

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Detailed Usage Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteDetailedUsageBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            // With both bounds empty the whole table is cleared. With both given, only rows whose
            // 請求年月 lies in the inclusive range are removed. This runs on whichever context
            // TargetDataContextType selects.
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 利用料金内訳Ｆ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                // With no range this removes every row of the table.
                this.GetTargetDataContext().ExecuteCommand("DELETE 利用料金内訳Ｆ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Detailed Phone Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteDetailedPhoneBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            // The range is checked once, then 通話明細内訳Ｆ01 to 通話明細内訳Ｆ12 are cleared one table at a
            // time. Each delete is a separate command, so a failure part way leaves the earlier
            // months already deleted unless the caller holds a transaction.
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                //Build Sql
                for (int monthOfYear = 1; monthOfYear <= 12; monthOfYear++)
                {
                    // AppendFormat fills only the two-digit month suffix. The range placeholders
                    // are added with plain Append, so {0} and {1} stay in the text for
                    // ExecuteCommand to turn into SQL parameters. Passing them through
                    // AppendFormat would throw, because only one argument is supplied there.
                    String sql = new StringBuilder()
                        .AppendFormat("DELETE 通話明細内訳Ｆ{0:00} ", monthOfYear)
                        .Append("WHERE 請求年月 >= {0} AND 請求年月 <= {1}")
                        .ToString();
                    //Execute sql
                    this.GetTargetDataContext().ExecuteCommand(sql, termStartYearMonth, termEndYearMonth);
                }
            }
            else
            {
                //Execute Sql
                for (int monthOfYear = 1; monthOfYear <= 12; monthOfYear++)
                {
                    // string.Format only pads the month number here. No placeholders remain, so
                    // ExecuteCommand gets no arguments.
                    this.GetTargetDataContext().ExecuteCommand(string.Format("DELETE 通話明細内訳Ｆ{0:00}", monthOfYear));
                }
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Company Usage Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteCompanyUsageBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            // The same rule applies here: both bounds empty clears the whole table, while exactly
            // one bound throws before anything is deleted.
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 会社別利用料金Ｆ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 会社別利用料金Ｆ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Discount Display]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteDiscountDisplay(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 割引額表示Ｆ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 割引額表示Ｆ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Department Info]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteDepartmentInfo(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            // Department tables are filtered on 年月 rather than 請求年月, using the same inclusive
            // bounds.
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 部課情報Ｆ WHERE 年月 >= {0} AND 年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 部課情報Ｆ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Department Link]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteDepartmentLink(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 部課情報リンクＦ WHERE 年月 >= {0} AND 年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 部課情報リンクＦ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Department Line Link]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteDepartmentLineLink(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 部課回線情報リンクＦ WHERE 年月 >= {0} AND 年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 部課回線情報リンクＦ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Import Management]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteImportManagement(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                // 取込管理Ｄ is the table GetYearMonthList reads. Deleting a range here on the
                // BillingCalculateInfo context removes those months from that list.
                this.GetTargetDataContext().ExecuteCommand("DELETE 取込管理Ｄ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 取込管理Ｄ");
            }
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Number Detail]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteNumberDetail(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 番号明細Ｄ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 番号明細Ｄ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Phone Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeletePhoneBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 通話明細Ｄ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 通話明細Ｄ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Host Charge]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteHostCharge(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE ホスト課金Ｄ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE ホスト課金Ｄ");
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Delete [Proportional Division Detail]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void DeleteProportionalDivisionDetail(string termStartYearMonth, string termEndYearMonth)
        {
            //trace
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 明細按分Ｄ WHERE 請求年月 >= {0} AND 請求年月 <= {1}",
                    termStartYearMonth, termEndYearMonth);
            }
            else
            {
                this.GetTargetDataContext().ExecuteCommand("DELETE 明細按分Ｄ");
            }

            //trace
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Detailed Usage Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveDetailedUsageBill(string termStartYearMonth, string termEndYearMonth)
        {
            // The target is a three-part name, database.owner.table, built from
            // _databaseNameTranOutDB1 and _tableOwnerName. The output database must therefore be
            // reachable by that name from the server of the target context. SELECT * inserts by
            // column position, so the output table needs the same columns in the same order as the
            // source. The names go into the SQL text as they are; only the range values are sent
            // as parameters. Run each Save before the matching Delete for the same range, because
            // Save reads the rows that Delete removes on the same context.
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                        Append(".利用料金内訳Ｆ SELECT * FROM 利用料金内訳Ｆ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                // With no range every row of the table is copied.
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Detailed Phone Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveDetailedPhoneBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            for (int monthOfYear = 1; monthOfYear <= 12; monthOfYear++)
            {
                // Each month has its own table with a two-digit suffix. Month 1 gives 通話明細内訳Ｆ01
                // and month 12 gives 通話明細内訳Ｆ12. Twelve separate INSERT commands run, so if one
                // fails the earlier months are already copied unless the caller holds a
                // transaction around this call.
                StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).
                    Append(".").Append(this._tableOwnerName).
                    AppendFormat(".通話明細内訳Ｆ{0:00} ", monthOfYear).
                    AppendFormat("SELECT * FROM 通話明細内訳Ｆ{0:00}", monthOfYear);
                // This is evaluated for every month. If only one bound is given it throws on month
                // 1, before any insert has run.
                if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
                {
                    builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                    //Execute Sql
                    this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
                }
                else
                {
                    //Execute Sql
                    this.GetTargetDataContext().ExecuteCommand(builder.ToString());
                }
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Company Usage Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveCompanyUsageBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".会社別利用料金Ｆ SELECT * FROM 会社別利用料金Ｆ");

            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Discount Display]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveDiscountDisplay(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".割引額表示Ｆ SELECT * FROM 割引額表示Ｆ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Department Info]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveDepartmentInfo(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".部課情報Ｆ SELECT * FROM 部課情報Ｆ");
            // As with the delete, this table is filtered on 年月, not 請求年月.
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 年月 >= {0} AND 年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Department Link]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveDepartmentLink(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".部課情報リンクＦ SELECT * FROM 部課情報リンクＦ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 年月 >= {0} AND 年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Department Line Link]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveDepartmentLineLink(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".部課回線情報リンクＦ SELECT * FROM 部課回線情報リンクＦ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 年月 >= {0} AND 年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Import Management]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveImportManagement(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".取込管理Ｄ SELECT * FROM 取込管理Ｄ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Number Detail]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveNumberDetail(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".番号明細Ｄ SELECT * FROM 番号明細Ｄ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Phone Bill]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SavePhoneBill(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".通話明細Ｄ SELECT * FROM 通話明細Ｄ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Host Charge]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveHostCharge(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".ホスト課金Ｄ SELECT * FROM ホスト課金Ｄ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Save [Proportional Division Detail]
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        public void SaveProportionalDivisionDetail(string termStartYearMonth, string termEndYearMonth)
        {
            //trace
            Logger.TraceBeginMethod(GetType(), termStartYearMonth, termEndYearMonth);

            //Build Sql
            StringBuilder builder = new StringBuilder("INSERT INTO ").Append(this._databaseNameTranOutDB1).Append(".").Append(this._tableOwnerName).
                Append(".明細按分Ｄ SELECT * FROM 明細按分Ｄ");
            if (this.HasTermRange(termStartYearMonth, termEndYearMonth))
            {
                builder.Append(" WHERE 請求年月 >= {0} AND 請求年月 <= {1}");
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString(), termStartYearMonth, termEndYearMonth);
            }
            else
            {
                //Execute Sql
                this.GetTargetDataContext().ExecuteCommand(builder.ToString());
            }

            //trace
            Logger.TraceEndMethod(GetType());
        }
        

        /// <summary>
        /// Retrieve target data context
        /// </summary>
        /// <returns>Data context</returns>
        private DataContext GetTargetDataContext()
        {
            // With the default None this returns null, so TargetDataContextType must be set to
            // TranDB1 or TranOutDB1 before any Delete or Save call or any use of CommandTimeout.
            // Otherwise those calls throw NullReferenceException. TranDB1 selects the
            // BillingCalculateInfo context and TranOutDB1 selects the DataOutput context.
            switch (this.TargetDataContextType)
            {
                case DataContextType.TranDB1:
                    return this.tdcx;
                case DataContextType.TranOutDB1:
                    return this.odcx;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Is the term range specified (check if invalid input only)
        /// </summary>
        /// <param name="termStartYearMonth">Term start year month</param>
        /// <param name="termEndYearMonth">Term end year month</param>
        private bool HasTermRange(string termStartYearMonth, string termEndYearMonth)
        {
            // Only presence is checked, and null and empty are treated alike. If both are empty
            // there is no filter and the whole table is affected. If exactly one is given,
            // InvalidOperationException is thrown before any SQL runs. If both are given, the
            // filter is inclusive at both ends. A start later than the end is not rejected; it
            // simply matches no rows.
            if (String.IsNullOrEmpty(termStartYearMonth))
            {
                if (String.IsNullOrEmpty(termEndYearMonth))
                {
                    //if specified neither term
                    return false;
                }
                else
                {
                    //if specified end term only
                    throw new InvalidOperationException("期間が終了のみ指定されています。開始・終了ともに指定してください。");
                }
            }
            else
            {
                if (String.IsNullOrEmpty(termEndYearMonth))
                {
                    //if specified start term only
                    throw new InvalidOperationException("期間が開始のみ指定されています。開始・終了ともに指定してください。");
                }
                else
                {
                    //if specified both terms
                    return true;
                }
            }
        }

        /// <summary>
        /// DataContext type
        /// </summary>
        public enum DataContextType : int
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,

            /// <summary>
            /// BillingCalculateInfo DB
            /// </summary>
            TranDB1,

            /// <summary>
            /// DataOutput DB 1
            /// </summary>
            TranOutDB1,
        }
    }
}
