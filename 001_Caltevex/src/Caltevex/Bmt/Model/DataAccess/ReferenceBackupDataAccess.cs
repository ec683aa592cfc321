/*
 * Replaces the contents of a fixed set of tables in the database named by the TranIn name with
 * copies of the same-named tables in the TranOut database, and rewrites the system management
 * table so it points at the backup. Each Delete method empties one table, or the twelve numbered
 * 通話明細内訳Ｆ tables, with an unfiltered DELETE. The matching Insert method refills that table with
 * INSERT ... SELECT * from the same owner and table name in the other database. All statements run
 * through one DataContext, and the database and owner names given to the constructor are spliced
 * into the SQL text. The class does not order the calls itself: an Insert run without its Delete
 * first adds rows on top of the existing ones.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Text;
using System.Data.SqlClient;

using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.Model.Backup;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// 基本データに関する情報へのアクセスを司るクラスです。
    /// </summary>
    public class ReferenceBackupDataAccess : IDisposable
    {
        /// <summary>
        /// Becomes true once Dispose(bool) has run, so a repeated call finds it set and skips the
        /// cleanup.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// データベースコンテキスト(BMMSTDB)を取得または設定します。
        /// </summary>
        /// <value>データベースコンテキストの値。</value>
        private BMMSTDBDataContext mdcx;
        /// <summary>
        /// Schema owner placed between the database name and the table name in every generated
        /// three-part name; for example, database X with owner dbo gives X.dbo.部課情報Ｆ.
        /// </summary>
        private string _tableOwnerName;
        /// <summary>
        /// Database that the Insert methods read from, the SELECT side only; no Delete method and
        /// no update touches it.
        /// </summary>
        private string _databaseNameTranOutDB1;
        /// <summary>
        /// Database whose tables every Delete method empties and every Insert method writes into.
        /// </summary>
        private string _databaseNameTranInDB1;

        /// <summary>
        /// 指定した接続文字列で初期化を行います。
        /// </summary>
        /// <param name="mstDBConnectionString">マスターデータベースへの接続文字列。</param>
        public ReferenceBackupDataAccess(string mstDBConnectionString, string tableOwnerName, string databaseNameTranOutDB1, string databaseNameTranInDB1)
        {
            // One context serves every method, so all statements go through the connection that
            // this string opens; the other two databases are reached only through the three-part
            // names built in each method.
            this.mdcx = new BMMSTDBDataContext(mstDBConnectionString);
            // Zero removes the command timeout, so a long DELETE or INSERT ... SELECT over a large
            // table waits for the server instead of failing after the default 30 seconds.
            this.mdcx.CommandTimeout = 0;
            this._tableOwnerName = tableOwnerName;
            this._databaseNameTranOutDB1 = databaseNameTranOutDB1;
            this._databaseNameTranInDB1 = databaseNameTranInDB1;
        }

        #region IDisposable メンバ

        /// <summary>
        /// このオブジェクトによって使われているリソースを破棄する。
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(this.GetType());
            this.Dispose(true);
            GC.SuppressFinalize(this);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Follows the dispose pattern: disposing is true when called from Dispose(), and only then
        /// are managed resources released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // マネージ リソースの破棄
                    if (this.mdcx != null)
                    {
                        // The connection is closed only if it is open, which leaves an already
                        // closed connection alone before the pool is cleared.
                        if (this.mdcx.Connection.State == ConnectionState.Open)
                        {
                            this.mdcx.Connection.Close();
                        }

                        // ClearPool drops the pooled connections for this connection string, so
                        // later users of the same string open new physical connections instead of
                        // reusing these.
                        SqlConnection.ClearPool((SqlConnection)this.mdcx.Connection);
                        this.mdcx.Dispose();
                    }
                }
            }
            // This assignment sits outside the disposing check, so a call with false also marks
            // the object disposed, and a later Dispose(true) then releases nothing.
            this._disposed = true;
        }

        #endregion

        /// <summary>
        /// 明細Ｆ詳細を削除します。
        /// </summary>
        public void DeleteDetailedUsageBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            // Builds an unfiltered DELETE, so every row of the target table is removed; with
            // TranIn database X and owner dbo, the text is DELETE X.dbo.利用料金内訳Ｆ.
            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".利用料金内訳Ｆ");

            // Runs as a single command with no parameters; if the server raises an error, the
            // exception propagates and the end trace below is not reached.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 通話明細内訳Ｆ01～通話明細内訳Ｆ12を削除します。
        /// </summary>
        public void DeleteDetailedPhoneBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            // Issues twelve separate DELETE statements, for 01 through 12; nothing here groups
            // them in one transaction, so a failure part-way leaves the lower-numbered tables
            // empty and the rest untouched.
            for (int index = 1; index <= 12; index++)
            {
                StringBuilder stb = new StringBuilder("DELETE ");
                stb.Append(this._databaseNameTranInDB1);
                stb.Append(".");
                stb.Append(this._tableOwnerName);
                // The {0:00} format pads the index to two digits, so 1 gives 通話明細内訳Ｆ01 and 12
                // gives 通話明細内訳Ｆ12.
                stb.AppendFormat(".通話明細内訳Ｆ{0:00} ", index);

                this.mdcx.ExecuteCommand(stb.ToString());
            }

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 会社別利用料金Ｆを削除します。
        /// </summary>
        public void DeleteCompanyUsageBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".会社別利用料金Ｆ");

            // Follows the same pattern as the other Delete methods; only the table name differs,
            // and the database and owner come from the constructor's fields.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 割引額表示Ｆを削除します。
        /// </summary>
        public void DeleteDiscountDisplay()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".割引額表示Ｆ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報Ｆを削除します。
        /// </summary>
        public void DeleteDepartmentInfo()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課情報Ｆ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報リンクＦを削除します。
        /// </summary>
        public void DeleteDepartmentLink()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課情報リンクＦ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課回線情報リンクＦを削除します。
        /// </summary>
        public void DeleteDepartmentLineLink()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課回線情報リンクＦ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 取込管理Ｄを削除します。
        /// </summary>
        public void DeleteImportManagement()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".取込管理Ｄ");

            // Once this runs, 取込管理Ｄ in the TranIn database stays empty until
            // InsertImportManagement copies the TranOut rows back in.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 番号明細Ｄを削除します。
        /// </summary>
        public void DeleteNumberDetail()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".番号明細Ｄ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 通話明細Ｄを削除します。
        /// </summary>
        public void DeletePhoneBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".通話明細Ｄ");

            // This DELETE is logged on the server row by row, so on a large 通話明細Ｄ it can run long;
            // the zero command timeout keeps it from being cut off.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// ホスト課金Ｄを削除します。
        /// </summary>
        public void DeleteHostCharge()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".ホスト課金Ｄ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 明細按分Ｄを削除します。
        /// </summary>
        public void DeleteProportionalDivisionDetail()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("DELETE ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".明細按分Ｄ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 利用料金内訳Ｆに参照ＢＫの利用料金内訳Ｆをコピーします。
        /// </summary>
        public void InsertDetailedUsageBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            // INSERT INTO ... SELECT * without a column list matches columns by position, so the
            // TranOut table must have the same columns in the same order as the TranIn table.
            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            // The same owner name is used on both sides, so the source and target differ only by
            // database name.
            stb.Append(".利用料金内訳Ｆ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".利用料金内訳Ｆ");

            // Rows are appended to whatever the target already holds; DeleteDetailedUsageBill has
            // to run first for the table to end up an exact copy, and any unique key on the target
            // rejects duplicates.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 通話明細内訳Ｆ01～通話明細内訳Ｆ12に参照ＢＫの通話明細内訳Ｆ01～通話明細内訳Ｆ12をコピーします。
        /// </summary>
        public void InsertDetailedPhoneBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            // Copies the twelve numbered tables one at a time, pairing the same number on both
            // sides; for example, index 3 copies the TranOut 通話明細内訳Ｆ03 into the TranIn 通話明細内訳Ｆ03.
            for (int index = 1; index <= 12; index++)
            {
                StringBuilder stb = new StringBuilder("INSERT INTO ");
                stb.Append(this._databaseNameTranInDB1);
                stb.Append(".");
                stb.Append(this._tableOwnerName);
                // The trailing space in this format separates the target table name from the
                // SELECT keyword appended next; without it, the two would run together into one
                // token.
                stb.AppendFormat(".通話明細内訳Ｆ{0:00} ", index);
                stb.Append("SELECT * FROM ");
                stb.Append(this._databaseNameTranOutDB1);
                stb.Append(".");
                stb.Append(this._tableOwnerName);
                stb.AppendFormat(".通話明細内訳Ｆ{0:00}", index);

                // Each iteration commits as its own command, so if one fails, the earlier numbered
                // tables already hold their copied rows.
                this.mdcx.ExecuteCommand(stb.ToString());
            }

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 会社別利用料金Ｆに参照ＢＫの会社別利用料金Ｆをコピーします。
        /// </summary>
        public void InsertCompanyUsageBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".会社別利用料金Ｆ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".会社別利用料金Ｆ");

            // The copy reads the TranOut table as it stands when the statement runs; no filtering
            // or transformation happens here.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 割引額表示Ｆに参照ＢＫの割引額表示Ｆをコピーします。
        /// </summary>
        public void InsertDiscountDisplay()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".割引額表示Ｆ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".割引額表示Ｆ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報Ｆに参照ＢＫの部課情報Ｆをコピーします。
        /// </summary>
        public void InsertDepartmentInfo()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課情報Ｆ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課情報Ｆ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報リンクＦに参照ＢＫの部課情報リンクＦをコピーします。
        /// </summary>
        public void InsertDepartmentLink()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課情報リンクＦ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課情報リンクＦ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課回線情報リンクＦに参照ＢＫの部課回線情報リンクＦをコピーします。
        /// </summary>
        public void InsertDepartmentLineLink()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課回線情報リンクＦ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".部課回線情報リンクＦ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 取込管理Ｄに参照ＢＫの取込管理Ｄをコピーします。
        /// </summary>
        public void InsertImportManagement()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".取込管理Ｄ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".取込管理Ｄ");

            // Pairs with DeleteImportManagement; running this twice without the delete in between
            // would double the rows in 取込管理Ｄ.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 番号明細Ｄに参照ＢＫの番号明細Ｄをコピーします。
        /// </summary>
        public void InsertNumberDetail()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".番号明細Ｄ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".番号明細Ｄ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 通話明細Ｄに参照ＢＫの通話明細Ｄをコピーします。
        /// </summary>
        public void InsertPhoneBill()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".通話明細Ｄ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".通話明細Ｄ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// ホスト課金Ｄに参照ＢＫのホスト課金Ｄをコピーします。
        /// </summary>
        public void InsertHostCharge()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".ホスト課金Ｄ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".ホスト課金Ｄ");

            // Like every Insert method, this copies through the master connection, so that login
            // needs read access on the TranOut database and write access on the TranIn database.
            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 明細按分Ｄに参照ＢＫの明細按分Ｄをコピーします。
        /// </summary>
        public void InsertProportionalDivisionDetail()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder stb = new StringBuilder("INSERT INTO ");
            stb.Append(this._databaseNameTranInDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".明細按分Ｄ SELECT * FROM ");
            stb.Append(this._databaseNameTranOutDB1);
            stb.Append(".");
            stb.Append(this._tableOwnerName);
            stb.Append(".明細按分Ｄ");

            this.mdcx.ExecuteCommand(stb.ToString());

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// システム管理Ｍを更新します。
        /// システム管理Ｍ.接続先DB → 1,
        /// システム管理Ｍ.参照ファイル名 → 指定したファイル名,
        /// システム管理Ｍ.データ更新フラグ → 0:未実行,
        /// システム管理Ｍ.更新日時 → 現在日時,
        /// システム管理Ｍ.更新業務ＩＤ → S41
        /// </summary>
        /// <param name="filePath">参照ファイル名。</param>
        public void UpdateSystemManagementToBackupReferenceMode(string filePath)
        {
            Logger.TraceBeginMethod(this.GetType(), new object[] { filePath });

            // The table name has no database or owner prefix, so it resolves in the database that
            // the context's connection string opens, not in the TranIn or TranOut database; with
            // no WHERE clause, every row receives the same values.
            StringBuilder stb = new StringBuilder("UPDATE システム管理Ｍ SET ");
            // The {0} to {4} placeholders are not string.Format slots: DataContext.ExecuteCommand
            // turns them into SQL parameters bound in argument order, so filePath is sent as a
            // value and never spliced into the text.
            stb.Append("接続先DB = {0}, ");
            stb.Append("参照ファイル名 = {1}, ");
            stb.Append("データ更新フラグ = {2}, ");
            stb.Append("更新日時 = {3}, ");
            stb.Append("更新業務ＩＤ = {4} ");

            // Arguments map by position: {0} is the backup connection setting, {1} the file path,
            // {2} the update flag set off, {3} this machine's local clock at the call, and {4} the
            // literal S41.
            mdcx.ExecuteCommand(stb.ToString(), SystemManagement.ConnectionDB.Backup, filePath, SystemManagement.DateUpdatedFlg.Off, DateTime.Now, "S41");
            
            Logger.TraceEndMethod(this.GetType());
        }
    }
}
