/*
 * Checks SQL Server database sizes and shrinks databases that have grown past a set share of a
 * maximum size, through a single shared instance. SetOptimizeSetting must be called first, since
 * both public checks throw InvalidOperationException until a setting is present.
 * IsExceedDatabaseSize reads the size with sp_spaceused. ShrinkDatabase runs the same check, then
 * DBCC UPDATEUSAGE and DBCC SHRINKDATABASE, each on its own connection from the stored connection
 * string. optimizedDatabaseList holds the names whose shrink is in progress, changed under
 * _lockObject.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Caltevex.Bmt.BMTCommon.Utility
{
    public class DatabaseOptimizer
    {
        /// <summary>
        /// Created eagerly by the static initializer, so GetInstance always returns this same
        /// object.
        /// </summary>
        private static DatabaseOptimizer _instance = new DatabaseOptimizer();

        private double maxDatabaseSizeRatio;

        private double maxDatabaseSize;

        private string saConnectionString = string.Empty;

        /// <summary>
        /// Names are added before a shrink starts and removed when it ends, so the list holds only
        /// shrinks in progress.
        /// </summary>
        private List<string> optimizedDatabaseList = new List<string>();

        public object _lockObject = new object();

        /// <summary>
        /// シングルトンパターンのためコンストラクタはプライベート
        /// </summary>
        private DatabaseOptimizer()
        {
        }

        /// <summary>
        /// DaabaseOptimzerのインスタンスを取得
        /// </summary>
        /// <returns></returns>
        public static DatabaseOptimizer GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// データベースの最適化に必要な設定
        /// </summary>
        /// <param name="maxDatabaseSizeRatio">最大DB容量デシマル（閾値</param>
        /// <param name="maxDatabaseSize">保存領域の最大容量</param>
        /// <param name="saConnectionString">SAのConnectionString</param>
        public void SetOptimizeSetting(double maxDatabaseSizeRatio, double maxDatabaseSize, string saConnectionString)
        {
            // All three values are replaced together under the lock.
            lock (_lockObject)
            {
                this.maxDatabaseSize = maxDatabaseSize;
                this.maxDatabaseSizeRatio = maxDatabaseSizeRatio;
                this.saConnectionString = saConnectionString;
            }
        }

        /// <summary>
        /// データベースが一定容量を超えているかを判定
        /// </summary>
        /// <param name="databaseName">チェック対象のデータベース名</param>
        /// <returns>容量超えている:true</returns>
        public bool IsExceedDatabaseSize(string databaseName)
        {
            if (!IsAllReadySetting())
            {
                throw new System.InvalidOperationException("使用前には必ず有効な設定を追加してください");
            }
            return IsExceedDatabaseSizeInner(databaseName);
        }

        /// <summary>
        /// データベースが一定容量を超えているかを判定
        /// </summary>
        /// <param name="databaseName">チェック対象のデータベース名</param>
        /// <returns>容量超えている:true</returns>
        private bool IsExceedDatabaseSizeInner(string databaseName)
        {
            using (SqlConnection connection = new SqlConnection(saConnectionString))
            {
                try
                {
                    double databaseSize = 0;

                    // USE and sp_spaceused run in one batch so the procedure reports on the named
                    // database rather than the connection's default one.
                    string cmdText = $"USE {QuoteIdentifier(databaseName)}" + System.Environment.NewLine;
                    cmdText += "exec sp_spaceused";

                    var command = new SqlCommand(cmdText, connection);

                    connection.Open();

                    // sp_spaceused returns the database name, its size as text like "120.50 MB"
                    // and unallocated space; removing "MB" leaves "120.50 ", which double.Parse
                    // accepts despite the trailing space.
                    SqlDataReader reader = command.ExecuteReader();

                    // 結果セットは1行のはずなのでwhileを使用している
                    while (reader.Read())
                    {
                        // Databaseの名前
                        reader[0].ToString();
                        // Databaseのサイズ
                        databaseSize = double.Parse(reader[1].ToString().Replace("MB", ""));
                        // unuseDBサイズ
                        reader[2].ToString();
                        break;
                    }
                    // The MB figure is divided directly by maxDatabaseSize, so that setting is in
                    // MB. Example: 120.5 MB with a maximum of 200 and ratio 0.6 gives 0.6025, at
                    // or above 0.6, so the result is true. With no result row the size stays 0.
                    return (databaseSize / this.maxDatabaseSize >= this.maxDatabaseSizeRatio);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 必要な設定がしてあるか
        /// </summary>
        /// <returns></returns>
        private bool IsAllReadySetting()
        {
            // Returns true as soon as any one of the three values is non-default, so a connection
            // string alone passes this check.
            return !string.IsNullOrEmpty(this.saConnectionString) 
                || (0d != this.maxDatabaseSize) 
                || (0d != this.maxDatabaseSizeRatio);
        }

        /// <summary>
        /// 指定した容量をオーバーしているデータベースを最適化
        /// </summary>
        /// <param name="targetDatabaseName"></param>
        public void ShrinkDatabase(string targetDatabaseName)
        {
            if (!IsAllReadySetting())
            {
                throw new System.InvalidOperationException("使用前には必ず有効な設定を追加してください");
            }
            // A name already in the list is being shrunk by another call, so this call skips it;
            // otherwise the size check decides.
            if (!optimizedDatabaseList.Contains(targetDatabaseName) && 
                IsExceedDatabaseSizeInner(targetDatabaseName))
            {
                lock (_lockObject)
                {
                    this.optimizedDatabaseList.Add(targetDatabaseName);
                }
                try
                {
                    // UPDATEUSAGE corrects the space figures in the catalog views before the
                    // shrink runs.
                    UpdateCatalogView(targetDatabaseName);

                    // An exception from either DBCC call propagates, but the removal below still
                    // runs, so later calls for the name can shrink it again.
                    ShrinkDatabaseInnner(targetDatabaseName);
                }
                finally
                {
                    lock (_lockObject)
                    {
                        this.optimizedDatabaseList.Remove(targetDatabaseName);
                    }
                }
            }
        }

        /// <summary>
        /// 指定DBの最適化
        /// </summary>
        /// <param name="targetDatabaseName"></param>
        private void ShrinkDatabaseInnner(string targetDatabaseName)
        {
            // DB最適化コマンドを実行
            this.ExecuteSqlCommand($"DBCC SHRINKDATABASE ({QuoteIdentifier(targetDatabaseName)},0)");
        }

        /// <summary>
        /// カタログビューの更新
        /// </summary>
        /// <param name="targetDatabaseName"></param>
        private void UpdateCatalogView(string targetDatabaseName)
        {
            // カタログビューの更新
            this.ExecuteSqlCommand($"DBCC UPDATEUSAGE ({QuoteIdentifier(targetDatabaseName)})");
        }

        /// <summary>
        /// データベース名を角括弧で囲み、識別子として安全な形にする
        /// </summary>
        /// <param name="name">データベース名</param>
        /// <returns>角括弧で囲んだデータベース名</returns>
        private static string QuoteIdentifier(string name)
        {
            // Doubles each closing bracket and wraps the name in brackets, so "a]b" becomes
            // "[a]]b]" and null becomes "[]".
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// SqlCommandの処理を実行する
        /// </summary>
        /// <param name="commandText">SqlCommandのテキスト</param>
        private void ExecuteSqlCommand(string commandText)
        {
            using (SqlConnection connection = new SqlConnection(this.saConnectionString))
            {
                try
                {
                    connection.Open();

                    var command = new SqlCommand(commandText, connection);

                    // No command timeout applies, so a long shrink can run to completion.
                    command.CommandTimeout = 0;
                    command.ExecuteNonQuery();

                }
                finally
                {
                    connection.Close();
                }
            }
        }
    }
}
