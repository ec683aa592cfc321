/*
 * Runs server administration tasks through one BMMSTDBDataContext built from a connection string
 * supplied by the caller: listing sessions with sp_who, killing a session, and backing up or
 * restoring a database. Each public method sends its statement through that shared context and
 * logs its start and end with Logger. A restore runs two batches in order: the restore itself,
 * then a batch that switches into the restored database and remaps the NEBLT user and its default
 * schema. Dispose closes the connection, clears its pool and disposes the context.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Data;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    ///  システム用処理
    /// </summary>
    public class SystemDataAccess : IDisposable
    {
        /// <summary>
        /// 破棄フラグ
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Linq DataContext
        /// </summary>
        private BMMSTDBDataContext dcx;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="saConnectionString">SA管理パスワード付きの接続文字列</param>
        public SystemDataAccess(string saConnectionString)
        {
            // 接続文字列を指定して、DataContextを生成する
            dcx = new BMMSTDBDataContext(saConnectionString);
            // A timeout of zero removes the command time limit, so long backups and restores are
            // not cut off.
            dcx.CommandTimeout = 0;
        }

        /// <summary>
        /// 破棄用メソッド
        /// </summary>
        public void Dispose()
        {
            // ログ出力
            Logger.TraceBeginMethod(this.GetType());

            Dispose(true);
            GC.SuppressFinalize(this);

            // ログ出力
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 破棄用メソッド
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A repeated call after disposal does nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (dcx != null)
                    {
                        // コネクションをCloseしておく
                        if (dcx.Connection.State == ConnectionState.Open)
                        {
                            // The connection is closed before its pool is cleared, so this
                            // connection is not left open.
                            dcx.Connection.Close();
                        }
                        // プールへリリース
                        SqlConnection.ClearPool((SqlConnection)dcx.Connection);
                        // ClearPool casts the context's connection to SqlConnection, so this path
                        // expects a SQL Server connection.
                        dcx.Dispose();
                    }
                }
            }
            // The flag is set even when disposing is false, so later calls skip the release.
            _disposed = true;
        }

        #region SP_WHO

        /// <summary>
        /// SP Who検索処理
        /// </summary>
        /// <returns>SP Who一覧データ</returns>
        public List<SpWho> GetSpWhoList()
        {
            // ログ出力
            Logger.TraceBeginMethod(this.GetType());
            // ExecuteQuery maps result columns to SpWho properties by name, and ToList reads every
            // row before the end of the method is logged.
            var result = dcx.ExecuteQuery<SpWho>("sp_who").ToList();

            // ログ出力
            Logger.TraceEndMethod(this.GetType());

            return result;
        }

        /// <summary>
        /// プロセスのkill
        /// </summary>
        /// <param name="sessionId">セッションID</param>
        public void KillProcess(Int16 sessionId)
        {
            // ログ出力
            Logger.TraceBeginMethod(this.GetType(), sessionId);

            // The session id is written into the statement text, and because it is an Int16 it
            // renders only as digits with an optional minus sign.
            string sql = string.Format("KILL {0}", sessionId);
            dcx.ExecuteCommand(sql);

            // ログ出力
            Logger.TraceEndMethod(this.GetType());
        }

        #endregion SP_WHO

        #region BURK

        /// <summary>
        /// データベースのバックアップを取得
        /// </summary>
        /// <param name="dbName">バックアップするデータベース名</param>
        /// <param name="filePath">バックアップファイルのフルパス</param>
        public void BackupDB(string dbName, string filePath)
        {
            // ログ出力
            Logger.TraceBeginMethod(this.GetType(), dbName, filePath);

            // バックアップ実行
            string sql = "BACKUP DATABASE {0} TO DISK = {1} WITH INIT";
            // ExecuteCommand sends {0} and {1} as parameters rather than as text. WITH INIT
            // overwrites any backup sets already in the file.
            dcx.ExecuteCommand(sql, dbName, filePath);

            // ログ出力
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// データベースのリストア
        /// </summary>
        /// <param name="dbName">リストアするデータベース名</param>
        /// <param name="tableOwnerName">リストアするデータベースのデータベースオーナー名（A社、G社等）</param>
        /// <param name="filePath">リストアするバックアップファイルのフルパス</param>
        public void RestoreDB(string dbName, string tableOwnerName, string filePath)
        {
            // ログ出力
            Logger.TraceBeginMethod(this.GetType(), dbName, tableOwnerName, filePath);

            // 指定されたデータベースのリストアを実行する
            string sql = "RESTORE DATABASE {0} FROM DISK = {1} WITH REPLACE";
            // WITH REPLACE overwrites an existing database of the same name.
            dcx.ExecuteCommand(sql, dbName, filePath);

            // リストアされたデータベースに対して、以下の更新を実行する
            // 　　①　直近ログインユーザ（NEBLT）を該当のデータベースユーザに変更する
            //      exec sp_change_users_login 'Update_One', '<tableOwnerName>', '<tableOwnerName>'
            // 　　②　NEBLTのデフォルトスキーマを該当テーブルオーナー名（A社、G社等）に変更する
            //      ALTER USER NEBLT WITH DEFAULT_SCHEMA = <tableOwnerName>
            StringBuilder changeSql = new StringBuilder();
            // USE makes the following statements in this batch run against the restored database.
            changeSql.AppendFormat("USE {0}", QuoteIdentifier(dbName)).AppendLine();
            // The escaped owner name is used for both arguments; for example, O'Neil becomes
            // O''Neil.
            changeSql.AppendFormat("exec sp_change_users_login 'Update_One', '{0}', '{0}'", QuoteLiteral(tableOwnerName)).AppendLine();
            changeSql.AppendFormat("ALTER USER NEBLT WITH DEFAULT_SCHEMA = {0}", QuoteIdentifier(tableOwnerName));
            dcx.ExecuteCommand(changeSql.ToString());

            // ログ出力
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 識別子を角括弧で囲む
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // Closing brackets are doubled, so "a]b" becomes "[a]]b]", and null becomes "[]".
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            // A null value becomes an empty string.
            return (value ?? string.Empty).Replace("'", "''");
        }

        #endregion BURK

    }
}
