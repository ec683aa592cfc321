using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Transactions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.IO;
using Caltevex.Bmt.BMTCommon.Utility;

namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// 事業所課データ取込と請求データ取込
    /// </summary>
    /// <remarks> class DataImportModel</remarks>
    public class DataImportModel
    {
        // 取込対象としない余分なフォルダが選択された場合に許容される子のフォルダの数
        private const int INVALID_FOLDER_HIVE_COUNT = 3;

        /// <summary>
        /// 請求データファイルの情報一覧を取得します。
        /// </summary>
        /// <value>請求データファイルの情報一覧</value>
        /// <remarks> property BillingDataFiles</remarks>
        public List<BillingFile> BillingDataFiles
        {
            // Null until GetImportCheckResult reaches its filtering step, replaced on every check,
            // and emptied by ImportLocalFile and ClearBillingFiles.
            get { return billingDataFiles; }
        }

        /// <summary>
        /// 取込対象となるファイルのデフォルトの結合先フォルダパスを取得します。
        /// </summary>
        /// <value>取込対象となるファイルのデフォルトの結合先フォルダパス</value>
        /// <remarks> property defaultMargeFolder</remarks>
        private string defaultMargeFolder = "";

        /// <summary>
        /// ファイル結合先とするフォルダパスを取得します。
        /// </summary>
        /// <value>ファイル結合先とするフォルダパス</value>
        /// <remarks> property workFolder</remarks>
        private string workFolder = "";

        /// <summary>
        /// 全角空白を含んでいるかを判定するための文字エンコーディングを表します。
        /// </summary>
        public readonly Encoding billingDataEncoding = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// 今回の事業所課データ取込で既にデータベースに存在した年月のリストを取得します。
        /// </summary>
        private List<string> copiedBillingYearMonthList = new List<string>();

        /// <summary>
        /// 存在した年月のリストを取得します。
        /// </summary>
        /// <value>存在した年月のリスト</value>
        public List<string> CopiedBillingYearMonthList
        {
            // Filled by CreateCopiedBillingYearMonthList during IsExistCopiedSection, and emptied
            // only in the finally block of ImportLocalFile.
            get { return copiedBillingYearMonthList; }
        }

        /// <summary>
        /// A file name containing both this and "_" counts as one part of a split file. The digits
        /// between the last "-" and the last "." must equal the number of parts found in its group;
        /// for example, "ABC_1-3.csv", "ABC_2-3.csv" and "ABC_3-3.csv" each carry 3, and the group
        /// has 3 parts.
        /// </summary>
        private const string SEPARTE_FILE_COUNT_INDEX_CHARACTER = "-";

        /// <summary>
        /// The text before the last "_" plus the extension names the merged file, so "ABC_2-3.csv"
        /// joins the group whose merged file is "ABC.csv" in the merge folder.
        /// </summary>
        private const string SEPARTE_FILENAME_INDEX_CHARACTER = "_";

        /// <summary>
        /// Every BillingFile built in GetMargeFileResult starts with this value. Files still
        /// holding it after SetMapNo are never added to billingDataFiles.
        /// </summary>
        private const int MAPNO_UNDEFINED = -1;

        /// <summary>
        /// Billing file names shorter than this make GetImportCheckResult return InvalidFileName.
        /// The later code indexes into names by fixed positions, such as the 7th character or the
        /// part before the last six characters.
        /// </summary>
        private const int MINIMAM_FILENAEME_LENGTH = 5;

        /// <summary>
        /// Field-count limit used by SetMapNoWithChkHostRule_Csv: a second-row record with at most
        /// this many fields is classed by the first table of map numbers, and a longer one by the
        /// second.
        /// </summary>
        private const int PRIME_TEL_COLUMN_COUNT = 6;

        /// <summary>
        /// The same limit for files that IsHikariBusiness accepts (first letter R, T or J); their
        /// management rows are wider, so 9 fields still counts as the short layout.
        /// </summary>
        private const int PRIME_CAL_COLUMN_COUNT = 9;

        /// <summary>
        /// Overwritten each time GetCsvReaderInstance or GetLines opens a file and by several
        /// validation failures, so after a failed check it names the file touched last.
        /// </summary>
        private string _lastReadFileName = "";
        /// <summary>
        /// 読み込みに失敗したファイル名を取得します。
        /// </summary>
        /// <value>読み込みに失敗したファイル名</value>
        public string LastReadFileName
        {
            get { return _lastReadFileName; }
        }
        /// <summary>
        /// 結合対象、または部分ファイルの結合先のファイルパスを取得します。
        /// </summary>
        /// <value>結合対象、または部分ファイルの結合先のファイルパス</value>
        private string _margeFileName = "";
        /// <summary>
        /// 結合ファイルパスを取得します。
        /// </summary>
        /// <value>結合対象、または部分ファイルの結合先のファイルパス</value>
        public string MargeFileName
        {
            get { return _margeFileName; }
        }

        /// <summary>
        /// ファイル結合先の総数を取得します。
        /// </summary>
        private int _totalSeparatedFileCount = 0;

        /// <summary>
        /// 総数を取得します。
        /// </summary>
        /// <value> 総数</value>
        public int TotalSeparatedFileCount
        {
            // Set only when a split group is incomplete, to the part count parsed from a part's
            // name. For example, with only "ABC_1-3.csv" and "ABC_2-3.csv" present it becomes 3.
            get { return _totalSeparatedFileCount; }
        }

        /// <summary>
        /// ファイル結合先とするフォルダパスを取得または設定します。
        /// </summary>
        /// <value>マージ元フォルダパス</value>
        /// <remarks> property SelectedFolder</remarks>
        public string SelectedFolder { get; set; }
        
        /// <summary>
        /// ダウンロードURLリストを返します。
        /// </summary>
        /// <value>ダウンロードURL</value>
        /// <remarks> property DownloadSiteList</remarks>
        public List<string>  DownloadSiteList
        {
            // GetDownloadResult tries these in list order. UpdateDownLoadURL may replace the first
            // entry with a URL read from HTTPGET_URL.txt.
            get { return downloadSiteList; }
        }

        /// <summary>
        /// SetDefaultParameter adds three entries per call rather than replacing the list.
        /// </summary>
        private List<string> downloadSiteList = new List<string>();

        /// <summary>
        /// 和暦変換基準年
        /// </summary>
        private int warekiConversionBaseYear;

        /// <summary>
        /// 会計年度初月
        /// </summary>
        private int firstMonthOfFiscalYear;

        /// <summary>
        /// This and the three connection strings below stay empty until SetDefaultParameter runs.
        /// Every DataImportDataAccess created in this class receives all four of them.
        /// </summary>
        private string trandbConnectionString = "";

        private string wkdbConnectionString = "";

        private string mstdbConnectionString = "";

        private string tran3dbConnectionString = "";

        /// <summary>
        /// DLするファイル名一覧
        /// </summary>
        private List<string> codeFileList = new List<string> {
                "LISTFILE2.txt",
                "mb_shumoku.txt",
                "Caltevex_code.txt",
                "Tool_code.txt",
                "utiwake2.txt",
                "Utiwake.txt",
                "UTIWAKE_BUNRUI.txt",
                "CAS_FURIWAKE.txt",
                "HTTPGET_URL.txt"
        };

        /// <summary>
        /// コードファイル一式を保存するフォルダ名を表します。
        /// </summary>
        private const string CODE_SAVE_FOLDER_NAME = "コード表";

        /// <summary>
        /// 事業所課初期情報の説明文字列を表す定数
        /// </summary>
        private const string EARLY_SECTION_NAME = "初期部課情報";

        /// <summary>
        /// 請求データファイルの情報一覧を表します。
        /// </summary>
        private List<BillingFile> billingDataFiles;


        /// <summary>
        /// コードファイルの情報一覧を表します。
        /// </summary>
        private List<MasterFileInfo> masterFiles;

        /// <summary>
        /// Built by Create_ドコモテーブル_Entities from mb_shumoku.txt. Like the other entity lists, it is
        /// passed to DataImportDataAccess.UpdateCode and keeps its earlier value, or null, when its
        /// file is not among masterFiles.
        /// </summary>
        private List<ドコモテーブルＭ> ドコモテーブル;

        /// <summary>
        /// Built by Create_各種コードM_Entities from Caltevex_code.txt.
        /// </summary>
        private List<各種コードＭ> 各種コードm;

        /// <summary>
        /// This list and 利用会社コードＭ are both built by one pass over Tool_code.txt, split by the table
        /// code in its header rows.
        /// </summary>
        private List<ダイヤルイン税区分コードＭ> ダイヤルイン税区分コードＭ;
        private List<利用会社コードＭ> 利用会社コードＭ;


        /// <summary>
        /// Built from Utiwake.txt, ending with one sentinel row whose codes are all Z.
        /// </summary>
        private List<内訳コード１Ｍ> 内訳コード１ｍ;

        /// <summary>
        /// Built from utiwake2.txt, ending with one sentinel row for each of five service codes.
        /// </summary>
        private List<内訳コード２Ｍ> 内訳コード２ｍ;

        /// <summary>
        /// These three lists are filled together from the three sections of UTIWAKE_BUNRUI.txt.
        /// </summary>
        private List<請求内訳分類外部情報Ｄ> 請求内訳分類外部情報Ｄ;
        private List<請求分類名称Ｍ> 請求分類名称Ｍ;
        private List<請求小分類名称Ｍ> 請求小分類名称Ｍ;

        /// <summary>
        /// Built from CAS_FURIWAKE.txt, one item per data row after the header.
        /// </summary>
        List<CasFuriwakeItem> CasFuriwakeItems;

        /// <summary>
        /// コードファイルの情報（ファイル名と更新日時）を表します。
        /// </summary>
        private class MasterFileInfo
        {
            /// <summary>
            /// ファイル名
            /// </summary>
            public string FileName { get; set; }
            /// <summary>
            /// 更新年月日(YYYYMMDD)
            /// </summary>
            public string UpdateDateYYYYMMDD { get; set; }
            /// <summary>
            /// 更新時刻(HHMISS)
            /// </summary>
            public string UpdateTimeHHMISS { get; set; }
        }

        /// <summary>
        /// マスターファイル名を表します。
        /// </summary>
        private class MasterFileName
        {
            /// <summary>
            /// 基本料テーブルファイル一覧(LISTFILE.txt)を表します。
            /// </summary>
            public const string LISTFILE = "LISTFILE2.txt";
            /// <summary>
            /// 種目テーブルファイル(mb_shumoku.txt)を表します。
            /// </summary>
            public const string MB_SHUMOOKU = "mb_shumoku.txt";
            /// <summary>
            /// 各種NTT指定コードファイル(Caltevex_code.txt)を表します。
            /// </summary>
            public const string CALTEVEX_CODE = "Caltevex_code.txt";
            /// <summary>
            /// ダイヤルイン税区分、利用会社テーブルファイル(Tool_code.txt)を表します。
            /// </summary>
            public const string TOOL_CODE = "Tool_code.txt";
            /// <summary>
            /// 内訳テーブルファイル(utiwake2.txt)を表します。
            /// </summary>
            public const string UTIWAKE２ = "utiwake2.txt";
            /// <summary>
            /// 内訳テーブルファイル(Utiwake.txt)を表します。
            /// </summary>
            public const string UTIWAKE = "Utiwake.txt";
            /// <summary>
            /// 請求内訳分類テーブルファイル(UTIWAKE_BUNRUI.txt)を表します。
            /// </summary>
            public const string UTIWAKE_BUNRUI = "UTIWAKE_BUNRUI.txt";
            /// <summary>
            /// 費用明細作成に使用する書式変換を表したテーブルファイル(CAS_FURIWAKE.txt)を表します。
            /// </summary>
            public const string CAS_FURIWAKE = "CAS_FURIWAKE.txt";
            /// <summary>
            /// 基本料テーブルダウンロード情報URLリストファイル(HTTPGET_URL.txt)を表します。
            /// </summary>
            public const string URL_LIST_FILE = "HTTPGET_URL.txt";
        }

        /// <summary>
        /// ファイルコードテーブルの内訳の文字列を表します。
        /// </summary>
        private class Utiwake
        {
            /// <summary>
            ///　再掲表示
            /// </summary>
            public const char RE_DISPLAY = '1';
            /// <summary>
            ///　再掲再表示
            /// </summary>
            public const char RE_DISPLAY_AGAIN = '2';
            /// <summary>
            ///　非再掲表示
            /// </summary>
            public const char NOT_RE_DISPLAY = '0';

            /// <summary>
            ///　通話料金内訳表示
            /// </summary>
            public const char CHARGE_FOR_CALL_DISPLAY = '1';
            /// <summary>
            ///　非通話料金内訳表示
            /// </summary>
            public const char NOT_CHARGE_FOR_CALL_DISPLAY = '0';

            /// <summary>
            ///　消費税内訳表示
            /// </summary>
            public const char TAX_DISPLAY = '1';
            /// <summary>
            ///　非消費税内訳表示
            /// </summary>
            public const char NOT_TAX_DISPLAY = '0';

            /// <summary>
            ///　会社別集計擬似内訳表示
            /// </summary>
            public const char DMY_EACH_COMPANY_DISPLAY = '0';
            /// <summary>
            ///　非会社別集計擬似内訳表示
            /// </summary>
            public const char NOT_DMY_EACH_COMPANY_DISPLAY = '1';

            /// <summary>
            /// イーアクセスサービス
            /// </summary>
            public const string SERVICE_EXL = "00000002";
            /// <summary>
            /// パケット通信サービス
            /// </summary>
            public const string SERVICE_PCK = "00000003";
            /// <summary>
            /// マイライン(変換後夜間通信に相当)
            /// </summary>
            public const string SERVICE_INT = "00000004";
            /// <summary>
            /// フレッツ光ネクスト
            /// </summary>
            public const string SERVICE_OCN = "00000005";
            /// <summary>
            /// その他通信
            /// </summary>
            public const string SERVICE_ETC = "00000006";
            /// <summary>
            /// ダイヤルイン手数料
            /// </summary>
            public const string SERVICE_DIA = "00000021";
        }

        /// <summary>
        /// 各種NTT指定コードテーブルの区分定数を表します。
        /// </summary>
        private class CaltevexTableCode
        {
            /// <summary>
            /// 都道府県コード
            /// </summary>
            public const string PRFECTURE = "00000001";
            /// <summary>
            /// NMAコード
            /// </summary>
            public const string NMA = "00000002";
            /// <summary>
            /// サービス区分コード
            /// </summary>
            public const string SERVICE = "00000004";
            /// <summary>
            /// フリーアクセス通信区分コード
            /// </summary>
            public const string FREEDIAL= "00000005";
            /// <summary>
            /// F-NET（ファクシミリ）用紙サイズコード
            /// </summary>
            public const string FNET_PAPERSIZE = "00000006";
            /// <summary>
            /// F-NET（ファクシミリ）義務通信区分
            /// </summary>
            public const string FNET_COMMUNICATION = "00000007";
            /// <summary>
            /// F-NET（ファクシミリ）時間帯・割引区分
            /// </summary>
            public const string FNET_DISCOUNT = "00000008";
            /// <summary>
            /// 利用区分コード
            /// </summary>
            public const string RIYOU_UTIWAKE = "00000009";
            /// <summary>
            /// クレジットコール通信区分
            /// </summary>
            public const string CREDIT_CALL= "00000010";
            /// <summary>
            /// 国名コード
            /// </summary>
            public const string NAME_OF_COUNTRY= "00000011";
            /// <summary>
            /// 国内６４通話料区分
            /// </summary>
            public const string DOMESTIC_TELEPHONE = "00000031";
            /// <summary>
            /// 国内６４時間帯・割引区分・距離区分
            /// </summary>
            public const string DOMESTIC_DISCOUNT= "00000032";
            /// <summary>
            /// 国際６４通話料区分
            /// </summary>
            public const string FOREIGN_TELEPHONE = "00000033";
            /// <summary>
            /// 国際６４距離区分・時間帯・割引区分
            /// </summary>
            public const string FOREIGN_DISCOUNT= "00000034";
            /// <summary>
            /// 消費税区分
            /// </summary>
            public const string TAX = "00000050";
        }

        /// <summary>
        /// 各種ＮＴＴ指定コードテーブルの区分定数を表します。
        /// </summary>
        private class ToolCode
        {
            /// <summary>
            ///　ダイヤルイン税区分コード
            /// </summary>
            public const string DIALIN_TAX_KBN = "00000001";

            /// <summary>
            ///　利用会社コード
            /// </summary>
            public const string USED_COMPANY_KBN = "00000002";
        }

        /// <summary>
        /// 
        /// </summary>
        public DataImportModel()
        {
        }


        /// <summary>
        ///　読込対象事業所課ファイル結合対象となるファイル結合先とするフォルダが有効かどうかを行い、取込処理を行うかの結果を返します
        /// </summary>
        /// <param name="folderPath">マージ対象ファイルが格納されているフォルダパス</param>
        /// <param name="workFolderPath">実行時フォルダパス</param>
        /// <param name="margeFolder">結合フォルダ名</param>
        /// <param name="databaseName1">データベース名（MstDb）</param>
        /// <param name="databaseName2">データベース名（TranDb）</param>
        /// <param name="databaseName3">データベース名（WkDb）</param>
        /// <returns>取込チェックの結果</returns>
        public ImportCheckResult GetImportCheckResult(string folderPath, string workFolderPath
                                                      , string margeFolder, string databaseName1, string databaseName2, string databaseName3)
        {
            // Traces the folder and work-folder arguments; the finally block closes the trace on
            // every return path.
            Logger.TraceBeginMethod(GetType(), folderPath, workFolderPath);
            // Any exception not handled by the inner catches, such as an IOException rethrown
            // while merging, is logged and reported as DatabaseError.
            try
            {
                // The size check runs before anything touches the file system, so an oversized
                // database returns DatabaseSizeOver without clearing the merge folder. The three
                // checks short-circuit at the first database that is over.
                if (DatabaseOptimizer.GetInstance().IsExceedDatabaseSize(databaseName1)
                    || DatabaseOptimizer.GetInstance().IsExceedDatabaseSize(databaseName2)
                    || DatabaseOptimizer.GetInstance().IsExceedDatabaseSize(databaseName3))
                {
                    return ImportCheckResult.DatabaseSizeOver;
                }
                
                // Null, empty or all-whitespace input stops here with DataNothing. This guard also
                // keeps the Last() call on the next line from running on an empty string.
                if (string.IsNullOrWhiteSpace(folderPath))
                {
                    return ImportCheckResult.DataNothing;
                }

                // Strips one trailing backslash, for example "C:\data\" becomes "C:\data".
                // Path.GetDirectoryName returns folders without one, and the later string Replace
                // calls need the two forms to match.
                if (folderPath.Last() == '\\')
                {
                    folderPath = folderPath.Substring(0, folderPath.Length - 1);
                }
                

                // Stores the trimmed path so callers see the same value that the Replace calls
                // use.
                SelectedFolder = folderPath;
                // Work folder under the user's local application data folder. GetDownloadResult
                // derives the same folder from its own argument.
                workFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), workFolderPath);
                // The merge folder path ends with a backslash. GetSeparatedFileList and
                // SetBillingNoWithCsv substitute it for original folder paths when they build
                // paths inside it.
                defaultMargeFolder = Path.Combine(workFolder, margeFolder + "\\");

                //結合フォルダチェック
                var checkMargeResult = GetMargeCheckResult(folderPath);
                // Failing to empty the merge folder stops the check, because leftover merged files
                // from an earlier run could otherwise be read as current data.
                if (checkMargeResult != ImportCheckResult.Success)
                {
                    return checkMargeResult;
                }

                //読込対象ファイル一覧
                var fileList = MakeReadFileList(folderPath);
                // fileList holds every file in the selected folder and all its subfolders.
                // readFileInfos receives one BillingFile for each merged group and one for each
                // single file.
                var readFileInfos = new List<BillingFile>();

                //フォルダパスの有効性
                var checkFileResult = GetMargeFileResult(fileList, readFileInfos, folderPath);
                // Returns InvalidFileName or SeparatedFileIsNotEnough when split-file names or
                // counts do not line up. By this point the complete groups have already been
                // merged into the merge folder.
                if (checkFileResult != ImportCheckResult.Success)
                {
                    return checkFileResult;
                }
                // Drops entries whose FileName equals a code file name exactly, case included. The
                // case-insensitive match below separately picks up the code files for validation.
                RemoveCodeFiles(readFileInfos);

                try
                {
                    // SetMapNo reads file contents at fixed offsets. Short lines raise
                    // ArgumentOutOfRangeException, and bad numbers raise FormatException; both are
                    // reported as InvalidFormat rather than as a database error.
                    SetMapNo(readFileInfos);
                }
                catch (FormatException e)
                {
                    Logger.Warning("不正なフォーマットが読み込まれました。詳細：{0} \r\n スタックトレース {1} ", e.Message, e.StackTrace);
                    return ImportCheckResult.InvalidFormat;
                }
                catch (ArgumentOutOfRangeException e)
                {
                    Logger.Warning("不正なフォーマットが読み込まれました。詳細：{0} \r\n スタックトレース {1} ", e.Message, e.StackTrace);
                    return ImportCheckResult.InvalidFormat;
                }

                // A fresh list on each check, so results from an earlier call are discarded.
                billingDataFiles = new List<BillingFile>();
                foreach (var readFileInfo in readFileInfos)
                {
                    // Keeps only files that received a map number and are not code files. Files
                    // with MapNo still -1 are silently ignored rather than rejected.
                    if (readFileInfo.MapNo != MAPNO_UNDEFINED &&
                        !codeFileList.Contains(readFileInfo.FileName))
                    {
                        //請求データとして扱うファイルか確認
                        if (readFileInfo.IsCsv && !IsDataFile(readFileInfo))
                        {
                            continue;
                        }
                        // Only files that passed the map and data checks are length-checked, so a
                        // short name elsewhere in the folder does not fail the check.
                        if (readFileInfo.FileName.Length < MINIMAM_FILENAEME_LENGTH)
                        {
                            _lastReadFileName = readFileInfo.FileName;
                            Logger.Warning("ファイル名の長さが{0}以下であるため、{1}は有効なファイルではありません。",
                                           MINIMAM_FILENAEME_LENGTH, readFileInfo.FileName);
                            return ImportCheckResult.InvalidFileName;
                        }

                        billingDataFiles.Add(readFileInfo);
                    }
                }

                // Uppercases both sides so code files are found regardless of the case used in the
                // folder, for example "listfile2.TXT".
                var upperCodeFileNameList = codeFileList.Select((fn) => fn.ToUpper()).ToList();
                // Matches on the file name only, so code files found anywhere under the selected
                // folder, including subfolders, are picked up.
                var codeFileList1 = fileList.FindAll(r => upperCodeFileNameList.Contains(Path.GetFileName(r).ToUpper()));
                if (codeFileList1 != null && codeFileList1.Any())
                {
                    // CodeFileValidation copies these files into the work folder, works out which
                    // ones changed compared with the saved code set, and builds the entity lists
                    // for the changed ones.
                    var codeFileMarrginResult = CodeFileValidation(codeFileList1);
                    if (codeFileMarrginResult == CodeFileValidationResult.InvalidFormat)
                    {
                        // Any entity builder returning false ends the whole check, even when valid
                        // billing files are present.
                        Logger.Warning("コードファイルのフォーマットが不正です");
                        return ImportCheckResult.InvalidFormat;
                    }
                    else if (codeFileMarrginResult == CodeFileValidationResult.ImportedFile)
                    {
                        // ImportedFile means the list file showed no change compared with the
                        // saved copy and the database already holds code data, so the same code
                        // set would be imported twice.
                        Logger.Warning("既に最新のコード表が読み込まれております。");
                        return ImportCheckResult.ImportedCodeTableFile;
                    }
                }
                //コードマスタがあるか確認
                using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                           wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                           warekiConversionBaseYear,
                                                                           firstMonthOfFiscalYear))
                {
                    // A database without code master data can only proceed if this run supplies
                    // code files; masterFiles may also still hold files from an earlier
                    // GetDownloadResult.
                    if (!dataImportDataAccess.IsCodeMasterExist())
                    {
                        //コードマスタファイルなし
                        if (masterFiles == null || !masterFiles.Any())
                        {
                            return ImportCheckResult.CodeNothing;
                        }
                    }
                }
                //請求ファイルがあるか確認
                if (!billingDataFiles.Any())
                {
                    //請求ファイルなし
                    if (masterFiles == null || !masterFiles.Any())
                    {
                        return ImportCheckResult.DataNothing;
                    }
                }

                //請求ファイルから基本情報取得
                try
                {
                    // Fills company code, billing year-month, billing group and billing number on
                    // each file. Parse and Substring failures on malformed content again map to
                    // InvalidFormat.
                    SetBillingInfo(billingDataFiles);
                }
                catch (FormatException e)
                {
                    Logger.Warning("不正なフォーマットが読み込まれました。詳細：{0} \r\n スタックトレース {1} ", e.Message, e.StackTrace);
                    return ImportCheckResult.InvalidFormat;
                }
                catch (ArgumentOutOfRangeException e)
                {
                    Logger.Warning("不正なフォーマットが読み込まれました。詳細：{0} \r\n スタックトレース {1} ", e.Message, e.StackTrace);
                    return ImportCheckResult.InvalidFormat;
                }

                //請求ファイル重複チェック
                using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                           wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                           warekiConversionBaseYear,
                                                                           firstMonthOfFiscalYear))
                {
                    // One data-access instance serves every file, and the first problem found
                    // stops the loop.
                    foreach (var billingFile in billingDataFiles)
                    {
                        // A file whose billing number or year-month could not be read is reported
                        // with its path, so the caller can name it through LastReadFileName.
                        if (string.IsNullOrEmpty(billingFile.BillingNo) || string.IsNullOrEmpty(billingFile.BillingYearMonth))
                        {
                            _lastReadFileName = billingFile.FilePath;
                            return ImportCheckResult.InvalidFormat;
                        }
                        // A file already recorded in the database returns Duplicate and blocks the
                        // whole batch.
                        if (dataImportDataAccess.IsAllreadyExists(billingFile))
                        {
                            Logger.Warning("ファイル名：{0}は既に取り込まれています。",billingFile.FilePath);
                            return ImportCheckResult.Duplicate;
                        }
                    }
                }
                //形式、ファイル名が適切か確認。
                if (!IsValidFileNames())
                {
                    return ImportCheckResult.InvalidFileName;
                }

                //課情報チェック
                if (!IsExistCopiedSection())
                {
                    return ImportCheckResult.SectionNotFound;
                }

                // Reached only when every check above passed; billingDataFiles and masterFiles now
                // hold what ImportLocalFile and UpdateCode will use.
                return ImportCheckResult.Success;
            }
            catch (Exception e)
            {
                // Exceptions from file IO, merging and data access all end up here and are
                // reported as DatabaseError.
                Logger.Error(e.ToFormattedMessage());
                return ImportCheckResult.DatabaseError;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// データベース上にコードマスタのデータが存在しているかどうかを表す値を返します。
        /// </summary>
        /// <returns>
        /// true : 存在している
        /// false: 存在していない
        /// </returns>
        /// <remarks>method IsExistCodeDataInDb</remarks>
        public bool IsExistCodeDataInDb()
        {
            // A new data-access instance per call; the connection strings must already be set by
            // SetDefaultParameter.
            using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                       wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                       warekiConversionBaseYear,
                                                                       firstMonthOfFiscalYear))
            {
                try
                {
                    // GetCodeTableFileListForUpdate calls this method, so a failed database query
                    // makes every listed code file count as changed.
                    return dataImportDataAccess.IsCodeMasterExist();
                }
                catch (Exception e)
                {
                    // Errors are logged and reported as "no code data" instead of being thrown.
                    Logger.Error(e.ToFormattedMessage());
                    return false;
                }
            }
        }

        /// <summary>
        /// 事業所課データ取込処理とコードマスタをインポートし更新結果で返します。
        /// </summary>
        /// <returns>インポートの結果</returns>
        /// <remarks>method ImportLocalFile</remarks>
        public ImportResult ImportLocalFile(string seikyuUtiwakeWithIPOPS,string gijiUtiwakeWithIPOPS)
        {
            // The trace begins inside the try, so the finally block closes it even when building
            // the data-access object throws.
            try
            {
                Logger.TraceBeginMethod(GetType());
                using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                           wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                           warekiConversionBaseYear,
                                                                           firstMonthOfFiscalYear))
                {
                    // Hands the prepared billing file list and the two code strings to the
                    // data-access layer, which returns the import result.
                    return dataImportDataAccess.ImportData(billingDataFiles,seikyuUtiwakeWithIPOPS,gijiUtiwakeWithIPOPS);
                }
            }
            catch (Exception e)
            {
                // Any exception during import is logged and reported as TransactionFail.
                Logger.Error(e.ToFormattedMessage());
                return ImportResult.TransactionFail;
            }
            finally
            {
                // Runs on success and on failure, so a second import needs a new
                // GetImportCheckResult call to rebuild the file lists.
                this.billingDataFiles.Clear();
                if (this.masterFiles != null)
                {
                    // masterFiles can be null when no code files were ever loaded, hence the
                    // guard.
                    this.masterFiles.Clear();
                }
                // Clears the months recorded by IsExistCopiedSection so the next check starts with
                // an empty list.
                copiedBillingYearMonthList.Clear();
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 請求ファイル情報が１つ以上あるかどうかを取得します。
        /// true: ある
        /// false: ない
        /// </summary>
        /// <returns>
        /// 請求ファイル情報が１つ以上あるかを返します
        /// </returns>
        /// <remarks>method IsExistBillingFiles</remarks>
        public bool IsExistBillingFiles()
        {
            // False both before any check has run (null list) and after ImportLocalFile or
            // ClearBillingFiles has emptied it.
            return billingDataFiles != null && billingDataFiles.Any();
        }

        /// <summary>
        /// 請求ファイル群を捨てます。
        /// </summary>
        /// <remarks>method ClearBillingFiles</remarks>
        public void ClearBillingFiles()
        {
            // Leaves the field null if no check has run yet.
            if (billingDataFiles != null)
            {
                billingDataFiles.Clear();
            }
        }

        /// <summary>
        /// コードファイル情報が１つ以上あるかどうかを取得します。
        /// true: ある
        /// false: ない
        /// </summary>
        /// <returns>
        /// コードファイル情報が１つ以上あるかを返します
        /// </returns>
        /// <remarks>method IsExistCodeFiles</remarks>
        public bool IsExistCodeFiles()
        {
            // masterFiles is set by GetDownloadResult or by CodeFileValidation, and emptied after
            // UpdateCode and ImportLocalFile.
            return masterFiles != null && masterFiles.Any();
        }

        /// <summary>
        /// コードファイル群を捨てます。
        /// </summary>
        /// <remarks>method ClearCodeFiless</remarks>
        public void ClearCodeFiless()
        {
            // Empties the list without discarding the entity lists that were built from it.
            if (masterFiles != null)
            {
                masterFiles.Clear();
            }
        }

        /// <summary>
        /// 請求ファイルとコードファイルを含むファイル名のリストより、コードファイルを取り除きます
        /// </summary>
        /// <param name="listIncludeBillingFilesAndCodeFiles">請求ファイル群とコードマスタファイル群を含むファイルパスのリスト</param>
        private void RemoveCodeFiles(List<BillingFile> listIncludeBillingFilesAndCodeFiles)
        {
            // The incoming list is changed in place; GetImportCheckResult keeps working on it
            // afterwards.
            Logger.TraceBeginMethod(GetType());
            
            // Matches are gathered first and removed afterwards, because removing from a List
            // while a foreach walks it throws InvalidOperationException.
            var codeFileDic = new List<BillingFile>();
            
            foreach (var fileInfo in listIncludeBillingFilesAndCodeFiles)
            {
                // An exact, case-sensitive comparison of the bare file name against the nine code
                // file names.
                if (codeFileList.Any(c => c == fileInfo.FileName))
                {
                    codeFileDic.Add(fileInfo);
                }
            }

            // Remove takes out the first reference-equal entry for each match.
            codeFileDic.ForEach((r) =>
            {
                listIncludeBillingFilesAndCodeFiles.Remove(r);
            });
            // The list now holds only billing candidates, in their original order.
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// ファイル名が請求データファイルとして問題ないかをチェックします。
        /// 
        /// </summary>
        /// <returns>問題ない場合はtrue、問題ある場合はfalse</returns>
        /// <remarks>method IsValidFileNames</remarks>
        private bool IsValidFileNames()
        {
            // Walks the public property, so this runs on the list produced by the current check.
            foreach (var readFile in BillingDataFiles)
            {
                // Fixed-length files have no name-suffix rule here and always pass.
                if (readFile.IsCsv)
                {
                    // The check is on the name without its extension, so for "ABCDR3.csv" the
                    // suffix tested is "R3".
                    var fileNameWithOutExtention = Path.GetFileNameWithoutExtension(readFile.FileName);
                    // Set before the checks so that, on a false return, LastReadFileName names the
                    // offending file.
                    _lastReadFileName = readFile.FilePath;
                    
                    // Each map number has its own set of allowed two-character suffixes; maps not
                    // listed here pass without a check.
                    if (readFile.MapNo == 2
                        && !CheckFileNameWithMapNo2(fileNameWithOutExtention))
                    {
                        return false;
                    }

                    if (readFile.MapNo == 6
                        && !CheckFileNameWithMapNo6(fileNameWithOutExtention))
                    {
                        return false;
                    }

                    if (readFile.MapNo == 8
                        && !CheckFileNameWithMapNo8(fileNameWithOutExtention))
                    {
                        return false;
                    }

                    if (readFile.MapNo == 19
                        && !CheckFileNameWithMapNo19(fileNameWithOutExtention))
                    {
                        return false;
                    }

                    if (readFile.MapNo == 21
                        && !CheckFileNameWithMapNo21(fileNameWithOutExtention))
                    {
                        return false;
                    }
                }
            }
            // True also when the list is empty or holds no CSV files.
            return true;
        }

        /// <summary>
        /// MapNo2の請求データファイルとして問題ないかをチェックします。
        /// </summary>
        /// <param name="fileNameWithOutExtention">拡張子を取り除いたファイル名</param>
        /// <returns>問題ない場合はtrue、問題ある場合はfalse</returns>
        private bool CheckFileNameWithMapNo2(string fileNameWithOutExtention)
        {
            // Takes the last two characters and uppercases them, so "abcdr3" yields "R3".
            var replacedFileName =
                fileNameWithOutExtention
                .Substring(fileNameWithOutExtention.Count() - 2, 2).ToUpper();
            // Map 2 accepts only F3, R3 or K3.
            return new[] {"F3", "R3", "K3"}.Contains(replacedFileName);
        }

        /// <summary>
        /// MapNo6の請求データファイルとして問題ないかをチェックします。
        /// </summary>
        /// <param name="fileNameWithOutExtention">拡張子を取り除いたファイル名</param>
        /// <returns>問題ない場合はtrue、問題ある場合はfalse</returns>
        private bool CheckFileNameWithMapNo6(string fileNameWithOutExtention)
        {
            // Numeric suffixes; ToUpper has no effect on digits.
            var replacedFileName =
                fileNameWithOutExtention
                .Substring(fileNameWithOutExtention.Count() - 2, 2).ToUpper();
            // Map 6 accepts only 12 or 13, the same pair that IsDataFile accepts for this map.
            return new[] {"12", "13"}.Contains(replacedFileName);
        }

        /// <summary>
        /// MapNo8の請求データファイルとして問題ないかをチェックします。
        /// </summary>
        /// <param name="fileNameWithOutExtention">拡張子を取り除いたファイル名</param>
        /// <returns>問題ない場合はtrue、問題ある場合はfalse</returns>
        private bool CheckFileNameWithMapNo8(string fileNameWithOutExtention)
        {
            // Last two characters, uppercased.
            var replacedFileName = fileNameWithOutExtention
                .Substring(fileNameWithOutExtention.Count() - 2, 2).ToUpper();
            // Map 8 accepts F3, R3 or W3.
            return new[] {"F3", "R3","W3"}.Contains(replacedFileName);
        }

        /// <summary>
        /// MapNo19の請求データファイルとして問題ないかをチェックします。
        /// </summary>
        /// <param name="fileNameWithOutExtention">拡張子を取り除いたファイル名</param>
        /// <returns>問題ない場合はtrue、問題ある場合はfalse</returns>
        private bool CheckFileNameWithMapNo19(string fileNameWithOutExtention)
        {
            // Last two characters, uppercased.
            var replacedFileName = fileNameWithOutExtention
                .Substring(fileNameWithOutExtention.Count() - 2, 2).ToUpper();
            // Map 19 accepts F3, R3, M3 or W3.
            return new[] {"F3", "R3", "M3", "W3"}.Contains(replacedFileName);
        }

        /// <summary>
        /// MapNo21の請求データファイルとして問題ないかをチェックします。
        /// </summary>
        /// <param name="fileNameWithOutExtention">拡張子を取り除いたファイル名</param>
        /// <returns>問題ない場合はtrue、問題ある場合はfalse</returns>
        private bool CheckFileNameWithMapNo21(string fileNameWithOutExtention)
        {
            // Last two characters, uppercased.
            var replacedFileName = fileNameWithOutExtention
                .Substring(fileNameWithOutExtention.Count() - 2, 2).ToUpper();
            // Map 21 uses the same four suffixes as map 19.
            return new[] {"F3", "R3", "M3", "W3"}.Contains(replacedFileName);
        }
        /// <summary>
        /// 今回の事業所課データ取込に対象年月の課情報または、対象年月のコピー元となるべき先月より過去の年月の課情報が存在していることを検証した結果を返します。
        /// </summary>
        /// <returns>対象年月と、コピー元となるべき年月の事業所課情報が歯抜けの場合は、false</returns>
        public bool IsExistCopiedSection()
        {
            // Public, but it depends on billingDataFiles having been filled by
            // GetImportCheckResult.
            Logger.TraceBeginMethod(GetType());
            // Collects files whose month has no section data in the database and no earlier month
            // to copy from.
            var missCopiedFiles = new List<BillingFile>();
            foreach (var billingDataFile in billingDataFiles)
            {
                // A new data-access instance for each file, disposed after the two queries.
                using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                           wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                           warekiConversionBaseYear,
                                                                           firstMonthOfFiscalYear))
                {
                    // A file passes when its own month already has sections, or when
                    // IsExistSectionInPreviousMonth finds one to copy from; the second query runs
                    // only if the first is false.
                    if (dataImportDataAccess.IsExistSection(billingDataFile) ||
                        dataImportDataAccess.IsExistSectionInPreviousMonth(billingDataFile))
                    {
                        continue;
                    }
                    else
                    {
                        // These files decide which months the caller must ask the user about.
                        missCopiedFiles.Add(billingDataFile);
                    }
                }
            }

            // Turns the failing files into the list of months where a copy source has to be
            // chosen.
            CreateCopiedBillingYearMonthList(missCopiedFiles);

            Logger.TraceEndMethod(GetType());
            // True only when every billing file has a usable section.
            return !missCopiedFiles.Any();
        }
        
        private void CreateCopiedBillingYearMonthList(List<BillingFile> billingFiles)
        {
            // Logs the list as a single argument by wrapping it in an object array.
            Logger.TraceBeginMethod(GetType(), new object[]{ billingFiles });
            // Holds the file from the previous loop pass, so each month is compared with the one
            // before it in sorted order.
            var previousBillingFile = (BillingFile)null;
            // Sorting by the numeric value of "yyyyMM" puts months in calendar order, for example
            // 202011 before 202101. A non-numeric value throws FormatException here.
            foreach (var item in from b in billingFiles
                                 orderby int.Parse(b.BillingYearMonth) ascending
                                 select b)
            {
                // The first sorted month is always recorded when the shared list starts out empty.
                if (CopiedBillingYearMonthList.Count == 0)
                {
                    copiedBillingYearMonthList.Add(item.BillingYearMonth);
                    previousBillingFile = item;
                    continue;
                }

                // The numeric difference between consecutive yyyyMM values: 202012 to 202101 gives
                // 89, and 202011 to 202012 gives 1.
                var monthDifference = int.Parse(item.BillingYearMonth) - int.Parse(previousBillingFile.BillingYearMonth);
                var yearBoundaryMonthDifference = 89;     //翌月（年をまたぐ場合は差が89）の場合は、さかのぼっているとはみなさない
                // A month that directly follows the previous one is skipped. For example, 202011,
                // 202012, 202101 and 202104 give the list [202011, 202104], because only the jump
                // to 202104 (a difference of 3) counts as a gap.
                if (new[] { 1, yearBoundaryMonthDifference }.Contains(monthDifference)) { }
                else if (!copiedBillingYearMonthList.Contains(item.BillingYearMonth))
                {
                    copiedBillingYearMonthList.Add(item.BillingYearMonth);
                }
                // The comparison always uses the immediately preceding sorted file, even when that
                // month was itself skipped.
                previousBillingFile = item;
            }
            Logger.TraceEndMethod(GetType());
        }
        /// <summary>
        /// データベースより、請求ファイルが取り込まれたことのある年月の一覧を取得します。
        /// </summary>
        /// <returns>データベースより、請求ファイルが取り込まれたことのある年月を含むリスト</returns>
        public List<string> GetCopiedYearMonthList()
        {
            // Uses the connection settings from SetDefaultParameter; the caller gets display
            // strings, not raw month values.
            Logger.TraceBeginMethod(GetType());
            // Assigned inside the using block, so the list outlives the data-access object.
            List<string> copiedYearMonthList = null;
            using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                       wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                       warekiConversionBaseYear,
                                                                       firstMonthOfFiscalYear))
            {
                // The months that already have section data, as 6-character "yyyyMM" strings.
                copiedYearMonthList = dataImportDataAccess.GetSectionExistMonthList();
                // Reverses the order returned by the data-access layer before formatting.
                copiedYearMonthList.Reverse();
            }

            // Formats each entry in place, for example "202104" becomes "2021年04月"; each value
            // must be at least 6 characters long.
            for (var i = 0; i < copiedYearMonthList.Count; i++)
            {
                var elem = copiedYearMonthList[i];
                copiedYearMonthList[i] = string.Format("{0}年{1}月", elem.Substring(0, 4), elem.Substring(4, 2));
            }

            // The fixed initial-section option always goes last, after every real month.
            copiedYearMonthList.Add(EARLY_SECTION_NAME);
            Logger.TraceEndMethod(GetType());
            return copiedYearMonthList;
        }

        /// <summary>
        /// 選択した年月の事業所課情報を、コピー元の年月から取り込みます
        /// </summary>
        /// <param name="yearMonth">取り込もうとする年月</param>
        /// <param name="copiedYearMonth">コピー元となる年月</param>
        public void CopySelectedSectionInfo(string yearMonth, string copiedYearMonth)
        {
            // Expects copiedYearMonth to be one of the display strings returned by
            // GetCopiedYearMonthList.
            Logger.TraceBeginMethod(GetType(), yearMonth, copiedYearMonth);
            using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                       wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                       warekiConversionBaseYear,
                                                                       firstMonthOfFiscalYear))
            {
                // Choosing the initial-section entry creates unassigned sections for the month
                // instead of copying from another month.
                if (copiedYearMonth == EARLY_SECTION_NAME)
                {
                    dataImportDataAccess.CreateNotAssignedSection(yearMonth);
                }
                else
                {
                    // Turns the display form back into "yyyyMM" by removing the two-byte 年 and 月
                    // characters, so "2021年04月" becomes "202104".
                    dataImportDataAccess.CopySection(yearMonth, Remove2ByteCharacter(copiedYearMonth));
                }
            }
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 事業所課コード情報をダウンロードするサイトや、テーブルテーブルのファイル情報に更新があるものを確認する時に必要な情報を初期化します
        /// </summary>
        /// <param name="DownLoadUrl1"> ダウンロードサーバーＵＲＬ１</param>
        /// <param name="DownLoadUrl2"> ダウンロードサーバーＵＲＬ２</param>
        /// <param name="DownLoadUrl3"> ダウンロードサーバーＵＲＬ３</param>
        /// <param name="warekiConversionBaseYear"> 和暦変換基準年</param>
        /// <param name="firstMonthOfFiscalYear"> 会計年度初月</param>
        /// <param name="trandbConnectionString"> TranDBConnectionString</param>
        /// <param name="wkdbConnectionString"> WkDBConnectionString</param>
        /// <param name="mstdbConnectionString"> MstDBConnectionString</param>
        /// <param name="tran3dbConnectionString"> Tran3DBConnectionString</param>
        public void SetDefaultParameter(string DownLoadUrl1, string DownLoadUrl2, string DownLoadUrl3,
                                         int warekiConversionBaseYear, int firstMonthOfFiscalYear,
                                         string trandbConnectionString , string wkdbConnectionString ,
                                         string mstdbConnectionString, string tran3dbConnectionString)
        {
            // Adds the three URLs in order; GetDownloadResult tries them one after another.
            this.downloadSiteList.Add(DownLoadUrl1);
            this.downloadSiteList.Add(DownLoadUrl2);
            this.downloadSiteList.Add(DownLoadUrl3);
            // The base year used by GetWarekiConversionYear and passed to every data-access
            // instance.
            this.warekiConversionBaseYear = warekiConversionBaseYear;
            this.firstMonthOfFiscalYear = firstMonthOfFiscalYear;
            // Every connection string is stored as given; the other methods build their
            // data-access objects from these four values.
            this.trandbConnectionString = trandbConnectionString;
            this.wkdbConnectionString = wkdbConnectionString;
            this.mstdbConnectionString = mstdbConnectionString;
            this.tran3dbConnectionString = tran3dbConnectionString;
        }

        /// <summary>
        /// 2バイト文字を除いて文字列を返します
        /// </summary>
        /// <param name="srcString">１バイト文字と２バイト文字が混在した文字列</param>
        /// <returns>１バイト文字のみの文字列</returns>
        private string Remove2ByteCharacter(string srcString)
        {
            // Rebuilds the string one character at a time.
            Logger.TraceBeginMethod(GetType());
            // Empty input gives an empty result.
            var result = "";
            foreach (var c in srcString)
            {
                // Keeps only characters that take one byte in Shift_JIS, which drops full-width
                // characters such as 年 and 月.
                if (billingDataEncoding.GetByteCount(c.ToString()) == 1) { result += c.ToString(); }
            }
            Logger.TraceEndMethod(GetType());
            // For "2021年04月" the result is "202104".
            return result;
        }

        /// <summary>
        /// コード表をダウンロードしてエンティティを作成し、その結果を返します。
        /// </summary>
        /// <param name="workFolderName">作業用フォルダ名</param>
        /// <returns>ダウンロードの結果</returns>
        public DownloadResult GetDownloadResult(string workFolderName)
        {
            // Has no catch, so IO errors such as a failed directory creation reach the caller;
            // only WebException is turned into a result code, inside DownLoadFile.
            Logger.TraceBeginMethod(GetType(), workFolderName);
            try
            {
                // Uses the same local application data base as GetImportCheckResult, so both share
                // a work folder when given the same name.
                workFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                          workFolderName);
                // These four flags are overwritten on each site attempt; after the loop they
                // describe the last site tried.
                var hasDownloaded = false;
                var downLoadSucceeded = false;
                var hasUpdated = false;
                var codeDataUpdateSucceeded = false;

                // Stays Undefind unless a site succeeds completely.
                var result = DownloadResult.Undefind;
                // Sites are tried in order, and the loop stops at the first one that downloads,
                // finds an update and builds entities without error.
                foreach (var DownLoadUrl in downloadSiteList)
                {
                    // Downloads all nine code files into the work folder, stopping at the first
                    // failure.
                    var downloadResult = DownloadFiles(DownLoadUrl);
                    // False only when the site could not be reached at all.
                    hasDownloaded = (downloadResult != DownloadResult.CanNotAccess)
                        ? true
                        : false;
                    // False only when the site was reached but a file failed. A CanNotAccess
                    // result leaves this true, so the access error is the one reported.
                    downLoadSucceeded = (downloadResult != DownloadResult.CanNotDownLoad)
                        ? true
                        : false;
                    // Recomputed on each pass from whatever files are now in the work folder,
                    // which can include files kept from an earlier attempt.
                    masterFiles = GetCodeTableFileListForUpdate();
                    // Null or empty both mean that no listed code file differs from the saved set.
                    hasUpdated = (masterFiles != null && masterFiles.Any())
                        ? true
                        : false;
                    
                    if (hasUpdated)
                    {
                        // Only assigned when an update was found; otherwise it keeps the value
                        // from an earlier site.
                        codeDataUpdateSucceeded = CreateEntities();
                    }
                    // All three conditions must hold for the same pass before the loop stops with
                    // Success.
                    if (hasDownloaded && downLoadSucceeded && codeDataUpdateSucceeded)
                    {
                        result = DownloadResult.Success;
                        break;
                    }
                }
                // The checks after the loop go from the most basic failure to the least, so the
                // first unmet step is the one reported. An empty site list leaves every flag false
                // and returns CanNotAccess.
                if (!hasDownloaded) { return DownloadResult.CanNotAccess; }
                
                if (!downLoadSucceeded){ return DownloadResult.CanNotDownLoad;}

                // NothingUpdate means the files were downloaded but the list file showed nothing
                // new compared with the saved code set.
                if (!hasUpdated) { return DownloadResult.NothingUpdate; }

                // Entity building failed on the changed files.
                if (!codeDataUpdateSucceeded) { return DownloadResult.InvalidFormat; }

                // Only reachable when the last pass set every flag, which is the pass that set
                // result to Success and stopped the loop.
                return result;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイルをダウンロードします。
        /// </summary>
        /// <param name="siteUrl">ダウンロードするサイトのURL</param>
        /// <returns>ダウンロードの結果</returns>
        private DownloadResult DownloadFiles(string siteUrl)
        {
            // The site URL is joined to each file name by plain string concatenation, so it must
            // already end with a separator.
            Logger.TraceBeginMethod(GetType(), siteUrl);
            try
            {
                // Creates the work folder on first use; CreateDirectory also creates any missing
                // parent folders.
                if (!Directory.Exists(workFolder)){
                    Directory.CreateDirectory(workFolder);
                }
                // Each file is saved under its own name in the work folder, overwriting the copy
                // from any earlier attempt.
                Func<string, DownloadResult> downLoadFileFunc = (fileName) => DownLoadFile(siteUrl + fileName, Path.Combine(workFolder, fileName));
                // Downloads in the order of codeFileList, starting with LISTFILE2.txt.
                foreach (var codeFileName in codeFileList)
                {
                    var dataDownloadResul = downLoadFileFunc(codeFileName);
                    // Returns the first failure at once, so later files keep whatever copy the
                    // work folder already had.
                    if (dataDownloadResul != DownloadResult.Success) { return dataDownloadResul; }
                }
                return DownloadResult.Success;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイルをダウンロードします。
        /// </summary>
        /// <param name="fileUrl">ダウンロードするファイルのURL</param>
        /// <param name="downloadFilePath">保存先のファイルパス</param>
        /// <returns>ダウンロードの結果</returns>
        private DownloadResult DownLoadFile(string fileUrl, string downloadFilePath)
        {
            // Traces both the source URL and the target path.
            Logger.TraceBeginMethod(GetType(), fileUrl, downloadFilePath);
            try
            {
                // A new WebClient for each file, disposed right after the download.
                using (var wc = new WebClient())
                {
                    wc.DownloadFile(fileUrl, downloadFilePath);
                }

                // Success only when DownloadFile returns without throwing.
                return DownloadResult.Success;
            }
            catch (WebException e)
            {
                // Any WebException is logged before it is classified.
                Logger.Error(e.ToFormattedMessage());
                // DNS and connection failures count as the site being unreachable.
                if (e.Status == WebExceptionStatus.NameResolutionFailure ||
                    e.Status == WebExceptionStatus.ConnectFailure)
                {
                    return DownloadResult.CanNotAccess;
                }
                else
                {
                    // Other web errors, such as an HTTP error status or a timeout, count as a
                    // failed download from a site that was reached. Exceptions other than
                    // WebException are not caught here.
                    return DownloadResult.CanNotDownLoad;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// データベースに登録されている情報とファイルを比較し読み込むコードファイルを抽出し返します。
        /// </summary>
        /// <returns>読み込むコード情報</returns>
        /// <remarks>method GetCodeTableFileListForUpdate</remarks>
        private List<MasterFileInfo> GetCodeTableFileListForUpdate()
        {
            // Returns null when there is no usable list file, and otherwise the entries that need
            // reloading, which may be an empty list.
            Logger.TraceBeginMethod(GetType());
            try
            {
                //作業フォルダの「LISTFILE2.txt」からコード表の更新年月日を読み込む
                var codeTableFileListFromWeb = ParseLISTFILE(Path.Combine(workFolder, "LISTFILE2.txt"));
                // A missing or empty LISTFILE2.txt in the work folder gives null, which callers
                // treat as nothing to update.
                if (!codeTableFileListFromWeb.Any()) {
                    return null;
                }
                // The copy saved by UpdateCode after the last successful code import; it is absent
                // before the first import.
                var codeTableFileListInLastTime = ParseLISTFILE(Path.Combine(workFolder, CODE_SAVE_FOLDER_NAME, "LISTFILE2.txt"));
                // A failed database query counts as "no data" here, so every listed file is then
                // reloaded.
                var isDataExistInDatabase = IsExistCodeDataInDb();

                //前回のコード表リストが存在しない、データベースに登録されていない、もしくは、
                //前回のコード表リストに同じファイル名・更新日時の項目がない場合は、コードを更新する。
                var updateCodeFileList = new List<MasterFileInfo>();
                // Selects every entry when there is no saved list or no code data. Otherwise it
                // selects only entries with no saved row matching name, date and time exactly; for
                // example, a saved "Utiwake.txt" dated one day earlier makes the new "Utiwake.txt"
                // count as changed.
                updateCodeFileList.AddRange(codeTableFileListFromWeb.Where(item =>
                                                !codeTableFileListInLastTime.Any() ||
                                                !isDataExistInDatabase ||
                                                !codeTableFileListInLastTime.Any(
                                                                                 o =>
                                                                                 o.FileName == item.FileName &&
                                                                                 o.UpdateDateYYYYMMDD ==
                                                                                 item.UpdateDateYYYYMMDD &&
                                                                                 o.UpdateTimeHHMISS ==
                                                                                 item.UpdateTimeHHMISS)));
                // The result holds only names taken from LISTFILE2.txt, and CreateEntities parses
                // a file only if its name appears here.
                return updateCodeFileList;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// リストファイルの情報を解釈し、コード情報一覧を返します
        /// </summary>
        /// <param name="filePath">リストファイルのパス</param>
        /// <returns>コード情報一覧</returns>
        private List<MasterFileInfo> ParseLISTFILE(string filePath)
        {
            // Used for both the downloaded and the saved list file.
            Logger.TraceBeginMethod(GetType(), filePath);
            try
            {
                var workBookerList = new List<MasterFileInfo>();
                // A missing file gives an empty list instead of an exception, which
                // GetCodeTableFileListForUpdate reads as "no list".
                if (!File.Exists(filePath))
                {
                    return workBookerList;
                }
                using (var csvReader = new CsvReader(filePath))
                {
                    // Reads every row; the first three fields of each row are file name, date and
                    // time.
                    while (csvReader.Peek() != -1)
                    {
                        var lineValues = csvReader.ReadLine();
                        // Fields are trimmed so padding spaces do not break the exact comparison
                        // against the saved list.
                        var rowItem = new MasterFileInfo
                                      {
                                          FileName = lineValues[0].Trim(),
                                          UpdateDateYYYYMMDD = lineValues[1].Trim(),
                                          UpdateTimeHHMISS = lineValues[2].Trim()
                                      };
                        workBookerList.Add(rowItem);
                    }
                }
                // Rows keep their file order.
                return workBookerList;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// コードマスタファイルの情報からエンティティを作成し、作成成功可否を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool CreateEntities()
        {
            // Works only on files listed in masterFiles, so unchanged tables keep their earlier
            // entity lists.
            Logger.TraceBeginMethod(GetType());

            try
            {
                //更新対象のコードファイルのみエンティティを作成する
                var tables = new List<bool>();
                //種目テーブル
                if (masterFiles.Any(m => m.FileName == MasterFileName.MB_SHUMOOKU))
                {
                    tables.Add(Create_ドコモテーブル_Entities());
                }
                //コードテーブル
                if (masterFiles.Any(m => m.FileName == MasterFileName.CALTEVEX_CODE))
                {
                    tables.Add(Create_各種コードM_Entities());
                }
                //コードテーブル
                if (masterFiles.Any(m => m.FileName == MasterFileName.TOOL_CODE))
                {
                    tables.Add(Create_ダイヤルイン税区分コードＭ_利用会社コードＭ_Entities());
                }
                //内訳テーブル
                if (masterFiles.Any(m => m.FileName == MasterFileName.UTIWAKE))
                {
                    tables.Add(Create_内訳コード１Ｍ_Entities());
                }
                //請求内訳分類テーブル
                if (masterFiles.Any(m => m.FileName == MasterFileName.UTIWAKE_BUNRUI))
                {
                    // Builds three lists from one file in a single pass.
                    tables.Add(Create_請求内訳分類外部情報Ｄ_請求分類名称Ｍ_請求小分類名称マスタ_Entities());
                }//内訳テーブル２
                if (masterFiles.Any(m => m.FileName == MasterFileName.UTIWAKE２))
                {
                    tables.Add(Create_内訳コード２Ｍ_Entities());
                }

                //費用明細書き出し用CASFURIWAKEコードの情報
                if (masterFiles.Any(m => m.FileName == MasterFileName.CAS_FURIWAKE))
                {
                    tables.Add(CreateCasFuriwakeItems());
                }

                // True when every builder that ran succeeded, and also when none ran. Exceptions
                // thrown by a builder, such as a decimal.Parse FormatException, are not caught
                // here.
                return tables.All(r => r);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 種目テーブルより"ドコモテーブル"のエンティティを作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool Create_ドコモテーブル_Entities()
        {
            // Every row gets update counter 1.
            var kosinCount = 1;
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Replaced on each call, so an earlier build is discarded even if this one fails
                // partway.
                ドコモテーブル = new List<ドコモテーブルＭ>();

                // Reads from the work folder, where the download or CodeFileValidation put the
                // file.
                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.MB_SHUMOOKU)))
                {
                    // Used only to skip the first row as a header.
                    var lineCount = 0;
                    while (csvReader.Peek() != -1)
                    {
                        var values = csvReader.ReadLine();
                        // The column check runs before the header skip, so the header row also
                        // needs at least three fields.
                        if (values.Count < 3)
                        {
                            Logger.Warning("{0}のフォーマットが不正です", MasterFileName.MB_SHUMOOKU);
                            return false;
                        }

                        // Rows after the first become entities with item code, name and tax
                        // category from the first three fields.
                        if (lineCount != 0)
                        {
                            var entity = new ドコモテーブルＭ
                                         {
                                             種目コード = values[0],
                                             種目名 = values[1],
                                             税区分 = values[2],
                                             更新日時 = DateTime.Now,
                                             更新ユーザＩＤ = null,
                                             更新業務ＩＤ = "S20",
                                             更新カウンタ = kosinCount,
                                         };
                            ドコモテーブル.Add(entity);
                        }
                        lineCount++;
                    }
                }

                // A closing row with item code "ZZZ" and a blank tax category is always added
                // after the file's rows.
                var dummy = new ドコモテーブルＭ
                            {
                                種目コード = "ZZZ",
                                種目名 = null,
                                税区分 = " ",
                                更新日時 = DateTime.Now,
                                更新ユーザＩＤ = null,
                                更新業務ＩＤ = "S20",
                                更新カウンタ = kosinCount,
                            };
                ドコモテーブル.Add(dummy);
                // False is returned only by the column check; read errors and other exceptions
                // propagate.
                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 各種ＮＴＴ指定コードテーブルの"各種コードＭ"のためのエンティティを作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool Create_各種コードM_Entities()
        {
            // Update counter 1 for every row.
            var kosinCount = 1;
            Logger.TraceBeginMethod(GetType());

            try
            {
                // Rebuilt from scratch on each call.
                各種コードm = new List<各種コードＭ>();

                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.CALTEVEX_CODE)))
                {
                    // The current section's table code. Rows before the first header row get an
                    // empty code.
                    string tableKbnCode = "";
                    while (csvReader.Peek() != -1)
                    {
                        var colums = csvReader.ReadLine();

                        // A single-field row is a section header; its first 8 characters become
                        // the table code, so "00000001 ..." selects the prefecture section. A
                        // header shorter than 8 characters throws ArgumentOutOfRangeException.
                        if (colums.Count == 1)
                        {
                            tableKbnCode = colums[0].Substring(0, CaltevexTableCode.PRFECTURE.Length);
                            continue;
                        }

                        // Adds up the Shift_JIS byte length of all fields in the row; a data row
                        // under 8 bytes in total fails the whole file.
                        if (colums.Sum((i) => billingDataEncoding.GetByteCount(i)) < CaltevexTableCode.PRFECTURE.Length)
                        {
                            Logger.Warning("不正なフォーマットです。９バイトより小さい行が存在します");
                            return false;
                        }

                        // The base entity. Name fields start empty, so sections that fill fewer
                        // names still store empty strings rather than null.
                        var jouhou = new 各種コードＭ
                                     {
                                         テーブル区分コード = tableKbnCode,
                                         コード名称１ = string.Empty,
                                         コード名称２ = string.Empty,
                                         コード名称３ = string.Empty,
                                         更新日時 = DateTime.Now,
                                         更新ユーザＩＤ = null,
                                         更新業務ＩＤ = "S20",
                                         更新カウンタ = kosinCount,
                                     };

                        // Each section fills code and names from its own columns. An unknown table
                        // code adds the row with only its table code and empty names.
                        switch (tableKbnCode)
                        {
                            case CaltevexTableCode.PRFECTURE:
                                // Every case checks its own minimum field count before indexing,
                                // and returns false on a short row.
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                // A full-width space takes two bytes in Shift_JIS, the same width
                                // as the two half-width spaces that replace it in the copy.
                                var fullSpace = "　";
                                var harfSpace = "  ";
                                // The characters of name 1 that take two bytes in Shift_JIS.
                                var codeNameChars = jouhou.コード名称１.Where((c) => billingDataEncoding.GetByteCount(new[] { c }) == 2);
                                // An extra copy is considered only when the name has two-byte
                                // characters, contains a full-width space, and is not blank.
                                if (codeNameChars?.Count() > 0 && jouhou.コード名称１.Any(c => c == fullSpace[0])
                                    && jouhou.コード名称１.Trim().Any())
                                {
                                    if (codeNameChars.Count(c => c.ToString() == fullSpace) == 1 && jouhou.コード名称１.Last().ToString() == fullSpace)
                                    {
                                        Logger.Information("コード：{0} コード名称１{1}は複製しません", jouhou.コード, jouhou.コード名称１);
                                        break;
                                    }
                                    var copiedJouhou = new 各種コードＭ
                                                       {
                                                           テーブル区分コード = tableKbnCode,
                                                           更新日時 = DateTime.Now,
                                                           更新ユーザＩＤ = null,
                                                           更新業務ＩＤ = "S20",
                                                           更新カウンタ = kosinCount,
                                                           コード = jouhou.コード,
                                                           コード名称１ = jouhou.コード名称１.Replace(fullSpace, harfSpace),
                                                           コード名称２ = jouhou.コード名称２.Replace(fullSpace, harfSpace),
                                                           コード名称３ = jouhou.コード名称３.Replace(fullSpace, harfSpace),
                                                       };
                                    // The copy is added before the original, which is added after
                                    // the switch.
                                    各種コードm.Add(copiedJouhou);
                                }
                                break;
                            case CaltevexTableCode.NMA:

                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.SERVICE:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                // The service name is trimmed, unlike the other sections.
                                jouhou.コード名称１ = colums[1].Trim();
                                break;
                            case CaltevexTableCode.FREEDIAL:
                                if (colums.Count < 4)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が4より少ない行が存在します");
                                    return false;
                                }
                                // The free-dial section uses all three name fields.
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                jouhou.コード名称２ = colums[2];
                                jouhou.コード名称３ = colums[3];
                                break;
                            case CaltevexTableCode.FNET_PAPERSIZE:
                                if (colums.Count < 4)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が4より少ない行が存在します");
                                    return false;
                                }
                                // The code joins the first two fields; for example, "1" and "2"
                                // become "12".
                                jouhou.コード = colums[0] + colums[1];
                                jouhou.コード名称１ = colums[2];
                                jouhou.コード名称２ = colums[3];
                                break;
                            case CaltevexTableCode.FNET_COMMUNICATION:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.FNET_DISCOUNT:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.RIYOU_UTIWAKE:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.CREDIT_CALL:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.NAME_OF_COUNTRY:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.DOMESTIC_TELEPHONE:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.DOMESTIC_DISCOUNT:
                                if (colums.Count < 3)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                // The discount sections need three fields and store two names.
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                jouhou.コード名称２ = colums[2];
                                break;
                            case CaltevexTableCode.FOREIGN_TELEPHONE:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                            case CaltevexTableCode.FOREIGN_DISCOUNT:
                                if (colums.Count < 3)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                jouhou.コード名称２ = colums[2];
                                break;
                            case CaltevexTableCode.TAX:
                                if (colums.Count < 2)
                                {
                                    Logger.Warning("不正なフォーマットです。列数が２より少ない行が存在します");
                                    return false;
                                }
                                jouhou.コード = colums[0];
                                jouhou.コード名称１ = colums[1];
                                break;
                        }
                        // Every non-header row that passed its checks is added, including rows
                        // from unknown sections.
                        各種コードm.Add(jouhou);
                    }
                    // Reached after the whole file is read; the using block disposes the reader on
                    // return.
                    return true;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 各種ＮＴＴ指定コードテーブルの"ダイヤルイン税区分コードＭ"と"利用会社コードＭ"のためのエンティティを作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool Create_ダイヤルイン税区分コードＭ_利用会社コードＭ_Entities()
        {
            // Both lists are rebuilt together from one file.
            var kosinCount = 1;
            Logger.TraceBeginMethod(GetType());
            try
            {
                ダイヤルイン税区分コードＭ = new List<ダイヤルイン税区分コードＭ>();
                利用会社コードＭ = new List<利用会社コードＭ>();
                // Empty until the first header row, so a data row before any header fails with the
                // unknown-table warning.
                var tableKbnCode = "";

                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.TOOL_CODE)))
                {
                    while (csvReader.Peek() != -1)
                    {
                        var columns = csvReader.ReadLine();
                        // A single-field row is a header, and its first 8 characters become the
                        // table code.
                        if (columns.Count == 1)
                        {
                            tableKbnCode = columns[0].Substring(0, CaltevexTableCode.PRFECTURE.Length);
                        }
                        else
                        {
                            // Data rows need at least three fields in both sections.
                            if (columns.Count < 3)
                            {
                                Logger.Warning("不正なフォーマットです。読込対象のファイルの列が３ケタより少ないです");
                                return false;
                            }
                            // Rows in the dial-in tax section map to pseudo-item code, tax
                            // category code and billing item code.
                            if (tableKbnCode == ToolCode.DIALIN_TAX_KBN)
                            {
                                var dialInTaxCategoryRow = new ダイヤルイン税区分コードＭ
                                                {
                                                    擬似内訳コード = columns[0],
                                                    税区分コード = columns[1],
                                                    請求内訳コード = columns[2],
                                                    更新日時 = DateTime.Now,
                                                    更新ユーザＩＤ = null,
                                                    更新業務ＩＤ = "S20",
                                                    更新カウンタ = kosinCount,
                                                };
                                ダイヤルイン税区分コードＭ.Add(dialInTaxCategoryRow);
                            }
                            else if (tableKbnCode == ToolCode.USED_COMPANY_KBN)
                            {
                                var riyouKaisha = new 利用会社コードＭ
                                                  {
                                                      利用会社コード = columns[0],
                                                      利用会社名 = columns[1],
                                                      利用会社 = columns[2],
                                                      更新日時 = DateTime.Now,
                                                      更新ユーザＩＤ = null,
                                                      更新業務ＩＤ = "S20",
                                                      更新カウンタ = kosinCount,
                                                  };

                                利用会社コードＭ.Add(riyouKaisha);
                            }
                            else
                            {
                                // Any other table code fails the whole file.
                                Logger.Warning("不適切なテーブル区分が存在しています");
                                return false;
                            }
                        }
                    }
                }
                // Success also when the file holds only headers.
                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 内訳テーブル２より"内訳コード２Ｍ"のためのエンティティを作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool Create_内訳コード２Ｍ_Entities()
        {
            // The sentinel rows below use their own counter with the same value 1.
            var kosinCount = 1;
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Rebuilt on each call.
                内訳コード２ｍ = new List<内訳コード２Ｍ>();

                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.UTIWAKE２)))
                {
                    // The current service code, taken from the latest header row and stored on
                    // every data row that follows.
                    var serviceCode = "";
                    while (csvReader.Peek() != -1)
                    {
                        var columns = csvReader.ReadLine();
                        // A header's first 8 characters become the service code.
                        if (columns.Count == 1)
                        {
                            serviceCode = columns[0].Substring(0, CaltevexTableCode.PRFECTURE.Length);
                        }
                        else
                        {
                            // Data rows need eight fields.
                            if (columns.Count < 8)
                            {
                                Logger.Warning("不正なフォーマットです。読込対象のファイルの列が８ケタより少ないです");
                                return false;
                            }

                            // The four flag fields keep only their first character; an empty flag
                            // field throws IndexOutOfRangeException, which nothing in this class
                            // catches.
                            var utiwakeCode = new 内訳コード２Ｍ
                                              {
                                                  サービス区分コード = serviceCode,
                                                  擬似内訳コード = columns[0],
                                                  請求内訳コード = columns[1],
                                                  擬似請求内訳種別名 = columns[2],
                                                  再掲表示 = columns[3][0],
                                                  通話料表示 = columns[4][0],
                                                  消費税表示 = columns[5][0],
                                                  ソートキー = columns[6],
                                                  会社別集計擬似内訳表示 = columns[7][0],
                                                  更新日時 = DateTime.Now,
                                                  更新ユーザＩＤ = null,
                                                  更新業務ＩＤ = "S20",
                                                  更新カウンタ = kosinCount,
                                              };

                            // Re-display flag must be 1, 2 or 0.
                            if (!new[] {Utiwake.RE_DISPLAY, Utiwake.RE_DISPLAY_AGAIN, Utiwake.NOT_RE_DISPLAY}
                                .Contains(utiwakeCode.再掲表示.Value))
                            {
                                Logger.Warning("再提表示フラグのチェックが不正です");
                                return false;
                            }
                            // Call-charge flag must be 1 or 0.
                            if (!new[] {Utiwake.CHARGE_FOR_CALL_DISPLAY, Utiwake.NOT_CHARGE_FOR_CALL_DISPLAY}
                                .Contains(utiwakeCode.通話料表示.Value))
                            {
                                Logger.Warning("通話料表示フラグのチェックが不正です");
                                return false;
                            }
                            // Tax flag must be 1 or 0.
                            if (!new[] {Utiwake.TAX_DISPLAY, Utiwake.NOT_TAX_DISPLAY}
                                  .Contains(utiwakeCode.消費税表示.Value))
                            {
                                Logger.Warning("消費税表示フラグのチェックが不正です");
                                return false;
                            }
                            // Per-company flag must be 0 or 1; the constants give 0 to the display
                            // value and 1 to the non-display value.
                            if (!new[] {Utiwake.DMY_EACH_COMPANY_DISPLAY, Utiwake.NOT_DMY_EACH_COMPANY_DISPLAY}
                                .Contains(utiwakeCode.会社別集計擬似内訳表示.Value))
                            {
                                Logger.Warning("会社別集計疑似内訳表示フラグのチェックが不正です");
                                return false;
                            }
                            // Added only after all four flag checks pass.
                            内訳コード２ｍ.Add(utiwakeCode);
                        }
                    }
                    // Builds one closing row for a given service code, with codes made of Z
                    // characters and fixed flag values.
                    Action<string> addLastColumn = svcCode => {
                                                                  var vkosinCount = 1;
                                                                  var columns = new 内訳コード２Ｍ
                                                                                {
                                                                                    サービス区分コード = svcCode,
                                                                                    擬似内訳コード = "ZZZZ",
                                                                                    請求内訳コード = "ZZZ",
                                                                                    擬似請求内訳種別名 = null,
                                                                                    再掲表示 = '1',
                                                                                    通話料表示 = '0',
                                                                                    消費税表示 = '0',
                                                                                    ソートキー = "ZZZZZZZZ",
                                                                                    会社別集計擬似内訳表示 = '0',
                                                                                    更新日時 = DateTime.Now,
                                                                                    更新ユーザＩＤ = null,
                                                                                    更新業務ＩＤ = "S20",
                                                                                    更新カウンタ = vkosinCount,
                                                                                };
                                                                  
                                                                  内訳コード２ｍ.Add(columns);
                                                              };
                    // Closing rows are added for five of the service codes, in this order; the
                    // dial-in service code defined alongside them gets none.
                    addLastColumn(Utiwake.SERVICE_EXL);
                    addLastColumn(Utiwake.SERVICE_PCK);
                    addLastColumn(Utiwake.SERVICE_INT);
                    addLastColumn(Utiwake.SERVICE_OCN);
                    addLastColumn(Utiwake.SERVICE_ETC);
                    // A failed check returns false before any closing row is added.
                    return true;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 内訳テーブル１(Utiwake.txt)より"内訳コード１Ｍ"のためのエンティティを作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool Create_内訳コード１Ｍ_Entities()
        {
            // Update counter 1 for every row.
            var kosinCount = 1;
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Rebuilt on each call.
                内訳コード１ｍ = new List<内訳コード１Ｍ>();

                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.UTIWAKE)))
                {
                    // Unlike utiwake2.txt, this file has no header rows; every row is data.
                    while (csvReader.Peek() != -1)
                    {
                        var columns = csvReader.ReadLine();
                        // Each row needs eight fields.
                        if (columns.Count < 8)
                        {
                            Logger.Warning("不正なフォーマットです。読込対象のファイルの列が８ケタより少ないです");
                            return false;
                        }

                        // Same layout as the utiwake2.txt rows, but without a service code.
                        var utiwakeCode = new 内訳コード１Ｍ
                                          {
                                              擬似内訳コード = columns[0],
                                              請求内訳コード = columns[1],
                                              擬似請求内訳種別名 = columns[2],
                                              再掲表示 = columns[3][0],
                                              通話料表示 = columns[4][0],
                                              消費税表示 = columns[5][0],
                                              ソートキー = columns[6],
                                              会社別集計擬似内訳表示 = columns[7][0],
                                              更新日時 = DateTime.Now,
                                              更新ユーザＩＤ = null,
                                              更新業務ＩＤ = "S20",
                                              更新カウンタ = kosinCount,
                                          };
                        // The same four flag checks as Create_内訳コード２Ｍ_Entities.
                        if (!new[] {Utiwake.RE_DISPLAY, Utiwake.RE_DISPLAY_AGAIN, Utiwake.NOT_RE_DISPLAY}
                            .Contains(utiwakeCode.再掲表示.Value))
                        {
                            Logger.Warning("再提表示フラグのチェックが不正です");
                            return false;
                        }
                        if (!new[] {Utiwake.CHARGE_FOR_CALL_DISPLAY, Utiwake.NOT_CHARGE_FOR_CALL_DISPLAY}
                            .Contains(utiwakeCode.通話料表示.Value))
                        {
                            Logger.Warning("通話料表示フラグのチェックが不正です");
                            return false;
                        }
                        if (!new[] {Utiwake.TAX_DISPLAY, Utiwake.NOT_TAX_DISPLAY}
                            .Contains(utiwakeCode.消費税表示.Value))
                        {
                            Logger.Warning("消費税表示フラグのチェックが不正です");
                            return false;
                        }
                        if (
                            !new[] {Utiwake.DMY_EACH_COMPANY_DISPLAY, Utiwake.NOT_DMY_EACH_COMPANY_DISPLAY}
                                .Contains(utiwakeCode.会社別集計擬似内訳表示.Value))
                        {
                            Logger.Warning("会社別集計疑似内訳表示フラグのチェックが不正です");
                            return false;
                        }
                        内訳コード１ｍ.Add(utiwakeCode);
                    }

                    // One closing row with Z codes is appended after the data, using the same
                    // fixed flag values as the utiwake2.txt closing rows.
                    var dummy = new 内訳コード１Ｍ
                                {
                                    擬似内訳コード = "ZZZZ",
                                    請求内訳コード = "ZZZ",
                                    擬似請求内訳種別名 = null,
                                    再掲表示 = '1',
                                    通話料表示 = '0',
                                    消費税表示 = '0',
                                    ソートキー = "ZZZZZZZZ",
                                    会社別集計擬似内訳表示 = '0',
                                    更新日時 = DateTime.Now,
                                    更新ユーザＩＤ = null,
                                    更新業務ＩＤ = "S20",
                                    更新カウンタ = kosinCount,
                                };
                    内訳コード１ｍ.Add(dummy);
                    // True once the whole file and the closing row are done.
                    return true;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 請求内訳分類テーブル(UTIWAKE_BUNRUI)よりそれぞれのエンティティを作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool Create_請求内訳分類外部情報Ｄ_請求分類名称Ｍ_請求小分類名称マスタ_Entities()
        {
            // Update counter 1 for every row.
            var kosinCount = 1;
            Logger.TraceBeginMethod(GetType());
            try
            {
                // All three lists are rebuilt together.
                請求分類名称Ｍ = new List<請求分類名称Ｍ>();
                請求小分類名称Ｍ = new List<請求小分類名称Ｍ>();
                請求内訳分類外部情報Ｄ = new List<請求内訳分類外部情報Ｄ>();
                var lineCount = 0;
                // Display-order counter starting at 1. Rows from both the small-class and itemize
                // sections advance it, so a small-class row's order reflects its position among
                // rows of both sections.
                var flieldPos = 1;
                // Empty until the first header, so data before any header fails as an unknown
                // section.
                var tableKbnCode = "";

                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.UTIWAKE_BUNRUI)))
                {
                    while (csvReader.Peek() != -1)
                    {
                        

                        var columns = csvReader.ReadLine();
                        if (columns.Count == 1)
                        {
                            // A header's first 8 characters select the section.
                            tableKbnCode = columns[0].Substring(0, CaltevexTableCode.PRFECTURE.Length);
                        }
                        else
                        {
                            if (tableKbnCode == UtiwakeBunrui.BILLING_CLASSIFICATION_NAME)
                            {
                                // Class-name rows need three fields; the class number uses
                                // decimal.Parse, so a non-numeric value throws instead of
                                // returning false.
                                if (columns.Count < 3)
                                {
                                    Logger.Warning("不正なフォーマットです。読込対象のファイルの列が３ケタより少ないです");
                                    return false;
                                }
                                var seikyuBunrui = new 請求分類名称Ｍ
                                                   {
                                                       請求分類 = decimal.Parse(columns[0]),
                                                       大分類名称 = columns[1],
                                                       中分類名称 = columns[2],
                                                       更新日時 = DateTime.Now,
                                                       更新ユーザＩＤ = null,
                                                       更新業務ＩＤ = "S20",
                                                       更新カウンタ = kosinCount,
                                                   };
                                請求分類名称Ｍ.Add(seikyuBunrui);
                            }
                            else if (tableKbnCode == UtiwakeBunrui.BILLING_SMALL_CLASSIFICATION_NAME)
                            {
                                // Small-class rows need five fields, and the field position and
                                // class number must parse as decimals.
                                if (columns.Count < 5)
                                {
                                    Logger.Warning("不正なフォーマットです。読込対象のファイルの列が5ケタより少ないです");
                                    return false;
                                }
                                var tmpFieldPos = default(decimal);
                                if (!decimal.TryParse(columns[2], out tmpFieldPos))
                                {
                                    Logger.Warning("フィールド位置が数値ではありません");
                                    return false;
                                }
                                var tmpSeikyuBunrui = default(decimal);
                                if (!decimal.TryParse(columns[4], out tmpSeikyuBunrui))
                                {
                                    Logger.Warning("請求分類が数値ではありません");
                                    return false;
                                }
                                // The display order comes from the shared counter, not from the
                                // file; the graph category keeps only the first character of its
                                // field.
                                var seikyuKobunrui = new 請求小分類名称Ｍ
                                                     {
                                                         小分類コード = columns[0],
                                                         請求名称 = columns[1],
                                                         フィールド位置 = tmpFieldPos,
                                                         表示順 = flieldPos,
                                                         グラフ集計区分 = columns[3][0],
                                                         請求分類 = tmpSeikyuBunrui,
                                                         更新日時 = DateTime.Now,
                                                         更新ユーザＩＤ = null,
                                                         更新業務ＩＤ = "S20",
                                                         更新カウンタ = kosinCount,
                                                     };

                                請求小分類名称Ｍ.Add(seikyuKobunrui);
                                flieldPos++;
                            }
                            else if (tableKbnCode == UtiwakeBunrui.BILLING_ITEMIZE_CLASSIFICATION)
                            {
                                // Itemize rows also need five fields. The field-position parse
                                // reads the exclusion-flag field, so that field must be numeric
                                // too.
                                if (columns.Count < 5)
                                {
                                    Logger.Warning("不正なフォーマットです。読込対象のファイルの列が5ケタより少ないです");
                                    return false;
                                }
                                var tmpFieldPos = default(decimal);
                                if (!decimal.TryParse(columns[2], out tmpFieldPos))
                                {
                                    Logger.Warning("フィールド位置が数値ではありません");
                                    return false;
                                }
                                var tmpSeikyuBunrui = default(decimal);
                                if (!decimal.TryParse(columns[0], out tmpSeikyuBunrui))
                                {
                                    Logger.Warning("請求分類が数値ではありません");
                                    return false;
                                }
                                // Every itemize row is stored with the rebuild flag set.
                                var naiyakFuricho = new 請求内訳分類外部情報Ｄ
                                                    {
                                                        請求分類 = tmpSeikyuBunrui,
                                                        小分類コード = (columns[1]),
                                                        除きフラグ = columns[2],
                                                        請求内訳コード = columns[3],
                                                        利用内訳コード = columns[4],
                                                        再作成フラグ = UtiwakeBunrui.REMAKE,
                                                        更新日時 = DateTime.Now,
                                                        更新ユーザＩＤ = null,
                                                        更新業務ＩＤ = "S20",
                                                        更新カウンタ = kosinCount,
                                                    };
                                // The exclusion flag must be exactly "1" or "0".
                                if (!new[] {"1", "0"}.Contains(naiyakFuricho.除きフラグ))
                                {
                                    Logger.Warning("除きフラグが不正な値です");
                                    return false;
                                }

                                請求内訳分類外部情報Ｄ.Add(naiyakFuricho);
                                flieldPos++;
                            }
                            else
                            {
                                // An unknown section fails the whole file.
                                Logger.Warning("不適切なテーブル区分が存在しています");
                                return false;
                            }
                            lineCount++;
                        }
                    }
                }
                // Success also when the file holds only headers.
                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 費用明細作成に使用する書式変換を表したテーブルファイル(CAS_FURIWAKE.txt)より"CasFuriwakeItem"の一覧を作成し、作成成功可否の結果を返します。
        /// </summary>
        /// <returns>作成の結果</returns>
        private bool CreateCasFuriwakeItems()
        {
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Rebuilt on each call.
                CasFuriwakeItems = new List<CasFuriwakeItem>();

                using (var csvReader = GetCsvReaderInstance(Path.Combine(workFolder, MasterFileName.CAS_FURIWAKE)))
                {
                    // Used to skip the first row as a header.
                    var lineNumber = 0;
                    while (csvReader.Peek() != -1)
                    {
                        var columns = csvReader.ReadLine();
                        // The header is skipped before any column check, so its shape does not
                        // matter.
                        if (lineNumber == 0) { lineNumber++; continue; } //ヘッダ

                        // Every data row must have exactly two fields.
                        if (columns.Count != 2)
                        {
                            Logger.Warning("不正なフォーマットです。読込対象のファイルの列が2ケタより少ないです");
                            return false;
                        }

                        // Field 1 is the pseudo-item code, and field 2 the small-class code.
                        var casFuriwakeItem = new CasFuriwakeItem();
                        casFuriwakeItem.gijiUtiwakeCd = columns[0];
                        casFuriwakeItem.syouBunruiCd = columns[1];

                        CasFuriwakeItems.Add(casFuriwakeItem);
                        lineNumber++;
                    }
                }

                // An empty file or a header-only file gives an empty list and true.
                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// コード情報を更新し、結果を返します
        /// </summary>
        /// <returns>更新の成否</returns>
        public bool UpdateCode()
        {
            // Needs masterFiles and the entity lists from GetDownloadResult or CodeFileValidation;
            // the trace is closed on the return paths inside the try.
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Tells the data-access layer which tables were rebuilt, since lists for unchanged
                // files may hold older data or null.
                var listFilesName = masterFiles.Select(mf => mf.FileName).ToList();
                using (var dataImportDataAccess = new DataImportDataAccess(billingDataEncoding, trandbConnectionString,
                                                                           wkdbConnectionString, mstdbConnectionString, tran3dbConnectionString,
                                                                           warekiConversionBaseYear,
                                                                           firstMonthOfFiscalYear))
                {
                    // All entity lists are passed together, and the data-access layer decides what
                    // to write.
                    if (dataImportDataAccess.UpdateCode(ドコモテーブル
                                                        , 各種コードm
                                                        , ダイヤルイン税区分コードＭ
                                                        , 利用会社コードＭ
                                                        , 内訳コード１ｍ
                                                        , 内訳コード２ｍ
                                                        , 請求内訳分類外部情報Ｄ
                                                        , 請求分類名称Ｍ
                                                        , 請求小分類名称Ｍ
                                                        ,CasFuriwakeItems
                                                        , listFilesName)
                    )
                    {
                        // The saved folder holds the copy of the code files that
                        // GetCodeTableFileListForUpdate compares against on the next run.
                        var savedFolderPath = Path.Combine(workFolder, CODE_SAVE_FOLDER_NAME);
                        if (!Directory.Exists(savedFolderPath)){
                            Directory.CreateDirectory(savedFolderPath);
                        }
                        // Runs before the files are moved, because it reads HTTPGET_URL.txt from
                        // the work folder.
                        UpdateDownLoadURL();
                        // Moves all nine files, not only the changed ones; the saved LISTFILE2.txt
                        // then marks this code set as imported.
                        foreach (var fileName in codeFileList)
                        {
                            // Overwrites the saved copy, then deletes the work copy.
                            File.Copy(Path.Combine(workFolder, fileName), Path.Combine(workFolder,CODE_SAVE_FOLDER_NAME,fileName),true);
                            File.Delete(Path.Combine(workFolder, fileName));
                        }
                        // Cleared after success so IsExistCodeFiles reports nothing pending.
                        masterFiles.Clear();

                        Logger.TraceEndMethod(GetType());
                        return true;
                    }
                    else
                    {
                        // Also cleared on failure; the files stay in the work folder and are not
                        // copied to the saved folder.
                        masterFiles.Clear();

                        Logger.TraceEndMethod(GetType());
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during the update or the file moves is logged and reported as
                // false.
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
        }

        /// <summary>
        /// 基本料テーブルダウンロードURLリストファイル(HTTPGET_URL.txt)より
        /// ダウンロードサイト一覧の先頭のURLを更新します。
        /// </summary>
        private void UpdateDownLoadURL()
        {
            // Only acts when HTTPGET_URL.txt was among the changed files.
            Logger.TraceBeginMethod(GetType());
            if (masterFiles.Any(m => m.FileName == "HTTPGET_URL.txt"))
            {
                using (var csvReader = new CsvReader(Path.Combine(workFolder, "HTTPGET_URL.txt")))
                {
                    // Counts rows, but only the first row is used.
                    var rowCount = 0;
                    while (csvReader.Peek() != -1)
                    {
                        var values = csvReader.ReadLine();
                        if (rowCount == 0)
                        {
                            // The first field of the first row replaces the first site in
                            // downloadSiteList; the other two sites and any later rows are left
                            // alone.
                            downloadSiteList[rowCount] = values[rowCount];
                        }
                        rowCount++;
                    }
                }
            }
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 選択したフォルダ直下のファイルと、その下のフォルダを削除します。
        /// </summary>
        /// <param name="folderPath">削除対象のフォルダパス</param>
        private bool TryDeleteAllFoldersAndFiles(string folderPath)
        {
            // Empties the folder's contents but keeps the folder itself.
            Logger.TraceBeginMethod(GetType(), folderPath);
            try
            {
                // Counts backslashes as a depth guard. For example, "C:\Work\Marge\" has three and
                // is left alone, while a path with four or more is cleared.
                if (folderPath.Count(c => c == '\\') > INVALID_FOLDER_HIVE_COUNT)
                {
                    // Deletes the files directly inside the folder.
                    foreach (var d in Directory.GetFiles(folderPath))
                    {
                        File.Delete(d);
                    }

                    foreach (var d in Directory.GetDirectories(folderPath))
                    {
                        // Deletes each subfolder with everything in it.
                        Directory.Delete(d, true);
                    }
                }
                else
                {
                    // A shallow path only logs a warning, and the method still returns true
                    // without deleting anything.
                    Logger.Warning("結合フォルダは所定のドライブから{0}階層以下である必要があります", INVALID_FOLDER_HIVE_COUNT);
                }
                // True whether or not deletion ran, as long as nothing threw.
                return true;
            }
            catch (Exception e)
            {
                // Any failure, such as a locked file, returns false, which the caller reports as
                // CouldNotCleanMargeFolder.
                Logger.Error("ファイルの削除に失敗しました。{0}", e);
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// フォルダを作成して、ファイル削除を試行し、結果を返します
        /// </summary>
        /// <param name="folderPath">マージ対象ファイルが格納されているフォルダパス</param>
        /// <returns>
        /// ファイル操作ができない場合	: ImportCheckResult.CouldNotCleanMargeFolder
        /// その他の場合	             : ImportCheckResult.Success
        /// </returns>
        /// <remarks>method GetMargeCheckResult</remarks>
        private ImportCheckResult GetMargeCheckResult(string folderPath)
        {
            // Relies on defaultMargeFolder having been set by GetImportCheckResult.
            Logger.TraceBeginMethod(GetType(), folderPath);
            try
            {
                // The folder is created first so the clean-up below always has a target.
                if (!Directory.Exists(defaultMargeFolder))
                {
                    Directory.CreateDirectory(defaultMargeFolder);
                }
                // Clearing it removes merged output from any earlier check.
                if (!TryDeleteAllFoldersAndFiles(defaultMargeFolder))
                {
                    return ImportCheckResult.CouldNotCleanMargeFolder;
                }

                // CreateDirectory failures are not caught here and reach GetImportCheckResult's
                // outer catch.
                return ImportCheckResult.Success;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 各ファイルの検査によって得られた情報に基づき結果を返します
        /// </summary>
        /// <param name="readFileInfos">有効なファイル名リスト</param>
        /// <param name="fileList">読込対象ファイルリスト</param>
        /// <returns>
        /// ImportCheckResult.Success                    : 指定されたファイルが全て有効なファイルの場合	
        /// ImportCheckResult.InvalidFileName            : ファイル名が無効だった場合
        /// ImportCheckResult.SeparatedFileIsNotEnough   : 分割ファイルが足りなかった場合
        /// </returns>
        /// <remarks>method GetMargeFileResult</remarks>
        private ImportCheckResult GetMargeFileResult(List<string> fileList, List<BillingFile> readFileInfos, string selectedFolderPath)
        {
            // fileList is split into split-file groups and single files, and readFileInfos is
            // filled for both.
            Logger.TraceBeginMethod(GetType(), fileList, readFileInfos, selectedFolderPath);
            try
            {
                // Groups parts by their merged path in the merge folder.
                var separatedFiles = GetSeparatedFileList(fileList, selectedFolderPath);
                // Every file not recognized as a part, which includes the code files.
                var signleFiles = GetSingleFileList(fileList);
                var isValidMargeFile = ImportCheckResult.Success;
                // Part counts are checked before anything is written, so an incomplete group
                // returns without merging any group.
                if (separatedFiles.Count != 0)
                {
                    isValidMargeFile = GetSeparatedFileCheckResult(separatedFiles);
                    if (isValidMargeFile != ImportCheckResult.Success)
                    {
                        return isValidMargeFile;
                    }
                }
                // Writes one merged file per group; an empty dictionary writes nothing.
                CreateMargeFile(separatedFiles);

                // Each merged group becomes one BillingFile whose FilePath points into the merge
                // folder.
                foreach (var separatedFile in separatedFiles)
                {
                    // FolderPathBeforeMarge replaces the merged file's folder with the selected
                    // folder and takes the folder again, so "<merge>\ABC.csv" becomes
                    // "<selected>\ABC.csv" and then "<selected>". Related CSV files are looked up
                    // there.
                    var file = new BillingFile
                               {
                                   MapNo = MAPNO_UNDEFINED,
                                   IsMarged = true,
                                   FilePath = separatedFile.Key,
                                   FolderPathBeforeMarge = Path.GetDirectoryName(
                                                                                 separatedFile.Key.Replace(
                                                                                                           Path.GetDirectoryName(
                                                                                                                                 separatedFile.Key),
                                                                                                           selectedFolderPath)),
                               };
                    readFileInfos.Add(file);
                }
                foreach (var signleFile in signleFiles)
                {
                    // Single files keep their own path and folder.
                    var file = new BillingFile
                               {
                                   MapNo = MAPNO_UNDEFINED,
                                   IsMarged = false,
                                   FilePath = signleFile,
                                   FolderPathBeforeMarge = Path.GetDirectoryName(signleFile),
                               };
                    readFileInfos.Add(file);
                }

                // The map number is still -1 on every entry; SetMapNo fills it next.
                return ImportCheckResult.Success;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 分割されたファイルの辞書を作成して返します。
        /// </summary>
        /// <param name="sourceFileList">読込対象ファイルリスト</param>
        /// <param name="selectedFolderPath">選択されたフォルダパス</param>
        /// <returns>分割されたファイルの辞書</returns>
        /// <remarks>method GetSeparatedFileList</remarks>
        private Dictionary<string, List<string>> GetSeparatedFileList(List<string> sourceFileList, string selectedFolderPath)
        {
            // Only the file name is tested for the two marker characters, not the folder path.
            Logger.TraceBeginMethod(GetType(), sourceFileList, selectedFolderPath);
            try
            {
                var separatedFileDic = new Dictionary<string, List<string>>();
                foreach (var file in sourceFileList)
                {
                    var fileName = Path.GetFileName(file);
                    var extention = Path.GetExtension(file);
                    if (fileName.Contains(SEPARTE_FILE_COUNT_INDEX_CHARACTER) && fileName.Contains(SEPARTE_FILENAME_INDEX_CHARACTER))
                    {
                        // For a part "C:\in\ABC_1-2.csv" with selected folder "C:\in", the folder
                        // becomes the merge folder and the name becomes "ABC.csv", so the key is
                        // "<merge>\ABC.csv".
                        var margedFilePath = Path.Combine(Path.GetDirectoryName(file).Replace(selectedFolderPath, defaultMargeFolder), fileName.Substring(0, fileName.LastIndexOf(SEPARTE_FILENAME_INDEX_CHARACTER)) + extention);
                        // Parts sharing a key are kept in the order they were found, and MargeFile
                        // joins them in that order.
                        if (separatedFileDic.ContainsKey(margedFilePath))
                        {
                            separatedFileDic[margedFilePath].Add(file);
                        }
                        else
                        {
                            separatedFileDic[margedFilePath] = new List<string>();
                            separatedFileDic[margedFilePath].Add(file);
                        }
                    }
                }
                // Empty when the folder holds no split files.
                return separatedFileDic;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 分割されたファイルが揃っているかを検証して結果を返却します。
        /// </summary>
        /// <param name="separatedFileDic">分割されたファイルの辞書</param>
        /// <returns>ImportCheckResult.SeparatedFileIsNotEnough  : 分割ファイルに抜けがあった場合</returns>
        private ImportCheckResult GetSeparatedFileCheckResult(Dictionary<string, List<string>> separatedFileDic)
        {
            Logger.TraceBeginMethod(GetType(), separatedFileDic);
            try
            {
                // Each part in a group is checked on its own, and the first problem stops the
                // check.
                foreach (var separatedFile in separatedFileDic)
                {
                    foreach (var partialFile in separatedFile.Value)
                    {
                        // Takes the text between the last "-" and the last "." of the full path,
                        // so "C:\in\ABC_1-3.csv" gives "3".
                        var indexString =
                            partialFile.Substring(partialFile.LastIndexOf(SEPARTE_FILE_COUNT_INDEX_CHARACTER) + 1,
                                                  (partialFile.LastIndexOf(".") -
                                                   (partialFile.LastIndexOf(SEPARTE_FILE_COUNT_INDEX_CHARACTER) + 1)));
                        var index = 0;
                        // A non-numeric count such as "x" fails the name check and records that
                        // part.
                        if (!int.TryParse(indexString, out index))
                        {
                            _lastReadFileName = partialFile;
                            Logger.Warning("分割したファイル名の書式に従っていません。対象ファイル：{0}", partialFile);
                            return ImportCheckResult.InvalidFileName;
                        }
                        // The number must equal the group size; with "ABC_1-3.csv" and
                        // "ABC_2-3.csv" only, 3 is compared with 2, and the merged name and the
                        // expected 3 are recorded.
                        if (index != separatedFile.Value.Count)
                        {
                            _lastReadFileName = separatedFile.Key;
                            _totalSeparatedFileCount = index;
                            Logger.Warning("ファイル群 : {0} が有効な数存在しません。", separatedFile.Key);
                            return ImportCheckResult.SeparatedFileIsNotEnough;
                        }
                    }
                }

                // Every part of every group carries a count equal to its group's size.
                return ImportCheckResult.Success;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 分割されたファイルを除く、読込対象ファイルを作成して返します。
        /// </summary>
        /// <param name="sourceFileList">読込対象ファイルリスト</param>
        /// <returns>分割されたファイルを除く、読込対象ファイル</returns>
        /// <remarks>method GetSingleFileList</remarks>
        private List<string> GetSingleFileList(List<string> sourceFileList)
        {
            Logger.TraceBeginMethod(GetType(), sourceFileList);
            try
            {
                // Collects every file that lacks at least one of the two marker characters.
                var list = new List<string>();
                foreach (var file in sourceFileList)
                {
                    var fileName = Path.GetFileName(file);
                    // The exact complement of the test in GetSeparatedFileList, so each file goes
                    // into one of the two lists.
                    if (!fileName.Contains(SEPARTE_FILE_COUNT_INDEX_CHARACTER) || !fileName.Contains(SEPARTE_FILENAME_INDEX_CHARACTER))
                    {
                        list.Add(file);
                    }
                }
                return list;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 分割されたファイルを結合します。
        /// </summary>
        /// <param name="separatedFileDic">分割されたファイルの辞書</param>
        /// <exception cref="IOException"><c>IOException</c>.</exception>
        private void CreateMargeFile(Dictionary<string, List<string>> separatedFileDic)
        {
            Logger.TraceBeginMethod(GetType(), separatedFileDic);
            try
            {
                // Merges each group in turn.
                foreach (var separatedFile in separatedFileDic)
                {
                    MargeFile(separatedFile.Key, separatedFile.Value);
                }
            }
            catch (IOException e)
            {
                // IO failures are logged and rethrown, so GetImportCheckResult reports them as
                // DatabaseError.
                Logger.Error("ファイル結合処理に失敗しました", e);
                throw e;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイルを結合します。
        /// </summary>
        /// <param name="margedFilePath">結合先のファイルパス</param>
        /// <param name="targetFileList">分割されたファイルの一覧</param>
        private void MargeFile(string margedFilePath, List<string> targetFileList)
        {
            Logger.TraceBeginMethod(GetType(), margedFilePath, targetFileList);
            try
            {
                // Creates the target folder, for example when a group's merged path includes a
                // subfolder.
                if (!Directory.Exists(Path.GetDirectoryName(margedFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(margedFilePath));
                }
                // File.Create overwrites an existing merged file.
                using (var output = File.Create(margedFilePath))
                {
                    // Writes in Shift_JIS, the same encoding used to read the parts, so the bytes
                    // of the text are kept.
                    using (var writer = new StreamWriter(output, billingDataEncoding))
                    {
                        // Parts are appended in list order; each line is written with WriteLine,
                        // so every line ends with the platform line break and the last line of
                        // each part is closed.
                        foreach (var partialFile in targetFileList)
                        {
                            foreach (var item in File.ReadLines(partialFile, billingDataEncoding))
                            {
                                writer.WriteLine(item);
                            }
                        }
                        // Closing the writer flushes the buffered text before the stream closes.
                        writer.Close();
                    }
                    output.Close();
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 対象を含むファイル一覧を取得
        /// </summary>
        /// <param name="folderPath">マージ対象ファイルが格納されているフォルダパス</param>
        /// <returns>ファイルパス一覧</returns>
        private List<string> MakeReadFileList(string folderPath)
        {
            Logger.TraceBeginMethod(GetType(), folderPath);
            // Declared outside the try so the catch blocks can return it.
            List<string> filePaths = new List<string>();
            try
            {
                // Lists every file under the folder, including all subfolders.
                Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories).ToList().ForEach(f => {
                    filePaths.Add(f);
                });
                return filePaths;
            }
            catch (UnauthorizedAccessException e)
            {
                // A folder that cannot be read gives an empty list instead of an exception.
                Logger.Warning(string.Format("読み取り権限の存在しないフォルダが指定された可能性があります" + Environment.NewLine + "メッセージ:{0}" + Environment.NewLine + "スタックトレース:{1}", e.Message, e.StackTrace));
                return filePaths;
            }
            catch (DirectoryNotFoundException e)
            {
                // A folder that no longer exists also gives an empty list.
                Logger.Warning(string.Format("存在しないフォルダが指定された可能性があります" + Environment.NewLine + "メッセージ:{0}" + Environment.NewLine + "スタックトレース:{1}", e.Message, e.StackTrace));
                return filePaths;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 引数で調査対象ファイルの情報一式を受け取り、１つずつファイルの形式を判定してマップ番号を設定します。
        /// </summary>
        /// <param name="targetFileInfos">請求ファイルの情報一式</param>
        /// <remarks>method SetMapNo</remarks>
        private void SetMapNo(List<BillingFile> targetFileInfos)
        {
            // Exceptions are not caught here; GetImportCheckResult turns FormatException and
            // ArgumentOutOfRangeException into InvalidFormat.
            Logger.TraceBeginMethod(GetType(), targetFileInfos);
            try
            {
                // Each file is classified on its own; the order does not matter.
                targetFileInfos.ForEach(SetMapNoEachFile);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 対象ファイルがどのマップ形式に合致するかを判定します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <remarks>method SetMapNoEachFile</remarks>
        private void SetMapNoEachFile(BillingFile fileInfo)
        {
            // The first matching flag decides which rule runs, so a file that is both Clamp and
            // B-EDI follows the Clamp rule.
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                if (fileInfo.IsClamp)
                {
                    SetMapNoWithClampRule(fileInfo);
                    return;
                }
                if (fileInfo.IsB_EDI)
                {
                    SetMapNoWithB_EDIRule(fileInfo);
                    return;
                }
                if (fileInfo.IsIPOPS)
                {
                    //IPOPSはすべてMAP11
                    fileInfo.MapNo = IPOPSConst.MAP_NO;
                    return;
                }
                if (fileInfo.IsFrontier)
                {
                    SetMapNoWithFrontierRule(fileInfo);
                    return;
                }
                // Files with none of the four flags use the general rules.
                SetMapNoWithWideUseRule(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }


        /// <summary>
        /// 対象ファイルがどのマップ形式に合致するかを判定し、MnpNoを設定します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <remarks>method SetMapNoWithWideUseRule</remarks>
        private void SetMapNoWithWideUseRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // CSV and fixed-length files use different name tables and content layouts.
                if (fileInfo.IsCsv)
                {
                    SetMapNoWithWideUseRule_Csv(fileInfo);
                    return;
                }
                SetMapNoWithWideUseRule_Fixed(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。比較対象ファイルの判定順番を守って順に判定していきます。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithWideUseRule_Csv(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // The first character of the file name decides most CSV maps; for example, a name
                // starting with 'Y' gets map 6.
                var firstCharToMapNo = new Dictionary<char, int>
                                       {
                                           {'K', 1},
                                           {'M', 2},
                                           {'P', 3},
                                           {'Y', 6},
                                           {'W', 14},
                                           {'C', 15},
                                           {'L', 17}
                                       };
                // A file name is at least one character here, since it comes from an existing file
                // path.
                if (firstCharToMapNo.ContainsKey(fileInfo.FileName[0]))
                {
                    fileInfo.MapNo = firstCharToMapNo[fileInfo.FileName[0]];
                    return;
                }
                // The content-based rules apply to CSV names starting with D, S, N, T, J or R,
                // unless the file is Frontier or Clamp.
                if (IsHst(fileInfo))
                {
                    SetMapNoWithChkHostRule(fileInfo);
                    // For R files that the content rule could not classify, the ACCEL rule reads
                    // the R2 file next.
                    if (fileInfo.FileName[0] == 'R' && fileInfo.MapNo == MAPNO_UNDEFINED)
                    {
                        SetMapNoWithACCELRule(fileInfo);
                    }
                    return;
                }
                // Reached by R files that IsHst rejects, namely Clamp files, which get the same
                // two-step rule.
                if (fileInfo.FileName[0] == 'R')
                {
                    SetMapNoWithChkHostRule(fileInfo);
                    if (fileInfo.MapNo == MAPNO_UNDEFINED)
                    {
                        SetMapNoWithACCELRule(fileInfo);
                    }
                    return;
                }
                if (fileInfo.FileName[0] == 'H')
                {
                    // For H files the 7th character decides: 'D' gives 9 and 'K' gives 10. A name
                    // shorter than 7 characters throws ArgumentOutOfRangeException, which becomes
                    // InvalidFormat.
                    switch (fileInfo.FileName[6])
                    {
                        case 'D':
                            fileInfo.MapNo = 9;
                            return;
                        case 'K':
                            fileInfo.MapNo = 10;
                            return;
                    }
                    // Any other first letter leaves the map at -1, and the file is not imported.
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。比較対象ファイルの判定順番を守って順に判定していきます。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithWideUseRule_Fixed(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // The fixed-length table differs from the CSV one: 'M' gives 22 for Clamp files
                // and 2 otherwise, and 'F' gives 17.
                var firstCharToMapNo = new Dictionary<char, int>
                                       {
                                           {'M', fileInfo.IsClamp ? 22 : 2},
                                           {'P', 3},
                                           {'W', 14},
                                           {'C', 15},
                                           {'F', 17}
                                       };
                if (firstCharToMapNo.ContainsKey(fileInfo.FileName[0]))
                {
                    fileInfo.MapNo = firstCharToMapNo[fileInfo.FileName[0]];
                    return;
                }
                // Fixed-length files starting with K, D, E, X, N, T, J or R, and West B-EDI files,
                // use the content rules.
                if (IsHst(fileInfo))
                {
                    SetMapNoWithChkHostRule(fileInfo);
                    if (fileInfo.FileName[0] == 'R' && fileInfo.MapNo == MAPNO_UNDEFINED)
                    {
                        // R files left unclassified fall back to the ACCEL rule, as in the CSV
                        // case.
                        SetMapNoWithACCELRule(fileInfo);
                    }
                    return;
                }
                if (fileInfo.FileName[0] == 'H')
                {
                    // H files are classified from the 41st character of their first line.
                    SetMapNoWithISDNRule(fileInfo);
                    return;
                }
                // IsHst is false for Clamp files, so a Clamp file starting with 'T' reaches this
                // check and gets map 23.
                if (fileInfo.FileName[0] == 'T' && fileInfo.IsClamp)
                {
                    fileInfo.MapNo = 23;
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 対象ファイルがHSTファイルかどうかを判定します
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <returns>
        /// true : 東西PRIME・ACCELのファイル
        /// false : それ以外
        /// </returns>
        private bool IsHst(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Frontier and Clamp files never use the content rules.
                if (fileInfo.IsFrontier)
                {
                    return false;
                }
                if (fileInfo.IsClamp)
                {
                    return false;
                }
                if (fileInfo.IsCsv)
                {
                    // CSV files whose names start with D, S, N, T or J use the content rules.
                    if (new[] {'D', 'S', 'N', 'T', 'T', 'J'}.Contains(fileInfo.FileName[0]))
                    {
                        return true;
                    }
                    // CSV R files use them too, before the ACCEL fallback.
                    if (fileInfo.FileName[0] == 'R')
                    {
                        return true;
                    }
                }
                else
                {
                    // The fixed-length set also includes K, E and X.
                    if (new[] {'K', 'D', 'E', 'X', 'N', 'T', 'J'}.Contains(fileInfo.FileName[0]))
                    {
                        return true;
                    }
                    // The West B-EDI variants use the content rules whatever their first letter.
                    if (fileInfo.IsB_EDI && fileInfo.IsWestB_EDI_ACCEL)
                    {
                        return true;
                    }
                    if (fileInfo.IsB_EDI && fileInfo.IsWestB_EDI_PRIME)
                    {
                        return true;
                    }
                    if (fileInfo.FileName[0] == 'R')
                    {
                        return true;
                    }
                    
                }
                // Every other name falls through to the name-based rules.
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイル中の項目値から判定します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithChkHostRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // The CSV management file suffix: "01" by default, and "R1" for files that
                // IsHikariBusiness accepts.
                var targetMiniFileName = "01";

                if (IsHikariBusiness(fileInfo))
                {
                    targetMiniFileName = "R1";
                }

                // GetLines reads and caches the whole data file; only the fixed-length branch uses
                // these lines.
                var lines = GetLines(fileInfo.FilePath);
                var lineCount = 0;

                // CSV files are classified from their management file, not from the data file.
                if (fileInfo.IsCsv)
                {
                    const string fileExtention = ".csv";
                    // For example, prefix "ABCD" in folder "C:\in" gives "C:\in\ABCD01.csv", or
                    // "C:\in\ABCDR1.csv" for R, T and J files.
                    var targetFileName = Path.Combine(fileInfo.FolderPathBeforeMarge, fileInfo.ManagementFileNamePrefix) + targetMiniFileName
                                         + fileExtention;
                    
                    if (IsHikariBusiness(fileInfo))
                    {
                        targetFileName = Path.Combine(
                                                      fileInfo.FolderPathBeforeMarge,
                                                      fileInfo.ManagementFileNamePrefix) + targetMiniFileName + fileExtention;
                    }
                    
                    using (var csvReader = GetCsvReaderInstance(targetFileName)){
                        while (csvReader.Peek() != -1) {
                            var lineValues = csvReader.ReadLine();
                            // Only the second row counts, and only when its first field holds
                            // something other than control characters. If that row's first field
                            // is empty, no later row is tried and the map stays -1.
                            if (lineCount == 1 && !lineValues[0].All(c => char.IsControl(c)))
                            {
                                SetMapNoWithChkHostRule_Csv(fileInfo, lineValues);
                                break;
                            }
                            lineCount++;
                        }
                        // The CSV branch ends here, so the fixed-length loop below never runs for
                        // CSV files.
                        return;
                    }
                }
                // Fixed-length files are classified from their first line only.
                foreach (var lineValue in lines)
                {
                    if (lineCount == 0)
                    {
                        SetMapNoWithChkHostRule_Fixed(fileInfo, lineValue);
                        break;
                    }
                    lineCount++;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。ファイル中の項目値から判定することが必要なファイルを対象として、物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <param name="fields">調査を行う請求ファイルの情報に含まれる行</param>
        private void SetMapNoWithChkHostRule_Csv(BillingFile fileInfo, List<string> fields)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo, fields);
            try
            {
                //省略値
                var columnCount = PRIME_TEL_COLUMN_COUNT;
                if (IsHikariBusiness(fileInfo))
                {
                    columnCount = PRIME_CAL_COLUMN_COUNT;
                }
                // The short layout: D gives 4, S gives 5, N gives 7, and R, T and J files get 8.
                if (fields.Count <= columnCount)
                {
                    var chkHostMapNos = new Dictionary<char, int>
                                        {
                                            {'D', 4},
                                            {'S', 5},
                                            {'N', 7}
                                        };
                    // An R, T or J name never matches this table, so those files reach the check
                    // for map 8 below.
                    if (chkHostMapNos.ContainsKey(fileInfo.FileName[0]))
                    {

                        fileInfo.MapNo = chkHostMapNos[fileInfo.FileName[0]];
                        return;
                    }
                    if (IsHikariBusiness(fileInfo))
                    {
                        fileInfo.MapNo = 8;
                    }
                }
                else
                {
                    // The long layout: D gives 12, N gives 13, S gives 16; other letters,
                    // including R, T and J, stay -1.
                    var chkHostMapNos = new Dictionary<char, int>
                                        {
                                            {'D', 12},
                                            {'N', 13},
                                            {'S', 16}
                                        };
                    if (chkHostMapNos.ContainsKey(fileInfo.FileName[0]))
                    {

                        fileInfo.MapNo = chkHostMapNos[fileInfo.FileName[0]];
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 光ビジネス用のファイルかどうかを判定し、結果を返します
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <returns>
        /// true：　光ビジネスのファイルです
        /// false: そうでないです
        /// </returns>
        private bool IsHikariBusiness(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Tests only the first character of the file name, for R, T or J.
                return fileInfo.FileName[0] == 'R' || fileInfo.FileName[0] == 'T' || fileInfo.FileName[0] == 'J' || fileInfo.FileName[0] == 'T';
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。ファイル中の項目値から判定することが必要なファイルを対象として、物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <param name="line">調査を行う請求ファイルの情報に含まれる行</param>
        private void SetMapNoWithChkHostRule_Fixed(BillingFile fileInfo, string line)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo, line);
            try
            {
                // True only when every character in the string is a letter or digit; an empty
                // string also gives true.
                Func<string, bool> isLetterOrDigitOnly = (targetStr) =>
                                                         {
                                                             foreach (var targetChar in targetStr)
                                                             {
                                                                 if (!char.IsLetterOrDigit(targetChar))
                                                                 {
                                                                     return false;
                                                                 }
                                                             }
                                                             return true;
                                                         };

                //省略時
                var startIndex = 30;
                if (IsHikariBusiness(fileInfo))
                {
                    startIndex = 36;
                }

                // For example, an N file with "AB" at the probe gets 13, while one with two spaces
                // there gets 7 from the other table.
                if (isLetterOrDigitOnly(line.Substring(startIndex, 2)))
                {
                    var chkHostMapNos = new Dictionary<char, int>
                                        {
                                            {'N', 13},
                                            {'X', 15},
                                            {'E', 16}
                                        };
                    if (chkHostMapNos.ContainsKey(fileInfo.FileName[0]))
                    {

                        fileInfo.MapNo = chkHostMapNos[fileInfo.FileName[0]];
                        return;
                    }
                    // K and D files with a letter-or-digit probe both get 12.
                    if (fileInfo.FileName[0] == 'K' || fileInfo.FileName[0] == 'D')
                    {
                        fileInfo.MapNo = 12;
                        return;
                    }
                }
                else
                {
                    // When the probe holds any other character: K gives 1, D gives 4, E gives 5, X
                    // gives 6, N gives 7.
                    var chkHostMapNos = new Dictionary<char, int>
                                        {
                                            {'K', 1},
                                            {'D', 4},
                                            {'E', 5},
                                            {'X', 6},
                                            {'N', 7}
                                        };
                    if (chkHostMapNos.ContainsKey(fileInfo.FileName[0]))
                    {
                        fileInfo.MapNo = chkHostMapNos[fileInfo.FileName[0]];
                        return;
                    }
                    // R, T and J files with that probe get 8; an R file that matches neither
                    // branch goes on to the ACCEL rule.
                    if (IsHikariBusiness(fileInfo))
                    {
                        fileInfo.MapNo = 8;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイル名の先頭文字がＨであった場合に、先頭行の41文字目が1もしくは0かで判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithISDNRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Only the first line is used.
                var lines = GetLines(fileInfo.FilePath);
                var line = "";
                foreach (var lineValue in lines)
                {
                    // The 41st character of the first line; a shorter line throws
                    // ArgumentOutOfRangeException.
                    line = lineValue.Substring(40, 1);
                    break;
                }
                // "1" gives 9 and "0" gives 10; anything else, or an empty file, leaves the map
                // unchanged.
                if (line == "1")
                {
                    fileInfo.MapNo = 9;
                }
                else if (line == "0")
                {
                    fileInfo.MapNo = 10;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイル名の先頭文字がＲであり、マップ番号が決まらなかった場合にACCELとしての判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithACCELRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // The CSV rule reads the R2 file, and the fixed-length rule reads the data file
                // itself.
                if (fileInfo.IsCsv)
                {
                    SetMapNoWithACCELRule_Csv(fileInfo);
                    return;
                }
                SetMapNoWithACCELRule_Fixed(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。ファイルの先頭文字がRであり、どこにも該当しなかった場合に、ACCELとしての判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithACCELRule_Csv(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Removes the last six characters and adds "R2" plus the extension; for example,
                // "ABCDEFR3.csv" gives "ABCDEFR2.csv" in the original folder.
                var fileFullName = Path.Combine(fileInfo.FolderPathBeforeMarge,
                                                fileInfo.FileName.Substring(0, fileInfo.FileName.Length - 6)) + "R2" +
                                   fileInfo.Extention;
                using (var csvReader = GetCsvReaderInstance(fileFullName))
                {
                    var lineCount = 0;
                    while (csvReader.Peek() != -1)
                    {
                        var lineValues = csvReader.ReadLine();
                        // Only the second row decides.
                        if (lineCount == 1)
                        {
                            // Fewer than four fields leaves the map unset.
                            if (lineValues.Count < 4)
                            {
                                break;
                            }
                            // These three full-width values in the fourth field give map 20; any
                            // other value gives 19.
                            if (lineValues[3] == "ＶＰＮ"
                                || lineValues[3] == "クレジット"
                                || lineValues[3] == "ＩＮＳ－ＶＰＮ")
                            {
                                fileInfo.MapNo = 20;
                                return;
                            }
                            fileInfo.MapNo = 19;
                            return;
                        }
                        lineCount++;
                    }
                    // A file with fewer than two rows leaves the map unset.
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。ファイルの先頭文字がRであり、どこにも該当しなかった場合に、ACCELとしての判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithACCELRule_Fixed(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Scans lines until the first one starting with "2".
                foreach (var lineValue in GetLines(fileInfo.FilePath))
                {
                    var lineType = lineValue.Substring(0, 1);
                    var targetLineType = "2";
                    if (lineType == targetLineType)
                    {
                        // The two characters at index 29; "03", "10" and "13" give 20, and any
                        // other value gives 19.
                        var productCode = lineValue.Substring(29, 2);
                        if (productCode == "03" || productCode == "10" || productCode == "13")
                        {
                            fileInfo.MapNo = 20;
                            return;
                        }
                        fileInfo.MapNo = 19;
                        return;
                    }
                }
                // No line starting with "2" leaves the map unset.
                return;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 引数をもとにCLAMPフォーマットのとき物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithClampRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Clamp files use the general rules; within them, IsClamp picks maps 22 and 23 and
                // keeps these files out of IsHst.
                SetMapNoWithWideUseRule(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }


        /// <summary>
        /// 引数をもとにB-EDIフォーマットのとき物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithB_EDIRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Builds a regular expression for each test and matches it against the file name
                // only.
                Func<string, bool> regexTest = (pattern) =>{
                                                               var regex = new System.Text.RegularExpressions.Regex(pattern);
                                                               return regex.IsMatch(fileInfo.FileName);
                                                           };
                // The patterns are tried in order and the first match wins; for example, a name
                // with "CAC" after four characters gives 1.
                if (regexTest("....C[A-O]C"))
                {
                    fileInfo.MapNo = 1;
                }
                else if (regexTest("....C[A-O]B"))
                {
                    fileInfo.MapNo = 2;
                    // A map-2 file of exactly one line is marked as West B-EDI, and later code
                    // reads it as a chain of records within that line.
                    if (GetLines(fileInfo.FilePath).Count() == 1)
                    {
                        fileInfo.IsWestB_EDI = true;
                    }
                }
                else if (regexTest("....PA[C|F]"))
                {
                    fileInfo.MapNo = 4;
                }
                else if (regexTest("....PA[E|H]"))
                {
                    // These names need the EXCL content check to choose between 5 and 6.
                    SetMapNoWithExclRule(fileInfo);
                }
                else if (regexTest("....PA[I|J|K|B]"))
                {
                    // Single-line map-8 files are also marked West B-EDI.
                    fileInfo.MapNo = 8;
                    if (GetLines(fileInfo.FilePath).Count() == 1)
                    {
                        fileInfo.IsWestB_EDI = true;
                    }
                }
                else if (regexTest("^....00Z"))
                {
                    fileInfo.MapNo = 19;
                    if (GetLines(fileInfo.FilePath).Count() == 1)
                    {
                        fileInfo.IsWestB_EDI = true;
                    }
                }
                else if (regexTest("^....EA"))
                {
                    fileInfo.MapNo = 7;
                }
                // Names that matched no pattern, or an EXCL check that set nothing, try the West
                // B-EDI rule.
                if (fileInfo.MapNo == MAPNO_UNDEFINED)
                {
                    SetMapNoWith_WEST_B_EDIRule(fileInfo);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 引数をもとに西B－EDIファイルのとき物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWith_WEST_B_EDIRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Maps the 7th character of the name: '1' gives 4 and '5' gives 13.
                var bedimap1 = new Dictionary<char, int>
                               {
                                   {'1', 4},
                                   {'5', 13}
                               };

                // A name shorter than 7 characters throws ArgumentOutOfRangeException, which
                // becomes InvalidFormat.
                var mapKey = fileInfo.FileName[6];
                if (bedimap1.ContainsKey(mapKey))
                {
                    // Only names that match are marked West B-EDI; other names stay at -1.
                    fileInfo.IsWestB_EDI = true;
                    fileInfo.MapNo = bedimap1[mapKey];
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 引数をもとにB-EDIの送信用EXCLファイルのとき物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithExclRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Every line is examined, so when several lines start with "12" the last one
                // decides.
                foreach (var c in GetLines(fileInfo.FilePath))
                {
                    // Counts the two-byte Shift_JIS characters in the first 420 characters; each
                    // one is two bytes in the record but a single char in the string. A line
                    // shorter than 420 characters throws ArgumentOutOfRangeException.
                    var sjwfLen = c.Substring(0, 420).Trim(' ').Where(c1 => billingDataEncoding.GetByteCount(new[] { c1 }) == 2)
                                   .Count();
                    if (c.Substring(0, 2) == "12")
                    {
                        // The byte offset 236 is moved left by that count; for example, three
                        // two-byte characters give Substring(233, 3).
                        var monthSecondByte = c.Substring(236 - sjwfLen, 3);
                        var tmpInt = 0;
                        // Three digits there give 5; anything else gives 6.
                        if (int.TryParse(monthSecondByte, out tmpInt))
                        {
                            fileInfo.MapNo = 5;
                        }
                        else
                        {
                            fileInfo.MapNo = 6;
                        }
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 引数をもとにフロンティアセキュリティファイルのとき物理判定を行います。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetMapNoWithFrontierRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Every Frontier file gets map 11, with no content check.
                fileInfo.MapNo = 11;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイル情報から更に課情報取得や請求情報取得のために必要な情報をファイルにセットしていく。
        /// </summary>
        /// <param name="fileInfos">請求ファイルの情報一式</param>
        private void SetBillingInfo(List<BillingFile> fileInfos)
        {
            // Runs only on the billing files kept after filtering, and the map number of each must
            // already be set.
            Logger.TraceBeginMethod(GetType(), fileInfos);
            try
            {
                foreach (var fileInfo in fileInfos)
                {
                    if (fileInfo.IsIPOPS)
                    {
                        // IPOPS files read company, month and number from their "_1" management
                        // file.
                        SetManagementInfoWithIPOPSRule(fileInfo);
                        SetBillingNoWithIPOPSRule(fileInfo);
                    }
                    else
                    {
                        if (fileInfo.IsCsv)
                        {
                            // For CSV files, the management path and candidate number files must
                            // be set first, because SetManagementInfoWithCsv and
                            // SetBillingNoWithCsv read them.
                            SetManagementFilePath(fileInfo);
                            SetFilesToGetBillingNo(fileInfo);
                        }
                        // The same IsHst test used for classification picks the reading rules
                        // here.
                        if (IsHst(fileInfo))
                        {
                            SetManagementInfoWithHSTRule(fileInfo);
                            SetBillingNoWithHSTRule(fileInfo);
                        }
                        else
                        {
                            SetManagementInfo(fileInfo);
                            SetBillingNo(fileInfo);
                        }
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 管理ファイルのパスをセットします
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementFilePath(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Starts from the original folder plus ManagementFileNamePrefix, then adds a
                // suffix chosen by map number.
                fileInfo.ManagementFilePath = Path.Combine(fileInfo.FolderPathBeforeMarge, fileInfo.ManagementFileNamePrefix);
                var map = fileInfo.MapNo;
                var csv = ".csv";
                // Maps 1, 4 to 7 and 11 to 18 use "01"; for example, "<folder>\<prefix>01.csv".
                if (map == 1 || (map >= 4 && map <= 7) || (map >= 11 && map <= 18))
                {
                    fileInfo.ManagementFilePath = fileInfo.ManagementFilePath + "01" + csv;
                }
                else if (new[] {2, 3, 8}.Contains(map) || (map >= 19 && map <= 21))
                {
                    // Maps 2, 3, 8 and 19 to 21 use "R1", and also record the "R2"
                    // telephone-number file.
                    fileInfo.TelNoManagementFile = fileInfo.ManagementFilePath + "R2" + csv;
                    fileInfo.ManagementFilePath = fileInfo.ManagementFilePath + "R1" + csv;
                }
                else if (map == 9)
                {
                    // Map 9 uses "D1" and map 10 uses "K1". Other maps keep the bare prefix, with
                    // no suffix or extension.
                    fileInfo.ManagementFilePath = fileInfo.ManagementFilePath + "D1" + csv;
                }
                else if (map == 10)
                {
                    fileInfo.ManagementFilePath = fileInfo.ManagementFilePath + "K1" + csv;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 請求番号を取得するために読み込むべきファイルのパスを保持します
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetFilesToGetBillingNo(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Removes the last six characters of the name, so "ABCDEF11.csv" leaves "ABCDEF".
                var filePathWith2KeyOfFileName = Path.Combine(fileInfo.FolderPathBeforeMarge, fileInfo.FileName.Substring(0, fileInfo.FileName.Length - 6));
                var map = fileInfo.MapNo;
                var csv = ".csv";
                // Maps 1, 4 to 7 and 11 to 18 read their number from the "11" file.
                if (map == 1 || (map >= 4 && map <= 7) || (map >= 11 && map <= 18))
                {
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "11" + csv);
                }
                else if (map == 2)
                {
                    // Map 2 lists three candidates; SetBillingNoWithCsv reads each one that
                    // exists, and a later match overwrites an earlier one.
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "R3" + csv);
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "F3" + csv);
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "K3" + csv);
                }
                else if (map == 3)
                {
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "R5" + csv);
                }
                // This second chain runs independently of the one above: maps 8 and 19 to 21 use
                // "R1", 9 uses "D1" and 10 uses "K1".
                if (map == 8 || (map >= 19 && map <= 21))
                {
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "R1" + csv);
                }
                else if (map == 9)
                {
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "D1" + csv);
                }
                else if (map == 10)
                {
                    fileInfo.FilesToGetBillingNo.Add(filePathWith2KeyOfFileName + "K1" + csv);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 対象ファイルから基本情報を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfo(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // CSV reads the management file, and fixed-length reads the data file's first
                // line.
                if (fileInfo.IsCsv)
                {
                    SetManagementInfoWithCsv(fileInfo);
                    return;
                }
                SetManagementInfoWithFixed(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。対象ファイルから基本情報を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfoWithCsv(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Needs ManagementFilePath from SetManagementFilePath; a missing file throws from
                // the reader.
                using (var csvReader = GetCsvReaderInstance(fileInfo.ManagementFilePath))
                {
                    var lineCount = 0;
                    var map = fileInfo.MapNo;
                    while (csvReader.Peek() != -1)
                    {
                        var lineValue = csvReader.ReadLine();
                        // Only the second row is read, and only when its first field has
                        // non-control content.
                        if (lineCount == 1 && !lineValue[0].All(c => char.IsControl(c)))
                        {
                            // Maps 1, 11, 14, 15 and 17: company from field 1. For a third field
                            // "2021041...", the month is "202104" and the group is "1".
                            if (new[] {1, 11, 14, 15, 17}.Contains(map) && lineValue.Count >= 3)
                            {
                                fileInfo.CompanyCode = lineValue[0];
                                fileInfo.BillingYearMonth = lineValue[2].Substring(0, 6);
                                fileInfo.BillingGroupCd = lineValue[2].Substring(6, 1);
                            }
                            else if (new[] {2, 3}.Contains(map) && lineValue.Count >= 6)
                            {
                                // Maps 2 and 3: company from field 3, month from the era-year
                                // value in field 5 through GetWarekiConversionYear, and group from
                                // field 6.
                                fileInfo.CompanyCode = lineValue[2];
                                var tmpyearMonth = GetWarekiConversionYear(lineValue[4]);
                                fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                                fileInfo.BillingGroupCd = lineValue[5];
                            }
                            else if (new[] {6}.Contains(map) && lineValue.Count >= 3)
                            {
                                // Map 6 takes the company from field 2.
                                fileInfo.CompanyCode = lineValue[1];
                                fileInfo.BillingYearMonth = lineValue[2].Substring(0, 6);
                                fileInfo.BillingGroupCd = lineValue[2].Substring(6, 1);
                            }
                            else if (new[] {9, 10}.Contains(map) && lineValue.Count >= 5)
                            {
                                // Maps 9 and 10 take the company from characters 2 to 6 of the
                                // file name, and split field 5 into an era-year value (first four
                                // characters) and a group (fifth character).
                                fileInfo.CompanyCode = fileInfo.FileName.Substring(1, 5);
                                var tmpyearMonth = GetWarekiConversionYear(lineValue[4].Substring(0, 4));
                                fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                                fileInfo.BillingGroupCd = lineValue[4].Substring(4, 1);
                            }
                            // Maps not listed leave the fields unset, which GetImportCheckResult
                            // later reports as InvalidFormat.
                            break;
                        }
                        lineCount++;
                    }
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。対象ファイルから基本情報を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfoWithFixed(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Only the first line is used; later lines are skipped by the break.
                var lines = GetLines(fileInfo.FilePath);
                var lineCount = 0;
                var map = fileInfo.MapNo;
                foreach (var line in lines)
                {
                    if (lineCount == 0)
                    {
                        // These maps take the company from the first five characters. The month is
                        // at index 17, except for B-EDI maps 1, 4 and 13, where it starts at index
                        // 15.
                        if (new[] {1, 4, 7, 11, 13, 14, 15, 17}.Contains(map))
                        {
                            fileInfo.CompanyCode = line.Substring(0, 5);
                            if (new[] {1, 4, 13}.Contains(map) && fileInfo.IsB_EDI)
                            {
                                fileInfo.BillingYearMonth = line.Substring(15, 6);
                                fileInfo.BillingGroupCd = line.Substring(21, 1);
                            }
                            else
                            {
                                fileInfo.BillingYearMonth = line.Substring(17, 6);
                                fileInfo.BillingGroupCd = line.Substring(23, 1);
                            }
                        }
                        else if (new[] {2}.Contains(map))
                        {
                            // Map 2 reads a six-character company at index 3. East B-EDI files
                            // instead take characters 10 to 19 of the file name.
                            fileInfo.CompanyCode = line.Substring(3, 6);
                            if (fileInfo.IsB_EDI && !fileInfo.IsWestB_EDI)
                            {
                                fileInfo.CompanyCode = fileInfo.FileName.Substring(9, 10);
                            }
                            // Maps 2, 3 and 8 read a four-digit era-year value at index 15 and the
                            // group at index 19.
                            var tmpyearMonth = GetWarekiConversionYear(line.Substring(15, 4));
                            fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                            fileInfo.BillingGroupCd = line.Substring(19, 1);
                        }
                        else if (new[] {3}.Contains(map))
                        {
                            // Map 3 uses a five-character company at index 4, and every B-EDI
                            // map-3 file uses the file name instead.
                            fileInfo.CompanyCode = line.Substring(4, 5);
                            if (fileInfo.IsB_EDI)
                            {
                                fileInfo.CompanyCode = fileInfo.FileName.Substring(9, 10);
                            }
                            var tmpyearMonth = GetWarekiConversionYear(line.Substring(15, 4));
                            fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                            fileInfo.BillingGroupCd = line.Substring(19, 1);
                        }
                        else if (new[] {8}.Contains(map))
                        {
                            // Map 8 reads the company from the line at index 9, unless the file is
                            // East B-EDI.
                            fileInfo.CompanyCode = line.Substring(9, 10);
                            if (fileInfo.IsB_EDI && !fileInfo.IsWestB_EDI)
                            {
                                fileInfo.CompanyCode = fileInfo.FileName.Substring(9, 10);
                            }
                            var tmpyearMonth = GetWarekiConversionYear(line.Substring(15, 4));
                            fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                            fileInfo.BillingGroupCd = line.Substring(19, 1);
                        }
                        else if (new[] {9, 10}.Contains(map))
                        {
                            // Maps 9 and 10 take the company from the file name and read the
                            // era-year value at index 20.
                            fileInfo.CompanyCode = fileInfo.FileName.Substring(1, 5);
                            var tmpyearMonth = GetWarekiConversionYear(line.Substring(20, 4));
                            fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                            fileInfo.BillingGroupCd = line.Substring(24, 1);
                        }
                        else if (new[] {22}.Contains(map))
                        {
                            // Maps 22 and 23 build the company from two parts of the file name: 11
                            // characters from index 1 and 2 from index 15.
                            fileInfo.CompanyCode = fileInfo.FileName.Substring(1, 11) + fileInfo.FileName.Substring(15, 2);
                            fileInfo.BillingYearMonth = line.Substring(18, 6);
                            fileInfo.BillingGroupCd = line.Substring(24, 1);
                        }
                        else if (new[] {23}.Contains(map))
                        {
                            fileInfo.CompanyCode = fileInfo.FileName.Substring(1, 11) + fileInfo.FileName.Substring(15, 2);
                            // Map 23 reads the month at index 14 instead of 18.
                            fileInfo.BillingYearMonth = line.Substring(14, 6);
                            fileInfo.BillingGroupCd = line.Substring(20, 1);
                        }
                        break;
                    }
                    lineCount++;
                }
                return;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 対象ファイルから請求番号を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNo(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // CSV reads the candidate files, and fixed-length scans the data file.
                if (fileInfo.IsCsv)
                {
                    SetBillingNoWithCsv(fileInfo);
                    return;
                }
                SetBillingNoWithFixed(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。対象ファイルから請求番号を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNoWithCsv(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                var map = fileInfo.MapNo;
                // Every candidate is read; a later file that yields a number overwrites the result
                // of an earlier one.
                foreach (var readFilePath in fileInfo.FilesToGetBillingNo)
                {
                    var candidateReadFilePath = readFilePath; 
                    // A candidate missing from the original folder is looked up in the merge
                    // folder, but only when the data file itself was merged, that is, when its
                    // folder differs from FolderPathBeforeMarge.
                    if (!File.Exists(readFilePath))
                    {
                        if (Path.GetDirectoryName(fileInfo.FilePath) != fileInfo.FolderPathBeforeMarge)
                        {
                            // Replaces the candidate's folder with the merge folder and keeps its
                            // file name.
                            var intoMargeFolderPath = readFilePath.Replace(
                                                                           Path.GetDirectoryName(
                                                                                                 readFilePath),
                                                                           defaultMargeFolder);
                            if (!File.Exists(intoMargeFolderPath))
                            {
                                // Candidates missing in both places are skipped without error.
                                Logger.Information(readFilePath + "が存在しません");
                                continue;
                            }
                            candidateReadFilePath = intoMargeFolderPath;
                        }
                        else
                        {
                            Logger.Information(readFilePath + "が存在しません");
                            continue;
                        }
                    }
                    var lineCount = 0;
                    using (var csvReader = GetCsvReaderInstance(candidateReadFilePath)) {
                        while (csvReader.Peek() != -1) {
                            var lineValue = csvReader.ReadLine();
                            // As elsewhere, the number comes from the second row.
                            if (lineCount == 1) {
                                if (new[] {1}.Contains(map) && lineValue.Count >= 8)
                                {
                                    // Map 1 joins fields 7 and 8.
                                    fileInfo.BillingNo = lineValue[6] + lineValue[7];
                                }
                                else if (new[] {2}.Contains(map) && lineValue.Count >= 2)
                                {
                                    fileInfo.BillingNo = lineValue[1];
                                }
                                else if (new[] {3}.Contains(map) && lineValue.Count >= 7)
                                {
                                    // Map 3 joins fields 6 and 7.
                                    fileInfo.BillingNo = lineValue[5] + lineValue[6];
                                }
                                else if (new[] {4, 11, 12, 17}.Contains(map) && lineValue.Count >= 7)
                                {
                                    fileInfo.BillingNo = lineValue[6];
                                }
                                else if (new[] {5, 6, 16}.Contains(map) && lineValue.Count >= 4)
                                {
                                    // Maps 5, 6 and 16 join fields 3 and 4.
                                    fileInfo.BillingNo = lineValue[2] + lineValue[3];
                                }
                                else if (new[] {7, 13, 14, 15}.Contains(map) && lineValue.Count >= 6)
                                {
                                    fileInfo.BillingNo = lineValue[5];
                                }
                                else if (new[] {8, 19, 20}.Contains(map) && lineValue.Count >= 8)
                                {
                                    fileInfo.BillingNo = lineValue[7];
                                }
                                else if (new[] {9, 10}.Contains(map) && lineValue.Count >= 1
                                         && !lineValue[0].All(c => char.IsControl(c)))
                                {
                                    fileInfo.BillingNo = lineValue[0];
                                }
                                // Rows with too few fields, or maps not listed, leave the number
                                // from earlier candidates in place.
                                break;
                            }
                            lineCount++;
                        }
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。対象ファイルから請求番号を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNoWithFixed(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // GetLines returns a list, so the Count below and the loop read the file only
                // once.
                var lines = GetLines(fileInfo.FilePath);
                var lineAllCount = lines.Count();
                var lineCount = 0;
                var map = fileInfo.MapNo;
                foreach (var line in lines)
                {
                    // A single-line B-EDI file for maps 1, 4 or 13 is a chain of 512-character
                    // records; the search starts with the second record.
                    if (new[] {1, 4, 13}.Contains(map) && lineAllCount == 1 && fileInfo.IsB_EDI)
                    {
                        fileInfo.IsOneLine = true;
                        var i = 1;
                        var breakFlag = true;
                        var oneRecordLength = 512;
                        // For example, a record at offset 1024 with "11" at its index 11 gives
                        // BillingNo = line.Substring(1041, 10).
                        while (i*oneRecordLength < line.Length && breakFlag)
                        {
                            var lineBunken =
                                line.Substring(i*oneRecordLength,
                                               oneRecordLength);
                            if (lineBunken.Substring(11, 2) == "11")
                            {
                                fileInfo.BillingNo = lineBunken.Substring(17, 10);
                                breakFlag = false;
                            }
                            i += 1;
                        }
                        // Once found, the loop ends; otherwise it logs and continues, and with
                        // lineCount still 0 the general rules below do nothing.
                        if (!breakFlag)
                        {
                            break;
                        }
                        Logger.Information("B-EDIファイルにおいてレコードを最後まで探索しましたが、有効な請求番号が設定できませんでした");
                    }
                    // Single-line West B-EDI map-2 files use 128-character records; the first
                    // record starting with "3" supplies 13 characters from its index 1.
                    if (new[] {2}.Contains(map) && lineAllCount == 1 && fileInfo.IsB_EDI && fileInfo.IsWestB_EDI)
                    {
                        fileInfo.IsOneLine = true;
                        var i = 1;
                        var breakFlag = true;
                        var oneRecordLength = 128;
                        while (i*oneRecordLength < line.Length && breakFlag)
                        {
                            var lineBunken = line.Substring(i*oneRecordLength, oneRecordLength);
                            if (lineBunken.Substring(0, 1) == "3")
                            {
                                fileInfo.BillingNo = lineBunken.Substring(1, 13);
                                breakFlag = false;
                                break;
                            }
                            i += 1;
                        }
                        if (!breakFlag)
                        {
                            break;
                        }
                        Logger.Information("B-EDIファイルにおいてレコードを最後まで探索しましたが、有効な請求番号が設定できませんでした");
                    }
                    // The general rules skip the first line, which is the header record.
                    if (lineCount >= 1)
                    {
                        if (new[] {1, 4, 7, 11, 14, 15, 17}.Contains(map))
                        {
                            // Maps 1, 4, 7, 11, 14, 15 and 17 take 10 characters from index 17 of
                            // the first line with "11" at index 11.
                            if (line.Substring(11, 2) == "11")
                            {
                                fileInfo.BillingNo = line.Substring(17, 10);
                                break;
                            }
                        }
                        else if (new[] {2}.Contains(map))
                        {
                            // Map 2 uses the first line starting with "3", and map 3 the first
                            // starting with "5".
                            if (line.Substring(0, 1) == "3")
                            {
                                fileInfo.BillingNo = line.Substring(1, 13);
                                break;
                            }
                        }
                        else if (new[] {3}.Contains(map))
                        {
                            if (line.Substring(0, 1) == "5")
                            {
                                fileInfo.BillingNo = line.Substring(16, 10);
                                break;
                            }
                        }
                        else if (new[] {8, 19, 20}.Contains(map))
                        {
                            // Maps 8, 19 and 20 take the second line's characters at index 22
                            // without any marker check.
                            fileInfo.BillingNo = line.Substring(22, 10);
                            break;
                        }
                        else if (new[] {9, 10}.Contains(map))
                        {
                            fileInfo.BillingNo = line.Substring(0, 10);
                            break;
                        }
                        else if (new[] {22, 23}.Contains(map))
                        {
                            // Maps 22 and 23 take 14 characters of the file name, starting at
                            // index 1. Maps absent from these lists leave the number unset, which
                            // GetImportCheckResult reports as InvalidFormat.
                            fileInfo.BillingNo = fileInfo.FileName.Substring(1, 14);
                            break;
                        }
                    }
                    lineCount++;
                }
                return;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// HSTファイル用の対象ファイルから基本情報を管理ファイルを除いて取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfoWithHSTRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // CSV HST files read their management file; fixed-length ones read their data
                // file.
                if (fileInfo.IsCsv)
                {
                    SetManagementInfoWithHSTRule_Csv(fileInfo);
                    return;
                }
                SetManagementInfoWithHSTRule_Fixed(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。HSTファイル用の対象ファイルから基本情報を管理ファイルを除いて取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfoWithHSTRule_Csv(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                var filePathCsv = ".csv";
                // The same management path as SetMapNoWithChkHostRule: "01", or "R1" for R, T and
                // J files.
                var fileName = Path.Combine(fileInfo.FolderPathBeforeMarge, fileInfo.ManagementFileNamePrefix) + "01" + filePathCsv;
                if (IsHikariBusiness(fileInfo))
                {
                    fileName = Path.Combine(
                                            fileInfo.FolderPathBeforeMarge,
                                            fileInfo.ManagementFileNamePrefix) + "R1" + filePathCsv;
                }
                using (var csvReader = GetCsvReaderInstance(fileName))
                {
                    var lineCount = 0;
                    var map = fileInfo.MapNo;
                    while (csvReader.Peek() != -1)
                    {
                        var lineValue = csvReader.ReadLine();
                        // The second row, when its first field has non-control content.
                        if (lineCount == 1 && !lineValue[0].All(c => char.IsControl(c)))
                        {
                            // Maps 5, 6 and 16 take the company from field 2; the month is the
                            // first six characters of field 3 and the group its 7th.
                            if (new[] {5, 6, 16}.Contains(map))
                            {
                                fileInfo.CompanyCode = lineValue[1];
                                fileInfo.BillingYearMonth = lineValue[2].Substring(0, 6);
                                fileInfo.BillingGroupCd = lineValue[2].Substring(6, 1);
                            }
                            else if (IsHikariBusiness(fileInfo))
                            {
                                // R, T and J files take the company from field 3, the era-year
                                // value from field 5 and the group from field 6.
                                fileInfo.CompanyCode = lineValue[2];
                                var tmpyearMonth = GetWarekiConversionYear(lineValue[4]);
                                fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                                fileInfo.BillingGroupCd = lineValue[5];
                            }
                            else
                            {
                                // All other HST files take the company from field 1.
                                fileInfo.CompanyCode = lineValue[0];
                                fileInfo.BillingYearMonth = lineValue[2].Substring(0, 6);
                                fileInfo.BillingGroupCd = lineValue[2].Substring(6, 1);
                            }
                            break;
                        }
                        lineCount++;
                    }
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。HSTファイル用の対象ファイルから基本情報を管理ファイルを除いて取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfoWithHSTRule_Fixed(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                var lines = GetLines(fileInfo.FilePath);
                var map = fileInfo.MapNo;
                // Uses the first line only, and the break ends the loop after one pass.
                foreach (var line in lines)
                {
                    if (new[] {5, 6, 16}.Contains(map))
                    {
                        // Maps 5, 6 and 16 read a five-character company at index 2 and the month
                        // at index 17.
                        fileInfo.CompanyCode = line.Substring(2, 5);
                        fileInfo.BillingYearMonth = line.Substring(17, 6);
                        fileInfo.BillingGroupCd = line.Substring(23, 1);
                    }
                    else if (IsHikariBusiness(fileInfo))
                    {
                        // R, T and J files take the company from the file name and read an
                        // era-year value at index 15.
                        fileInfo.CompanyCode = fileInfo.FileName.Substring(1, 5);
                        var tmpyearMonth = GetWarekiConversionYear(line.Substring(15, 4));
                        fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                        fileInfo.BillingGroupCd = line.Substring(19, 1);
                    }
                    else if (fileInfo.IsB_EDI && fileInfo.IsWestB_EDI_PRIME)
                    {
                        // West B-EDI PRIME files flag single-line input and take the company from
                        // characters 10 to 19 of the file name.
                        fileInfo.IsOneLine = lines.Count() == 1;
                        fileInfo.CompanyCode = fileInfo.FileName.Substring(9, 10);
                        var tmpyearMonth = GetWarekiConversionYear(line.Substring(15, 4));
                        fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                        fileInfo.BillingGroupCd = line.Substring(19, 1);
                    }
                    else if (fileInfo.IsB_EDI && fileInfo.IsWestB_EDI_ACCEL)
                    {
                        fileInfo.IsOneLine = lines.Count() == 1;
                        fileInfo.CompanyCode = fileInfo.FileName.Substring(9, 10);
                        var tmpyearMonth = GetWarekiConversionYear(line.Substring(15, 4));
                        fileInfo.BillingYearMonth = tmpyearMonth.ToString();
                        fileInfo.BillingGroupCd = line.Substring(19, 1);
                    }
                    else
                    {
                        // Other HST files read the company from the first five characters and the
                        // month at index 17.
                        fileInfo.CompanyCode = line.Substring(0, 5);
                        fileInfo.BillingYearMonth = line.Substring(17, 6);
                        fileInfo.BillingGroupCd = line.Substring(23, 1);
                    }
                    break;
                }
                return;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// HSTファイル用の対象ファイルから請求番号を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNoWithHSTRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // CSV uses the management file, and fixed-length scans the data file.
                if (fileInfo.IsCsv)
                {
                    SetBillingNoWithHSTRule_Csv(fileInfo);
                    return;
                }
                SetBillingNoHSTRule_Fixed(fileInfo);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CSV版。HSTファイル用の対象ファイルから請求番号を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNoWithHSTRule_Csv(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                var filePathCsv = ".csv";
                // The same "01" or "R1" management file used for the other HST readings.
                var fileName = Path.Combine(fileInfo.FolderPathBeforeMarge, fileInfo.ManagementFileNamePrefix) + "01" + filePathCsv;

                if (IsHikariBusiness(fileInfo))
                {
                    fileName = Path.Combine(
                                            fileInfo.FolderPathBeforeMarge,
                                            fileInfo.ManagementFileNamePrefix) + "R1" + filePathCsv;
                }

                using (var csvReader = GetCsvReaderInstance(fileName))
                {
                    var lineCount = 0;
                    var map = fileInfo.MapNo;

                    while (csvReader.Peek() != -1)
                    {
                        var lineValue = csvReader.ReadLine();
                        // The second row, when its first field has non-control content.
                        if (lineCount == 1 && !lineValue[0].All(c => char.IsControl(c)))
                        {
                            if (IsHikariBusiness(fileInfo))
                            {
                                // R, T and J files first take their number from field 8.
                                fileInfo.BillingNo = lineValue[7];
                            }
                            // Unset maps and maps 19 and 20 keep that value and stop here.
                            if (new[] {MAPNO_UNDEFINED, 19, 20}.Contains(map))
                            {
                                break;
                            }
                            // Other maps go on to SetBillingNo, which reads the candidate files
                            // and may overwrite the field-8 value.
                            SetBillingNo(fileInfo);
                            return;
                        }
                        lineCount++;
                    }
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長版。HSTファイル用の対象ファイルから請求番号を上から順に取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNoHSTRule_Fixed(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // The whole file is loaded once.
                var lines = GetLines(fileInfo.FilePath);
                var map = fileInfo.MapNo;
                var lineCount = 0;
                foreach (var line in lines)
                {
                    // A line made of the single character with code 26 is skipped and is not
                    // counted as a line.
                    if (line.Length == 1 && (byte) line.ToCharArray().First() == 26)
                    {
                        continue;
                    }
                    if (lineCount == 0)
                    {
                        // Map 8 takes 10 characters at index 22 of the first line and stops.
                        if (fileInfo.MapNo == 8)
                        {
                            fileInfo.BillingNo = line.Substring(22, 10);
                            return;
                        }
                        else
                        {
                            // Other maps take 12 characters there as a first value, which a later
                            // matching line may replace.
                            fileInfo.BillingNo = line.Substring(22, 12);
                        }
                    }
                    else
                    {
                        // With no map set, the first-line value is kept.
                        if (map == MAPNO_UNDEFINED)
                        {
                            break;
                        }
                        if (new[] {5, 6, 16}.Contains(map))
                        {
                            // Maps 5, 6 and 16 take 12 characters from index 10 of the first later
                            // line starting with "11".
                            if (line.Substring(0, 2) == "11")
                            {
                                fileInfo.BillingNo = line.Substring(10, 12);
                                break;
                            }
                        }
                        else
                        {
                            // Other maps take 10 characters from index 17 of the first later line
                            // with "11" at index 11.
                            if (line.Substring(11, 2) == "11")
                            {
                                fileInfo.BillingNo = line.Substring(17, 10);
                                break;
                            }
                        }
                    }
                    lineCount++;
                }
                return;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// IPOPSファイル用の対象ファイルから基本情報を管理ファイルを除いて取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetManagementInfoWithIPOPSRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                // Reads the "_1" file that sits next to the data file.
                using (var csvReader = GetCsvReaderInstance(GetManagementFilePath(fileInfo)))
                {
                    var lineCount = 0;
                    while (csvReader.Peek() != -1)
                    {
                        var lineValues = csvReader.ReadLine();
                        // Only the second row is used, but the loop still reads the whole file.
                        if (lineCount == 1)
                        {
                            // Company code and billing group are fixed IPOPSConst values, not read
                            // from the file.
                            fileInfo.CompanyCode = IPOPSConst.COMPANY_CODE;
                            // Removes slashes from field 3, so "2021/04" becomes "202104".
                            fileInfo.BillingYearMonth = lineValues[2].Replace("/", "");
                            fileInfo.BillingGroupCd = IPOPSConst.BILLING_GROUPNO;
                        }
                        lineCount++;
                    }
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// IPOPSファイル用の対象ファイルから請求番号を管理ファイルを除いて取得します
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        private void SetBillingNoWithIPOPSRule(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                using (var csvReader = GetCsvReaderInstance(GetManagementFilePath(fileInfo)))
                {
                    var lineCount = 0;
                    while (csvReader.Peek() != -1)
                    {
                        var lineValues = csvReader.ReadLine();
                        if (lineCount == 1)
                        {
                            // The billing number is field 2 of the same second row.
                            fileInfo.BillingNo = lineValues[1];
                        }
                        lineCount++;
                    }
                    return;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// IPOPSファイル用の管理ファイルのパスを取得します。
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <returns>
        /// 管理ファイルのパス
        /// </returns>
        private string GetManagementFilePath(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            // Replaces every "_2" in the file name with "_1", so "X_2.csv" becomes "X_1.csv" in
            // the same folder.
            var managementFilePath = Path.Combine(Path.GetDirectoryName(fileInfo.FilePath), fileInfo.FileName.Replace("_2", "_1"));
            Logger.TraceEndMethod(GetType());
            return managementFilePath;
        }

        /// <summary>
        /// 請求データとして扱うかを確認
        /// </summary>
        /// <param name="fileInfo">調査を行う請求ファイルの情報</param>
        /// <returns>
        /// true : 扱う
        /// false: 扱わない
        /// </returns>
        private bool IsDataFile(BillingFile fileInfo)
        {
            Logger.TraceBeginMethod(GetType(), fileInfo);
            try
            {
                var map = fileInfo.MapNo;
                // Takes the two characters before the last four, which assumes a four-character
                // extension such as ".csv"; "ABCD11.csv" gives "11". A name shorter than 6
                // characters throws ArgumentOutOfRangeException.
                var fileNameWithoutExtention = fileInfo.FileName.Substring(fileInfo.FileName.Length - 6, 2).ToUpper();
                if (fileInfo.IsIPOPS)
                {
                    // Every IPOPS file counts as data.
                    return true;
                }
                else if (new[] {1, 4, 7, 11, 12, 13, 14, 15, 17, 18}.Contains(map))
                {
                    // These maps accept only the "11" file.
                    return fileNameWithoutExtention == "11";
                }
                else if (new[] {2, 8, 19, 20, 21}.Contains(map))
                {
                    // Maps 2, 8 and 19 to 21 accept any suffix ending in '3', such as "R3" or
                    // "F3".
                    return fileNameWithoutExtention.Last() == '3';
                }
                else if (new[] {9, 10}.Contains(map))
                {
                    // Maps 9 and 10 accept suffixes ending in 4, 6, A or C.
                    return new[] {'4', '6', 'A', 'C'}.Contains(fileNameWithoutExtention.Last());
                }
                else if (new[] {5, 16}.Contains(map))
                {
                    // Maps 5 and 16 accept "12", and map 6 accepts "12" or "13".
                    return fileNameWithoutExtention == "12";
                }
                else if (new[] {6}.Contains(map))
                {
                    return fileNameWithoutExtention == "12" || fileNameWithoutExtention == "13";
                }
                else if (new[] {3}.Contains(map))
                {
                    // Map 3 accepts only "R5".
                    return fileNameWithoutExtention == "R5";
                }
                else
                {
                    // Any other map accepts a fixed set of suffixes.
                    return new[] {"11", "12", "R3", "F3", "W3", "M3"}.Contains(fileNameWithoutExtention.ToUpper());
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// コードファイルが適切かどうか検証し結果を返します。
        /// </summary>
        /// <param name="codeFileList">コードファイル群</param>
        /// <returns>成功かどうか</returns>
        /// <remarks>method CodeFileValidation</remarks>
        private CodeFileValidationResult CodeFileValidation(List<string> codeFileList)
        {
            Logger.TraceBeginMethod(GetType(), codeFileList);
            try
            {
                // An empty list gives FileNotExist without copying anything.
                if (!codeFileList.Any())
                {
                    return CodeFileValidationResult.FileNotExist;
                }
                foreach (var sourceFile in codeFileList)
                {
                    // Copies each code file into the work folder, overwriting, so the entity
                    // builders and the list comparison read the same files a download would
                    // produce.
                    File.Copy(sourceFile, Path.Combine(workFolder, Path.GetFileName(sourceFile)), true);
                }
                // Replaces any masterFiles left by an earlier download with the result for these
                // files.
                this.masterFiles = GetCodeTableFileListForUpdate();

                // An empty result means every listed file matches the saved set and the database
                // has code data.
                if (masterFiles != null && !masterFiles.Any())
                {
                    return CodeFileValidationResult.ImportedFile;
                }
                // Builds entities only for the changed files; any builder failure gives
                // InvalidFormat.
                if (!CreateEntities())
                {
                    return CodeFileValidationResult.InvalidFormat;
                }

                // Success leaves masterFiles and the entity lists ready for UpdateCode.
                return CodeFileValidationResult.Success;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// CsvReaderのインスタンスを作ります。
        /// </summary>
        /// <param name="filePath">読込ファイルパス</param>
        /// <returns>作ったリーダーを返す</returns>
        private CsvReader GetCsvReaderInstance(string filePath)
        {
            Logger.TraceBeginMethod(GetType(), filePath);
            try
            {
                // Records the path before opening, so a failure to open leaves LastReadFileName
                // pointing at the missing or locked file.
                _lastReadFileName = filePath;
                return new CsvReader(filePath);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// ファイルのコンテンツを行で読み込み、行の配列返します。
        /// </summary>
        /// <param name="filePath">読込ファイルパス</param>
        private IEnumerable<string> GetLines(string filePath)
        {
            Logger.TraceBeginMethod(GetType(), filePath);
            try
            {
                // Records the path for error reporting, as GetCsvReaderInstance does.
                _lastReadFileName = filePath;
                // ToList reads the whole file now, so read errors happen inside this call, and
                // callers can count and loop over the lines without reading the file again.
                return File.ReadLines(filePath, billingDataEncoding).ToList();
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 和暦の年月を西暦の年月に変換します。
        /// </summary>
        /// <param name="yearMonth">和暦の年月</param>
        /// <returns>西暦の年月</returns>
        private int GetWarekiConversionYear(string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), yearMonth);
            try
            {
                // Parses the four-digit era-year value; non-numeric text throws FormatException,
                // which becomes InvalidFormat.
                var year = int.Parse(yearMonth);
                // Adds a century offset from the base year: values from 100 to 1099 use base plus
                // 30. With a base of 2000, "0512" gives 512 + 203000 = 203512, "1205" gives 1205 +
                // 200000 = 201205, and "0099" gives 200099.
                return year + (year < 1100 && year >= 100 ? warekiConversionBaseYear + 30 : warekiConversionBaseYear) * 100;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
    }
}
