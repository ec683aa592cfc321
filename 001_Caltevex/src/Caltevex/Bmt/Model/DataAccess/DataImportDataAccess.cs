/*
 * Loads billing data files into a work database and then runs the [ESPTTL] aggregation procedure
 * over what was loaded. ImportData first empties the file-read work table and the intermediate
 * table, then sends each file to a reader chosen by its CSV, IPOPS, B-EDI and one-line flags and
 * its MapNo. The CSV reader shown here writes each row into ファイル読込ワークＤ. The aggregation then runs
 * inside a TransactionScope, and the outcome read by GetEPSTTLResult decides whether it commits
 * and whether the work tables are cleared again. Four LINQ to SQL contexts, one per database, are
 * created in the constructor, shared by every method and released together by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

using Caltevex.Bmt.BMTCommon.IO;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Work;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Home;
using System.Text;
using System.Reflection;
using Caltevex.Bmt.BMTCommon;

namespace Caltevex.Bmt.Model.DataAccess
{
    public partial class DataImportDataAccess : IDisposable
    {
        /// <summary>国コード</summary>
        private const string NATIONAL_CODE = "30";
        /// <summary>F-netコード</summary>
        private const string FNET_CODE = "40";
        /// <summary>データ列名の接頭辞</summary>
        private const string DATACOLUMN_PREFIX = "データ";
        /// <summary>漢字ファイルのヘッダレコード区分</summary>
        private const string KANJIFILE_HEADRECORD = "11";
        /// <summary>漢字ファイルのデータレコード区分</summary>
        private const string KANJIFILE_DATARECORD = "12";
        /// <summary>漢字ファイルの継続レコード区分</summary>
        private const string KANJIFILE_CONTINUERECORD = "13";
        /// <summary>一時テーブル名</summary>
        private const string TEMP_TABLE_NAME = "#変数ワークＤ";
        /// <summary>漢字とその他でMapNoが被っているものの計算したMapNo</summary>
        private const int MCAS_MAP_NO = 7;
        /// <summary>MCAS漢字の漢字レコードで利用するのは01区分のみ</summary>
        private const string MCAS_RIYOU_UTIWAKE = "01";

        #region Dispose(ここから)
        /// <summary>Dispose済みフラグ</summary>
        private bool _disposed = false;
        /// <summary>Disposeメソッドです。</summary>
        public void Dispose()
        {
            // Standard dispose pattern: the real release happens in Dispose(bool), and
            // finalization is suppressed because nothing is left for a finalizer to do.
            Logger.TraceBeginMethod(this.GetType());

            this.Dispose(true);
            GC.SuppressFinalize(this);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>Disposeメソッドです。</summary>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless, so no context is closed or disposed
            // twice.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Each context is released the same way: close its connection if open, clear
                    // the pool for that connection, then dispose it. ClearPool drops the idle
                    // pooled connections that share this connection string, so a later open gets a
                    // new physical connection. The cast assumes every context runs on a
                    // SqlConnection.
                    if (null != tranDbContext)
                    {
                        if (tranDbContext.Connection.State == System.Data.ConnectionState.Open)
                        {
                            tranDbContext.Connection.Close();
                        }

                        SqlConnection.ClearPool((SqlConnection)tranDbContext.Connection);

                        tranDbContext.Dispose();
                    }

                    if (null != dataContext)
                    {
                        if (dataContext.Connection.State == System.Data.ConnectionState.Open)
                        {
                            dataContext.Connection.Close();
                        }

                        SqlConnection.ClearPool((SqlConnection)dataContext.Connection);

                        dataContext.Dispose();
                    }

                    if (null != masterDataContext)
                    {
                        if (masterDataContext.Connection.State == System.Data.ConnectionState.Open)
                        {
                            masterDataContext.Connection.Close();
                        }

                        SqlConnection.ClearPool((SqlConnection)masterDataContext.Connection);

                        masterDataContext.Dispose();
                    }

                    if (null != tranDb3Context)
                    {
                        if (tranDb3Context.Connection.State == System.Data.ConnectionState.Open)
                        {
                            tranDb3Context.Connection.Close();
                        }

                        SqlConnection.ClearPool((SqlConnection)tranDb3Context.Connection);

                        tranDb3Context.Dispose();
                    }
                }
            }
            // The flag is set on both paths, including disposing == false, so a finalizer-driven
            // call also marks the object as done.
            this._disposed = true;
        }
        #endregion

        #region プロパティ

        /// <summary>定型ファイルの判定用Map情報</summary>
        private Dictionary<int, FixedFileJudgingParameter> fixedFileJudgeParameterEachMapNo = new Dictionary<int, FixedFileJudgingParameter> {
                {1, new FixedFileJudgingParameter{
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {2, new FixedFileJudgingParameter{
                    FixJudgeStart = 1,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"2", "3"},
                }},
                {3, new FixedFileJudgingParameter {
                    FixJudgeStart = 1,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"5"},
                }},
                {4, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {5, new FixedFileJudgingParameter {
                    FixJudgeStart = 1,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"12"},
                }},
                {6, new FixedFileJudgingParameter {
                    FixJudgeStart = 1,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"12", "13"},
                }},
                {7, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {8, new FixedFileJudgingParameter {
                    FixJudgeStart = 1,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"2", "3"},
                }},
                {9, new FixedFileJudgingParameter {
                    FixJudgeStart = 11,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"4", "6", "A", "C"},
                }},
                {10, new FixedFileJudgingParameter {
                    FixJudgeStart = 11,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"4", "6", "A", "C"},
                }},
                {11, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {12, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {13, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {14, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {15, new FixedFileJudgingParameter {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {16, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 1,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"12"},
                }},
                {17, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {18, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {19, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 1,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"2", "3"},
                }},
                {20, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 1,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"2", "3"},
                }},
                {21, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 1,
                    FixJudgeSize = 1,
                    JudgeKbnList = new List<string> {"2", "3"},
                }},
                {22, new FixedFileJudgingParameter {
                    FixJudgeStart = 13,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
                {23, new FixedFileJudgingParameter
                {
                    FixJudgeStart = 12,
                    FixJudgeSize = 2,
                    JudgeKbnList = new List<string> {"11"},
                }},
        };

        /// <summary>例外のキーワードリスト</summary>
        private List<string> IgnoreKnownExceptionKeywordList = new List<string> { "利用料金内訳Ｆ", "DIVR40_CSR" };

        /// <summary>トランザクションタイムアウト</summary>
        private TimeSpan transactionTimeOutSpan = new TimeSpan(2, 0, 0);
        /// <summary>コマンド実行タイムアウト</summary>
        private int commandTimeSec = 7200;

        /// <summary>和暦変換の基準年</summary>
        private int warekiConversionBaseYear;
        /// <summary>会社の開始月</summary>
        private int firstMonthOfFiscalYear;

        /// <summary>請求データのエンコーディング</summary>
        private Encoding billingDataEncoding;

        /// <summary>IPOPS形式の郵便番号区切り版を利用するかどうか</summary>
        private string seikyuUtiwakeWithIPOPS = "";
        /// <summary>
        /// Holds the technical-breakdown IPOPS setting passed to ImportData. It stays empty until
        /// ImportData runs and keeps its value afterwards.
        /// </summary>
        private string gijiUtiwakeWithIPOPS = "";
        #endregion プロパティ

        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public DataImportDataAccess(Encoding billingDataEncoding, string trandbConnectionString, string wkdbConnectionString, string mstdbConnectionString, string tran3dbConnectionString, int warekiConversionBaseYear, int firstMonthOfFiscalYear)
        {
            // The encoding is kept for the import readers. The CSV path below does not use it and
            // passes a null encoding to CsvReader.
            this.billingDataEncoding = billingDataEncoding;
            // Transaction, work, master and transaction-3 databases each get their own context
            // built from its own connection string.
            tranDbContext = new BMTTranDBDataContext(trandbConnectionString);
            dataContext = new BMWKDBDataContext(wkdbConnectionString);
            masterDataContext = new BMMSTDBDataContext(mstdbConnectionString);
            tranDb3Context = new BMTTranDB3DataContext(tran3dbConnectionString);

            // Only the work and master contexts get the 7200-second command timeout, which matches
            // the two-hour transaction timeout. [ESPTTL] runs on dataContext, so it may take up to
            // that long. The two transaction contexts keep the default timeout.
            dataContext.CommandTimeout = commandTimeSec;
            masterDataContext.CommandTimeout = commandTimeSec;

            this.warekiConversionBaseYear = warekiConversionBaseYear;
            this.firstMonthOfFiscalYear = firstMonthOfFiscalYear;
        }

        /// <summary>
        /// All four fields start as null and are assigned in the constructor. Dispose still checks
        /// each one for null before releasing it.
        /// </summary>
        private BMTTranDBDataContext tranDbContext = null;
        private BMTTranDB3DataContext tranDb3Context = null;
        private BMWKDBDataContext dataContext = null;
        private BMMSTDBDataContext masterDataContext = null;

        #endregion

        #region パブリックメソッド

        /// <summary> 取込水準による基本コードマスタのチェックを行います(依存関係評価) </summary>
        /// <returns>取込水準による基本コードマスタのチェックの結果(true：OK, false：NG) </returns>
        public bool IsCodeMasterExist()
        {
            // The five master tables in the transaction database are checked in this order, and
            // the first one that is empty is logged and ends the check with false. Any() is sent
            // to the database as an existence query, so no rows are loaded.
            if (!tranDbContext.請求内訳分類コードＭ.Any())
            {
                Logger.Warning("請求内訳分類コードＭに有効なデータが存在しません");
                return false;
            }

            if (!tranDbContext.内訳コード１Ｍ.Any())
            {
                Logger.Warning("内訳コード１Ｍに有効なデータが存在しません");
                return false;
            }

            if (!tranDbContext.内訳コード２Ｍ.Any())
            {
                Logger.Warning("内訳コード２Ｍに有効なデータが存在しません");
                return false;
            }

            if (!tranDbContext.利用会社コードＭ.Any())
            {
                Logger.Warning("利用会社コードＭに有効なデータが存在しません");
                return false;
            }

            if (!tranDbContext.各種コードＭ.Any())
            {
                Logger.Warning("各種コードＭに有効なデータが存在しません");
                return false;
            }

            // Reached only when all five tables hold at least one row.
            return true;
        }

        /// <summary>
        /// 請求データのインポートを行います。
        /// </summary>
        /// <param name="importFiles">検出された請求データファイル情報</param>
        /// <param name="seikyuUtiwakeWithIPOPS">郵便番号にＩＰＯＰＳ郵便番号を利用するかどうか(請求内訳)</param>
        /// <param name="gijiUtiwakeWithIPOPS">郵便番号にＩＰＯＰＳ郵便番号を利用するかどうか(技術内訳)</param>
        /// <returns>ImportResult</returns>
        public ImportResult ImportData(List<BillingFile> importFiles, string seikyuUtiwakeWithIPOPS, string gijiUtiwakeWithIPOPS)
        {
            // importFiles is dereferenced here, so a null list throws before any table is touched.
            Logger.TraceBeginMethod(this.GetType(), importFiles.ToString());
            try
            {
                // Both IPOPS settings are stored in fields so the per-file readers can read them.
                // They remain set after the call returns.
                this.seikyuUtiwakeWithIPOPS = seikyuUtiwakeWithIPOPS;
                this.gijiUtiwakeWithIPOPS = gijiUtiwakeWithIPOPS;

                Logger.Information("ワークテーブルのクリアを開始します");

                // The two tables are on different databases, work and transaction-3. They are
                // cleared before loading so leftover rows from an earlier run are not aggregated.
                // The same action runs again after a committed aggregation. It is not inside the
                // TransactionScope, so a later rollback does not bring the rows back.
                Action truncateAction = () =>
                {
                    // ファイル読み込みワークテーブルのクリア
                    dataContext.ExecuteCommand("TRUNCATE TABLE [ファイル読込ワークＤ]");

                    // 番明中間Ｄテーブルのクリア
                    tranDb3Context.ExecuteCommand("TRUNCATE TABLE [番明中間Ｄ]");
                };

                truncateAction();

                Logger.Information("ワークテーブルの終了しました");

                Logger.Information("ワークテーブルへの書き込みを開始しました");
                // SetSection receives the whole list before any file is read.
                this.SetSection(importFiles);
                // fileIdx is the zero-based position in importFiles and is stored as ファイル番号 on
                // every row. It advances for every file, whichever reader handled it.
                int fileIdx = 0;
                foreach (BillingFile import in importFiles)
                {
                    int importMapNo = import.MapNo;
                    // Order of the tests matters. CSV files go to the IPOPS or plain CSV reader.
                    // Non-CSV maps 5, 6 and 16 go to the kanji reader whatever their B-EDI flag
                    // is. One-line B-EDI files of maps 1, 4 and 13 pass 512, and maps 2, 8 and 19
                    // pass 128. Everything else goes to the fixed reader. For example, a non-CSV
                    // map 4 B-EDI file that is not one-line falls through to ImportDataWithFixed.
                    if (import.IsCsv)
                    {
                        if (import.IsIPOPS)
                        {
                            this.ImportDataWithIPOPS(import, fileIdx);
                        }
                        else
                        {
                            this.ImportDataWithCsv(import, fileIdx);
                        }
                    }
                    else if(!import.IsCsv && new int[] { 5, 6, 16 }.Contains(importMapNo))
                    {
                        this.ImportDataWithKanji(import, fileIdx);
                    }
                    else if(new int[]{1, 4, 13}.Contains(importMapNo) && import.IsB_EDI && !import.IsCsv && import.IsOneLine)
                    {
                        this.ImportDataWithOneLineFixedData(import, fileIdx, 512);
                    }
                    else if (new int[] { 2, 8, 19 }.Contains(importMapNo) && import.IsB_EDI && !import.IsCsv && import.IsOneLine)
                    {
                        this.ImportDataWithOneLineFixedData(import, fileIdx, 128);
                    }
                    else
                    {
                        this.ImportDataWithFixed(import, fileIdx);
                    }
                    fileIdx++;
                }
                Logger.Information("ワークテーブルへの書き込みを終了しました");

                // 処理結果確認用の変数
                ImportResult ret = ImportResult.Undefind;

                // 集計処理を行います
                Logger.Information("集計処理（ESPTTL）を開始しました");

                // Required joins an ambient transaction or starts one, with a two-hour timeout.
                // Connections opened inside enlist in it. If Complete is not called, disposing the
                // scope rolls back the temp table work, [ESPTTL] and the result check together.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, transactionTimeOutSpan))
                {
                    // 仮テーブルが取り進められないので作る
                    this.Create変数ワークＤ();
                    try
                    {
                        // The bracketed name is sent as a command batch, which runs the procedure
                        // with no parameters.
                        dataContext.ExecuteCommand("[ESPTTL]");
                    }
                    catch (SqlException sqlEx)
                    {
                        // 既知の現象の場合、処理を継続させる。
                        bool ignoreKnown = false;
                        // Every keyword is checked, and each match is logged separately. A keyword
                        // counts only when IndexOf returns more than 0, that is, when it appears
                        // after the first character of the message. For example, a message
                        // containing DIVR40_CSR part way through lets processing continue to the
                        // result check.
                        foreach (var keword in this.IgnoreKnownExceptionKeywordList)
                        {
                            if (sqlEx.Message.IndexOf(keword) > 0)
                            {
                                ignoreKnown = true;

                                Logger.Information(keword + "において不正な操作が検出されました。 \r\n 既知の現象であるため処理を継続します。エラー内容：" + sqlEx.Message);
                            }
                        }

                        if (!ignoreKnown)
                        {
                            Logger.Warning("不正なＤＢ操作が検出されました。エラー内容：" + sqlEx.Message);
                            // The bare throw keeps the original stack. The scope is disposed
                            // without Complete, so the work rolls back, and the outer finally
                            // still writes the trace end.
                            throw;
                        }
                    }

                    // 集計処理後の結果を確認する
                    var epstResult = this.GetEPSTTLResult();

                    // Success and the two missing-code results call Complete and so commit.
                    // TransactionAbort does not call Complete and is rolled back as
                    // TransactionFail. Any other result leaves ret as ImportResult.Undefind with
                    // the scope not completed, so it is rolled back too.
                    if (epstResult == EPSTTLResult.Success)
                    {
                        scope.Complete();
                        ret = ImportResult.Success;
                    }
                    else if (epstResult == EPSTTLResult.TransactionAbort)
                    {
                        ret = ImportResult.TransactionFail;
                    }
                    else if (epstResult == EPSTTLResult.MasterDataIsNothing || epstResult == EPSTTLResult.UtiwakeCdIsNothing)
                    {
                        scope.Complete();
                        ret = ImportResult.CodeIsNothing;
                    }
                }

                Logger.Information("集計処理（ESPTTL）を終了しました");

                // Only committed outcomes clear the work tables again and update the system
                // management table. After TransactionFail or Undefind the loaded rows stay in the
                // work tables.
                if (ret == ImportResult.Success || ret == ImportResult.CodeIsNothing)
                {
                    truncateAction();
                    this.UpdateSystemManageTable();
                }

                // There is no catch in this method, so exceptions from the readers, the truncates
                // or [ESPTTL] reach the caller.
                return ret;
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }
        }

        /// <summary>
        /// 請求データは請求管理で登録されているかどうかをチェックする
        /// </summary>
        /// <param name="importFile">インポートファイル情報</param>
        /// <returns>請求データは請求管理で登録されているかどうか</returns>
        /// <remarks>請求データは請求管理で登録されているかどうかのチェックは以下の条件のとおり
        /// ＤＢのテーブル「取込管理Ｄ」より会社コード、請求年月、請求郡、マッピングＮｏ、請求番号の組み合わせで重複がないか確認する
        /// </remarks>
        public bool IsAllreadyExists(BillingFile importFile)
        {
            Logger.TraceBeginMethod(this.GetType(), importFile.ToString());
            try
            {
                // The five compared values form the key of 取込管理Ｄ, and Any() becomes a single
                // existence query. Only the first element of BillingGroupCd is compared, the same
                // value the CSV reader stores as 請求郡.
                return tranDbContext.取込管理Ｄ.Any(t =>
                    //// 会社コード PK
                    t.会社コード == importFile.CompanyCode &&
            
                    //// 請求年月 PK & FK
                    t.請求年月 == importFile.BillingYearMonth &&
            
                    //// 請求郡 PK & FK
                    t.請求郡 == importFile.BillingGroupCd[0] &&

                    //// マッピングＮｏ PK & FK
                    t.マッピングＮｏ == importFile.MapNo &&

                    //// 請求番号 PK
                    t.請求番号 == importFile.BillingNo);
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }
        }
        #endregion パブリックメソッド

        #region プライベートメソッド（ＣＳＶ）
        /// <summary>CSVによる請求データ取込</summary>
        /// <param name="importFile">インポートファイルの情報</param>
        private void ImportDataWithCsv(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(this.GetType(), importFile.ToString(), fileIdx);
            try
            {
                // The CSV reader is given no encoding. ReadLine returns the fields of one row,
                // which are indexed and enumerated below.
                using (CsvReader streamReader = new CsvReader(importFile.FilePath, null)) // CSVの場合はエンコーディングの指定は無し
                {
                    // lineIdx counts every row read, including the header and skipped rows, so 読込順
                    // keeps the position in the file with gaps. For example, if row 3 starts with
                    // only control characters, the stored rows are 1, 2 and 4.
                    int lineIdx = 0;
                    // Peek returns -1 at end of stream, which ends the loop.
                    while (streamReader.Peek() != -1)
                    {
                        // 一行読み込み
                        var readLine = streamReader.ReadLine();
                        // 先頭行はパス
                        if (lineIdx != 0)
                        {
                            // 先頭項目が制御文字のみの行は飛ばす
                            if (!readLine[0].All(c =>
                                char.IsControl(c)))
                            {
                                // 初期化
                                var readData = new ファイル読込ワークＤ();
                                // All data columns are set to null first, so columns past the
                                // row's field count stay null.
                                InitializeData001_to_200WithNull(readData);

                                // 項目別初期化
                                readData.マッピングＮｏ = importFile.MapNo;
                                readData.会社コード = importFile.CompanyCode;
                                readData.請求年月 = importFile.BillingYearMonth;
                                readData.請求郡 = importFile.BillingGroupCd[0];
                                // The billing number is taken from each row rather than from the
                                // file information.
                                readData.請求番号 = GetLineBillingNoCsv(importFile, readLine);
                                readData.ファイル番号 = fileIdx;
                                readData.読込順 = lineIdx;

                                // codeName depends only on the file but is computed for every row.
                                // The cache in GetCodeName keeps this to one database read per
                                // instance.
                                string codeName = GetCodeName(importFile);

                                // 読み込んだ行をデータに設定
                                int i = 1;
                                foreach (var item in readLine)
                                {
                                    // Fields map to properties by position, and the name is built
                                    // with format "00#". For example, i = 1 gives データ001 and i =
                                    // 12 gives データ012. A row with more fields than there are such
                                    // properties gets null from GetProperty, and SetValue then
                                    // throws.
                                    PropertyInfo propInfo = readData.GetType().GetProperty(DATACOLUMN_PREFIX + i.ToString("00#"));

                                    // The fourth field is replaced by the code name only when
                                    // GetCodeName returned a non-empty value. Otherwise the file's
                                    // own value is kept.
                                    if (i == 4 && !string.IsNullOrEmpty(codeName))
                                    {
                                        // M配備明細のみ付属情報の設定
                                        propInfo.SetValue(readData, codeName, null);
                                    }
                                    else
                                    {
                                        // Value値置き換え
                                        var reasetValue = string.IsNullOrEmpty(item) ? null : item;
                                        propInfo.SetValue(readData, reasetValue, null);
                                    }

                                    i++;
                                }

                                // 一行読み込んだ結果をデータベースに挿入
                                dataContext.ExecuteCommand(this.GetInsertCommand(readData));
                            }

                        }
                        lineIdx++;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }
        }

        /// <summary>
        /// Filled on the first code lookup with the code rows of one table category and kept for
        /// the life of the instance. It is never refreshed.
        /// </summary>
        private List<CommonCodeMaster> cacheTable = null;

        /// <summary>コード種別名取得</summary>
        /// <param name="importFile">インポートファイルの情報</param>
        /// <returns>コード種別に対応する名称</returns>
        private string GetCodeName(BillingFile importFile)
        {
            Logger.TraceBeginMethod(this.GetType(), importFile.ToString());
            try
            {
                // Returns CodeName1 of the first cached row whose コード matches. When none matches,
                // FirstOrDefault gives null, and a warning is logged without stopping the import.
                Func<string, string> geneGetCodeName = (code) =>
                    {
                        //// 各種コードＭで紐付けを行う
                        // パフォーマンス向上のためにキャッシュ化
                        string kbnCode = "00000004";

                        if (this.cacheTable == null)
                        {
                            // Only the category filter is applied in the database. Later lookups
                            // run in memory over the cached list.
                            this.cacheTable = tranDbContext.各種コードＭ.Where(codeM => codeM.テーブル区分コード == kbnCode).ToList();
                        }

                        string ret = this.cacheTable
                        .Where((CommonCodeMaster codeM) =>
                        {
                            return codeM.コード == code;
                        })
                        .Select((CommonCodeMaster codeM) =>
                        {
                            return codeM.CodeName1;
                        }).FirstOrDefault();

                        if (string.IsNullOrEmpty(ret))
                        {
                            // 検索結果が存在しなければ警告ログ出力して継続
                            Logger.Warning(string.Format("区分{0} コード{1} がコードMに存在しません", kbnCode, code));
                        }

                        return ret;
                    };

                //// ファイル名から区分を取り出す
                //// "F3" : F-net代表コード("40")を返却する
                //// "K3" "W3": 一般代表コード("30")を返却する
                //// "00" 他, 対象なしの場合は空白を返却する
                string codeKbn = importFile.FileName.Substring(importFile.FileName.Length - 6, 2);

                //// 現在はIPOPSの判断ができないのでMAPNOでえり分け
                int mapNo = importFile.MapNo;
                // Only maps 2, 6 and 21 look up a code name. Those maps with any other value in
                // codeKbn, and all other maps, get an empty string.
                if (new int[] { 2, 6, 21 }.Contains(mapNo))
                {
                    if (codeKbn == "F3")
                    {
                        return geneGetCodeName(FNET_CODE);
                    }
                    else if (new string[] { "K3", "W3" }.Contains(codeKbn))
                    {
                        return geneGetCodeName(NATIONAL_CODE);
                    }
                }

                // An empty string tells ImportDataWithCsv to keep the file's own fourth field.
                return "";
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }
        }
#endregion プライベートメソッド（ＣＳＶ）
    }
}
