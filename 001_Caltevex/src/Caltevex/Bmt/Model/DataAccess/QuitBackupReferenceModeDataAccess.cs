/*
 * Ends backup reference mode by rewriting the system management table in the master database. The
 * constructor creates a context on the given connection string. The one public method runs a
 * single parameterized UPDATE through it. Dispose closes the connection, clears its pool and
 * disposes the context.
 */
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.Model.Backup;
using System;
using System.Text;
using MasterDBDataContext = Caltevex.Bmt.Model.DataAccess.Dbml.Masters.BMMSTDBDataContext;

namespace Caltevex.Bmt.Model.DataAccess
{
    public class QuitBackupReferenceModeDataAccess : IDisposable
    {
        /// <summary>
        /// Disposeフラグ
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// データコンテキスト
        /// </summary>
        private MasterDBDataContext mdcx;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mstDBConnectionString">マスタデータベース接続文字列</param>
        public QuitBackupReferenceModeDataAccess(string mstDBConnectionString)
        {
            // No CommandTimeout is set here, so the context keeps its default.
            this.mdcx = new MasterDBDataContext(mstDBConnectionString);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(this.GetType());
            this.Dispose(true);
            GC.SuppressFinalize(this);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Disposeを実装します。
        /// </summary>
        /// <param name="disposing">Dispose判定フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs at most once. _disposed becomes true even on a call with disposing
            // false.
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (this.mdcx != null)
                    {
                        if (this.mdcx.Connection.State == System.Data.ConnectionState.Open)
                        {
                            this.mdcx.Connection.Close();
                        }

                        System.Data.SqlClient.SqlConnection.ClearPool((System.Data.SqlClient.SqlConnection)this.mdcx.Connection);
                        this.mdcx.Dispose();
                    }
                }
            }

            this._disposed = true;
        }

        /// <summary>
        /// バックアップ参照モードを終了してシステム管理Ｍを更新します
        /// </summary>
        public void UpdateSystemManagementToQuitBackupReferenceMode()
        {
            Logger.TraceBeginMethod(this.GetType());

            // The statement has no WHERE clause, so the new values are written to every row of
            // システム管理Ｍ.
            string sql = new StringBuilder()
                .Append("UPDATE システム管理Ｍ SET ")
                .Append("接続先DB = {0}, ")
                .Append("データ更新フラグ = {1}, ")
                .Append("更新日時 = {2}, ")
                .Append("更新業務ＩＤ = {3} ")
                .ToString();

            // Binds, in order to placeholders 0 through 3: SystemManagement.ConnectionDB.Newest as
            // the connection target, DateUpdatedFlg.Off as the data-update flag, the current local
            // time, and the job ID S42.
            this.mdcx.ExecuteCommand(sql, SystemManagement.ConnectionDB.Newest, SystemManagement.DateUpdatedFlg.Off, DateTime.Now, "S42");

            Logger.TraceEndMethod(this.GetType());
        }
    }
}
