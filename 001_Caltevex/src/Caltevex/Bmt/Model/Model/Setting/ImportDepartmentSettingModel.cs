/*
 * Imports a department hierarchy and the lines assigned to it from a CSV file into the work
 * database for a range of year-months. A caller first runs Check, which detects the file format
 * from the first row's column count, converts each row and records length problems in CheckNGList,
 * each only once. Import will not run until Check has been called. Import then re-reads the file
 * through ParseCSV, which turns the rows into a flat list of departments and a list of
 * line-to-department links, reusing any name already seen under the same parent. Import then
 * replaces the department data for the term inside one transaction. The format field, set while
 * reading, decides how ConvertToEntity maps columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Transactions;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.IO;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.Model.Setting
{
    /// <summary>
    /// 部課設定登録_Model
    /// </summary>
    public class ImportDepartmentSettingModel
    {

        /// <summary>
        /// Result of Check: CheckOK when no problem was recorded, CheckNG when CheckNGList has
        /// entries, and Error when the file is missing, the first row's column count matches
        /// neither format, or an exception was caught.
        /// </summary>
        public enum CheckResult
        {
            CheckOK = 0,
            CheckNG = 1,
            Error = 2,
        }

        /// <summary>
        /// Confirm marks names that ParseCSV will cut to the byte limit on import; Error marks an
        /// over-long line number, which ParseCSV stores without cutting.
        /// </summary>
        public enum CheckType
        {
            Confirm = 0,
            Error = 1,
        }

        /// <summary>
        /// One reported problem. Equality by message and type lets CheckItemLength keep each
        /// distinct problem once, however many rows or columns hit it.
        /// </summary>
        public class CheckNGItem
        {
            public string Message { get; set; }
            public CheckType Type { get; set; }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (!(obj is CheckNGItem))
                {
                    return false;
                }

                var other = (CheckNGItem)obj;

                return Message == other.Message && Type == other.Type;
            }

            public override int GetHashCode()
            {
                // Built from the same two members as Equals, so equal items hash alike.
                return Message.GetHashCode() ^ Type.GetHashCode();
            }
        }

        /// <summary>
        /// Unknown is the field's default value, so ConvertToEntity throws if it runs before a
        /// reader has detected a format.
        /// </summary>
        private enum FileFormat
        {
            Unknown = 0,
            VB = 1,
            Access = 2,
        }

        #region Properties

        /// <summary>
        /// Emptied at the start of each Check call and refilled by it.
        /// </summary>
        public List<CheckNGItem> CheckNGList { get; private set; }
        /// <summary>
        /// Set by FillYearMonthList; stays null, or keeps its previous value, when that call fails.
        /// </summary>
        public List<DateTime> YearMonthList { get; private set; }

        #endregion

        #region Private field

        private string _tranDb1ConnectionString;
        private string _masterDbConnectionString;
        private string _workDbConnectionString;
        private string _tranDb1Name;
        private string _tranDb2Name;
        private string _tranDb3Name;
        private string _workDbName;
        private string _masterDbName;
        /// <summary>
        /// Only passed on to the DepartmentSettingModel that ParseCSV creates to allocate
        /// department codes.
        /// </summary>
        private int _purposeListItemCount;

        /// <summary>
        /// Set in Check's finally block, so any Check call, even one that returns Error or throws
        /// inside, unlocks Import.
        /// </summary>
        private bool _checked;

        /// <summary>
        /// Shared by Check, ParseCSV and ConvertToEntity; each reader sets it from the first row
        /// before converting any row.
        /// </summary>
        private FileFormat format;

        /// <summary>
        /// Built by ParseCSV and read by Import. Each entry holds its own code and name, its
        /// parent's level and code, and the ancestor codes for levels 1 to 5.
        /// </summary>
        private List<ImportDepartmentSettingItem> departmentList;
        /// <summary>
        /// Gets at most one entry per CSV row, pointing that row's line number at the deepest
        /// department named on the row.
        /// </summary>
        private List<ImportLineItem> lineLinkList;

        #endregion

        #region Constructors

        /// <summary>
        /// 部課設定登録_Modelクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="purposeListItemCount"></param>
        /// <param name="masterDbConnectionString"></param>
        public ImportDepartmentSettingModel(string tranDb1Name, string tranDb2Name, string tranDb3Name, string workDbName, string masterDbName, string tranDb1ConnectionString, string masterDbConnectionString, string workDbConnectionString, int purposeListItemCount)
        {
            // Created once here; Check clears this list rather than replacing it, so the same
            // instance lasts for the model's lifetime.
            CheckNGList = new List<CheckNGItem>();

            _tranDb1ConnectionString = tranDb1ConnectionString;
            _masterDbConnectionString = masterDbConnectionString;
            _workDbConnectionString = workDbConnectionString;

            _tranDb1Name = tranDb1Name;
            _tranDb2Name = tranDb2Name;
            _tranDb3Name = tranDb3Name;
            _workDbName = workDbName;
            _masterDbName = masterDbName;

            _purposeListItemCount = purposeListItemCount;
        }

        #endregion

        #region Public method

        /// <summary>
        /// 対象年月リストの取得を行います。
        /// </summary>
        /// <returns></returns>
        public bool FillYearMonthList()
        {
            Logger.TraceBeginMethod(GetType());
            try
            {
                // Any exception, including one from opening the data access, is logged and turned
                // into false.
                using (var da = new InitializeDepartmentSettingDataAccess(_tranDb1ConnectionString, _workDbConnectionString))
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
        /// 読込ファイル検証
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>検証結果</returns>
        /// ①  検証対象
        ///鉛筆部課情報(csv)の文字列チェック
        ///全角10文字（半角20文字）を超える部課名称が存在します。
        ///「全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？」のメッセージを出して、OKならば以下全て半角20文字まで取込。
        ///
        ///② 検証対象
        ///鉛筆部課情報(csv)の文字列チェック
        ///全角25文字（半角50文字）を超える利用用途名称が存在します。
        ///「全角25文字（半角50文字）を超える利用用途名称が存在しますが、全角25文字（半角50文字）までの名称で登録します。よろしいですか？」のメッセージを出して、OKならば以下全て半角50文字まで取込。
        ///
        ///③ 検証対象
        ///回線番号長が半角16文字を超えて存在
        ///回線番号が不正
        public CheckResult Check(string filePath)
        {
            Logger.TraceBeginMethod(GetType(), filePath);
            try
            {
                CheckNGList.Clear();
                if (!File.Exists(filePath))
                {
                    Logger.Error("ファイルが存在しません。");
                    return CheckResult.Error;
                }
                using (var reader = new CsvReader(filePath, DepartmentSettingCsvInfo.Enc))
                {
                    // The first row's column count picks the format; any other count ends the
                    // check with Error before any row is checked.
                    var inputLine = reader.ReadLine();

                    //読込ファイル
                    //列数7列なら旧VB形式、列数9列ならアクセスBMTソフト形式
                    switch (inputLine.Count)
                    {
                        case DepartmentSettingCsvInfo.VBFormatColumnsCount:
                            format = FileFormat.VB;
                            break;
                        case DepartmentSettingCsvInfo.AccessFormatColumnsCount:
                            format = FileFormat.Access;
                            break;
                        default:
                            Logger.Error("ファイルフォーマットが不正です。");
                            return CheckResult.Error;
                    }

                    // In Access format the first row is replaced by the second, so the first row
                    // is never checked; in VB format the first row is data.
                    DepartmentSettingFileItem item = ConvertToEntity(inputLine);
                    if (format == FileFormat.Access)
                    {
                        item = ConvertToEntity(reader.ReadLine());
                    }

                    this.CheckItem(item);
                    // Peek returns -1 at end of file, so every remaining row goes through
                    // CheckItem.
                    while (reader.Peek() != -1)
                    {
                        item = ConvertToEntity(reader.ReadLine());
                        this.CheckItem(item);
                    }
                }

                if (CheckNGList.Any())
                {
                    return CheckResult.CheckNG;
                }
                return CheckResult.CheckOK;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return CheckResult.Error;
            }
            finally
            {
                // Runs on every exit path, including the Error returns and caught exceptions.
                _checked = true;
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// Applies the byte-length rules to one row: the five department names and the purpose are
        /// measured with Confirm, and the line number with Error.
        /// </summary>
        private void CheckItem(DepartmentSettingFileItem item)
        {
            //① 検証対象
            //鉛筆部課情報(csv)の文字列チェック
            //全角10文字（半角20文字）を超える部課名称が存在
            CheckItemLength(
                item.DepartmentName1,
                DepartmentSettingCsvInfo.DepartmentNameMaxByteLength,
                CheckType.Confirm,
                "(C0009)全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？");
            CheckItemLength(
                item.DepartmentName2,
                DepartmentSettingCsvInfo.DepartmentNameMaxByteLength,
                CheckType.Confirm,
                "(C0009)全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？");
            CheckItemLength(
                item.DepartmentName3,
                DepartmentSettingCsvInfo.DepartmentNameMaxByteLength,
                CheckType.Confirm,
                "(C0009)全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？");
            CheckItemLength(
                item.DepartmentName4,
                DepartmentSettingCsvInfo.DepartmentNameMaxByteLength,
                CheckType.Confirm,
                "(C0009)全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？");
            CheckItemLength(
                item.DepartmentName5,
                DepartmentSettingCsvInfo.DepartmentNameMaxByteLength,
                CheckType.Confirm,
                "(C0009)全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？");
            // ②検証対象
            //鉛筆部課情報(csv)の文字列チェック
            //全角25文字（半角50文字）を超える利用用途名称が存在
            CheckItemLength(
                item.Purpose,
                DepartmentSettingCsvInfo.PurposeMaxByteLength,
                CheckType.Confirm,
                "(C0010)全角25文字（半角50文字）を超える利用用途名称が存在しますが、全角25文字（半角50文字）までの名称で登録します。よろしいですか？");

            // ③検証対象
            // 回線番号長が半角16文字を超えて存在
            // 回線番号が不正
            CheckItemLength(
                item.LineNumber,
                DepartmentSettingCsvInfo.LineNumberMaxByteLength,
                CheckType.Error,
                "(E0020)回線番号が不正です。");
        }

        private void CheckItemLength(string text, int length, CheckType type, string message)
        {
            var checkNGItem = new CheckNGItem { Message = message, Type = type };
            // Length is measured in bytes of the CSV encoding, the same measure ParseCSV uses when
            // cutting names. An item already in the list is not added again. For example, three
            // rows with an over-long department name yield a single C0009 entry.
            if (DepartmentSettingCsvInfo.Enc.GetByteCount(text) > length && !CheckNGList.Contains(checkNGItem))
            {
                CheckNGList.Add(checkNGItem);
            }
        }

        /// <summary>
        /// 要読込ファイルから部課・回線リンクファイルへの取込
        /// </summary>
        /// <param name="filePath">読込ファイルパス</param>
        /// <returns>取込結果</returns>
        public bool Import(string filePath, DateTime termStartDateTime, DateTime termEndDateTime)
        {
            Logger.TraceBeginMethod(GetType(), filePath, termStartDateTime, termEndDateTime);

            // Only requires that Check ran at some point; its result, including CheckNG entries of
            // type Error, is not looked at here.
            if (!_checked)
            {
                throw new InvalidOperationException("Checkメソッドが実行されていません。");
            }

            try
            {
                // 指定年月の取得
                var strMinYearMonth = termStartDateTime.ToYearMonthString(); // YM形式文字列
                var strMaxYearMonth = termEndDateTime.ToYearMonthString(); // YM形式文字列

                if (!File.Exists(filePath))
                {
                    Logger.Error("ファイルが存在しません。");
                    return false;
                }

                // ParseCSV fills departmentList and lineLinkList; when it returns false, nothing
                // has yet been written to the database.
                if (!this.ParseCSV(filePath))
                {
                    return false;
                }

                using (var da = new ImportDepartmentSettingDataAccess(_workDbConnectionString))
                {
                    // The five steps share one transaction with a one-day timeout. If any step
                    // throws, Complete is skipped, the scope rolls back, and the catch returns
                    // false. Old rows for the term are removed before the new lists are inserted,
                    // and billing is recalculated last.
                    using (var ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(1, 0, 0, 0)))
                    {
                        //更新中年月の回線と部課の組合せを切る
                        da.UpdateDepartmentLineLink(strMinYearMonth, strMaxYearMonth);
                        //更新中年月の部課情報を削除
                        da.DeleteDepartmentInfo(strMinYearMonth, strMaxYearMonth);
                        //更新中年月の回線と部課リンク情報を削除
                        da.DeleteDepartmentLink(strMinYearMonth, strMaxYearMonth);
                        //更新中年月へ部課情報のinsert
                        da.InsertDepartmentInfo(this.departmentList, this.lineLinkList, strMinYearMonth, strMaxYearMonth);
                        //再計算実行（更新中年月）
                        da.ExecuteRecalcBilling(strMinYearMonth, strMaxYearMonth);

                        ts.Complete();
                    }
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

        #region PrivateMethod

        /// <summary>
        /// CSVファイルパース処理
        /// </summary>
        /// <param name="filePath">CSVファイルパス</param>
        /// <returns></returns>
        private bool ParseCSV(string filePath)
        {
            // Builds departmentList and lineLinkList from the file. A department is matched by
            // parent level, parent code and name, so a name repeated under the same parent on a
            // later row reuses the existing code instead of getting a new one. Returns false on an
            // unknown format or a failed code allocation; other exceptions go up to Import's
            // catch.
            using (var reader = new CsvReader(filePath, DepartmentSettingCsvInfo.Enc))
            {
                //DB格納用データクラスのリスト
                departmentList = new List<ImportDepartmentSettingItem>();
                lineLinkList = new List<ImportLineItem>();
                //未所属の値を取込リストへ格納
                {
                    // The unassigned department always comes first, at level 1 under the root
                    // parent code. Access rows with an empty first name are given its name and so
                    // attach to it.
                    var insertData = new ImportDepartmentSettingItem();
                    insertData.DepartmentCode = "0000000000000001";
                    insertData.DepartmentName = "未所属";
                    insertData.UpDepartmentLv = 0;
                    insertData.UpDepartmentCode = "0000000000000000";
                    insertData.Lv1DepartmentCode = "0000000000000001";
                    insertData.Lv2DepartmentCode = string.Empty;
                    insertData.Lv3DepartmentCode = string.Empty;
                    insertData.Lv4DepartmentCode = string.Empty;
                    insertData.Lv5DepartmentCode = string.Empty;

                    departmentList.Add(insertData);
                }

                // CSVパース&取込情報格納処理
                var inputLine = reader.ReadLine();

                //読込ファイル
                //列数7列なら旧VB形式、列数9列ならアクセスBMTソフト形式
                switch (inputLine.Count)
                {
                    case DepartmentSettingCsvInfo.VBFormatColumnsCount:
                        format = FileFormat.VB;
                        break;
                    case DepartmentSettingCsvInfo.AccessFormatColumnsCount:
                        format = FileFormat.Access;
                        break;
                    default:
                        Logger.Error("ファイルフォーマットが不正です。");
                        return false;
                }

                // As in Check, the Access format's first row is dropped and the second is the
                // first data row.
                DepartmentSettingFileItem item = ConvertToEntity(inputLine);
                if (format == FileFormat.Access)
                {
                    item = ConvertToEntity(reader.ReadLine());
                }

                // Used only to allocate codes for departments that no earlier row created.
                DepartmentSettingModel model = new DepartmentSettingModel(_tranDb1Name, _tranDb2Name, _tranDb3Name, _workDbName, _masterDbName, _tranDb1ConnectionString, _masterDbConnectionString, _workDbConnectionString, _purposeListItemCount);
                bool isFirst = true;
                // isFirst makes the row already read go through the loop even when it is the last
                // in the file; later rows are read at the top of each pass.
                while (isFirst || reader.Peek() != -1)
                {
                    if (!isFirst)
                    {
                        item = ConvertToEntity(reader.ReadLine());
                    }

                    isFirst = false;

                    // 上位部課属性ID
                    int emptyUpDeptLvId = 0;
                    // These two values track the current parent. They start at the root and move
                    // down one level each time a level is matched or created, so each lookup is
                    // limited to children of the department reached for the level above.
                    string emptyUpDeptCode = "0000000000000000";

                    //　取込全量の部課リンク情報
                    string deptCode = string.Empty;
                    string pDeptCodeLv1 = string.Empty;
                    string pDeptCodeLv2 = string.Empty;
                    string pDeptCodeLv3 = string.Empty;
                    string pDeptCodeLv4 = string.Empty;
                    string pDeptCodeLv5 = string.Empty;
                    // Names are cut to the byte limit before matching, so two names that differ
                    // only beyond the limit become the same department.
                    string registStr1 = item.DepartmentName1.SubstringByte(DepartmentSettingCsvInfo.DepartmentNameMaxByteLength, DepartmentSettingCsvInfo.Enc); // 部課① 最大長文字列
                    var insertDepartmentData = new ImportDepartmentSettingItem();
                    var insertLineData = new ImportLineItem();

                    //1列目の処理
                    //DB登録値と一致したら取込には含めないが、上位部課を更新する
                    foreach (var dept in this.departmentList)
                    {
                        // Level-1 match: a department under the root with the same name. Its code
                        // becomes the parent for level 2 and the row's Lv1 code.
                        if ((dept.UpDepartmentLv == emptyUpDeptLvId) && (dept.UpDepartmentCode == emptyUpDeptCode) && (dept.DepartmentName == registStr1)) //第１階層と同じ組合せが登録存在
                        {
                            emptyUpDeptLvId = 1;
                            emptyUpDeptCode = dept.DepartmentCode;
                            deptCode = dept.DepartmentCode; // 部課リンク情報を構成
                            pDeptCodeLv1 = dept.DepartmentCode;
                            break;
                        }
                    }

                    // Still at the root means no match: a code is allocated and a level-1
                    // department is added whose Lv1 code is its own code.
                    if (emptyUpDeptLvId == 0)
                    {
                        // 部課コードの採番
                        deptCode = model.GetNewDepartmentCode();
                        // This value signals that the code range is used up, and an empty result
                        // means there is no allocation data. Either case aborts the whole parse,
                        // so Import writes nothing.
                        if (deptCode == "1000000000000000")
                        {
                            // コードが最大値に達したら異常
                            Logger.Error("(E0015)部課コードが最大値(9999999999999999)に達しました。これ以上部課を作成できません。");
                            return false;
                        }
                        else if (string.IsNullOrEmpty(deptCode))
                        {
                            // コードが残存していない異常
                            Logger.Error("(E0016)部課コード採番Ｍにデータがありません。部課コードの採番に失敗しました。");
                            return false;
                        }

                        insertDepartmentData.DepartmentCode = deptCode;
                        insertDepartmentData.DepartmentName = registStr1;
                        insertDepartmentData.UpDepartmentLv = emptyUpDeptLvId;
                        insertDepartmentData.UpDepartmentCode = emptyUpDeptCode;
                        insertDepartmentData.Lv1DepartmentCode = deptCode;
                        insertDepartmentData.Lv2DepartmentCode = string.Empty;
                        insertDepartmentData.Lv3DepartmentCode = string.Empty;
                        insertDepartmentData.Lv4DepartmentCode = string.Empty;
                        insertDepartmentData.Lv5DepartmentCode = string.Empty;
                        emptyUpDeptLvId = 1;
                        emptyUpDeptCode = insertDepartmentData.DepartmentCode;
                        pDeptCodeLv1 = deptCode; // 部課リンク情報を構成
                        this.departmentList.Add(insertDepartmentData);
                    }

                    // 2列目以降の処理
                    // 2列目以降（存在した場合）は一致して存在したら取込に含めないが上位部課を更新する、
                    // 存在しなければ取込に含める
                    for (int lv = 2; lv <= 5; lv++)
                    {
                        // 部課リンク情報の採番もれを避けるためここで毎回初期化しておく
                        insertDepartmentData = new ImportDepartmentSettingItem();
                        // Levels 2 to 5 follow the same match-or-create rule, each under the
                        // department chosen at the previous level.
                        string importDepartmentName = string.Empty;
                        switch (lv)
                        {
                            case 2: importDepartmentName = item.DepartmentName2; break;
                            case 3: importDepartmentName = item.DepartmentName3; break;
                            case 4: importDepartmentName = item.DepartmentName4; break;
                            case 5: importDepartmentName = item.DepartmentName5; break;
                        }

                        importDepartmentName = importDepartmentName.SubstringByte(DepartmentSettingCsvInfo.DepartmentNameMaxByteLength, DepartmentSettingCsvInfo.Enc);
                        // An empty name ends the hierarchy for this row: the else branch links the
                        // line and breaks, so names in deeper columns after an empty one are
                        // ignored.
                        if (!string.IsNullOrEmpty(importDepartmentName))
                        {
                            //DB登録値と一致したら取込には含めないが、上位部課を更新する
                            foreach (var dept in this.departmentList)
                            {
                                // Only a child of the department reached at the previous level can
                                // match, because emptyUpDeptLvId equals lv-1 here; a match moves
                                // it to lv, which skips the creation below.
                                if ((dept.UpDepartmentLv == emptyUpDeptLvId) && (dept.UpDepartmentCode == emptyUpDeptCode) && (dept.DepartmentName == importDepartmentName)) //第*階層と同じ組合せが登録存在
                                {
                                    emptyUpDeptLvId = lv;
                                    emptyUpDeptCode = dept.DepartmentCode;
                                    deptCode = dept.DepartmentCode; // 部課リンク情報を構成

                                    switch (lv)
                                    {
                                        case 2: pDeptCodeLv2 = dept.DepartmentCode; break;
                                        case 3: pDeptCodeLv3 = dept.DepartmentCode; break;
                                        case 4: pDeptCodeLv4 = dept.DepartmentCode; break;
                                        case 5: pDeptCodeLv5 = dept.DepartmentCode; break;
                                    }

                                    break;
                                }
                            }

                            //登録されていなかったら
                            if (emptyUpDeptLvId != lv)
                            {
                                // 部課コードの採番
                                deptCode = model.GetNewDepartmentCode();
                                if (deptCode == "1000000000000000")
                                {
                                    // コードが最大値に達したら異常
                                    Logger.Error("(E0015)部課コードが最大値(9999999999999999)に達しました。これ以上部課を作成できません。");
                                    return false;
                                }
                                else if (string.IsNullOrEmpty(deptCode))
                                {
                                    // コードが残存していない異常
                                    Logger.Error("(E0016)部課コード採番Ｍにデータがありません。部課コードの採番に失敗しました。");
                                    return false;
                                }

                                // A new department records the ancestor codes gathered so far, and
                                // slots deeper than lv stay empty. Example: a row X,Y with no
                                // earlier match creates A at level 1, then B with parent level 1,
                                // parent code A, Lv1 A and Lv2 B.
                                insertDepartmentData.DepartmentCode = deptCode;
                                insertDepartmentData.DepartmentName = importDepartmentName;
                                insertDepartmentData.UpDepartmentLv = emptyUpDeptLvId;
                                insertDepartmentData.UpDepartmentCode = emptyUpDeptCode;

                                switch (lv)
                                {
                                    case 2: pDeptCodeLv2 = deptCode; break;
                                    case 3: pDeptCodeLv3 = deptCode; break;
                                    case 4: pDeptCodeLv4 = deptCode; break;
                                    case 5: pDeptCodeLv5 = deptCode; break;
                                }

                                insertDepartmentData.Lv1DepartmentCode = pDeptCodeLv1;
                                insertDepartmentData.Lv2DepartmentCode = pDeptCodeLv2;
                                insertDepartmentData.Lv3DepartmentCode = pDeptCodeLv3;
                                insertDepartmentData.Lv4DepartmentCode = pDeptCodeLv4;
                                insertDepartmentData.Lv5DepartmentCode = pDeptCodeLv5;
                                // The department just added becomes the parent for the next level.
                                emptyUpDeptLvId = lv;
                                emptyUpDeptCode = deptCode;
                                this.departmentList.Add(insertDepartmentData);
                            }

                            // 回線情報は常に取込に含める
                            // ただし５階層全部が空白の場合は含めない
                            // 回線がセットでなかったなら情報なしとして回線部分を利用しない
                            if (lv == 5 && !string.IsNullOrEmpty(item.LineNumber))
                            {
                                // All five levels are named, so the line is linked to the level-5
                                // department. A row without a line number still adds its
                                // departments but no link.
                                insertLineData.DepartmentCode = deptCode;
                                insertLineData.LineNumber = item.LineNumber;
                                insertLineData.Purpose = item.Purpose.SubstringByte(DepartmentSettingCsvInfo.PurposeMaxByteLength, DepartmentSettingCsvInfo.Enc);
                                this.lineLinkList.Add(insertLineData);
                            }
                        }
                        else
                        {
                            // 5階層目が空白で1-4階層目までは満たしている場合の処理
                            // 回線がセットでなかったなら情報なしとして回線部分を利用しない
                            if (string.IsNullOrEmpty(item.LineNumber))
                            {
                                // No line number: the departments already added for this row stay,
                                // and only the link is skipped.
                                break;
                            }

                            // The line is linked to the deepest department reached, held in
                            // deptCode from the last matched or created level. Example: X,Y with
                            // level 3 empty links the line to Y's code.
                            insertLineData.DepartmentCode = deptCode;
                            insertLineData.LineNumber = item.LineNumber;
                            insertLineData.Purpose = item.Purpose.SubstringByte(DepartmentSettingCsvInfo.PurposeMaxByteLength, DepartmentSettingCsvInfo.Enc);
                            this.lineLinkList.Add(insertLineData);
                            break;
                        }
                    }
                }
            }

            return true;
        }

        private DepartmentSettingFileItem ConvertToEntity(List<string> inputLine)
        {
            // Maps one row by the current format; columns past the row's end read as empty. VB
            // uses columns 0 to 4 for names, 5 for the line number and 6 for the purpose. Access
            // uses 0 to 4 for names, 5 for the purpose and 7 for the line number, does not read
            // column 6, and gives an empty first name the unassigned department's name.
            DepartmentSettingFileItem retVal = new DepartmentSettingFileItem();
            switch (format)
            {
                case FileFormat.VB:
                    retVal.DepartmentName1 = getEmptyIfOutOfRange(inputLine, 0);
                    retVal.DepartmentName2 = getEmptyIfOutOfRange(inputLine, 1);
                    retVal.DepartmentName3 = getEmptyIfOutOfRange(inputLine, 2);
                    retVal.DepartmentName4 = getEmptyIfOutOfRange(inputLine, 3);
                    retVal.DepartmentName5 = getEmptyIfOutOfRange(inputLine, 4);
                    retVal.LineNumber = getEmptyIfOutOfRange(inputLine, 5);
                    retVal.Purpose = getEmptyIfOutOfRange(inputLine, 6);
                    break;
                case FileFormat.Access:
                    retVal.DepartmentName1 = getEmptyIfOutOfRange(inputLine, 0);
                    if (string.IsNullOrEmpty(retVal.DepartmentName1))
                    {
                        retVal.DepartmentName1 = "未所属";
                    }
                    retVal.DepartmentName2 = getEmptyIfOutOfRange(inputLine, 1);
                    retVal.DepartmentName3 = getEmptyIfOutOfRange(inputLine, 2);
                    retVal.DepartmentName4 = getEmptyIfOutOfRange(inputLine, 3);
                    retVal.DepartmentName5 = getEmptyIfOutOfRange(inputLine, 4);
                    retVal.LineNumber = getEmptyIfOutOfRange(inputLine, 7);
                    retVal.Purpose = getEmptyIfOutOfRange(inputLine, 5);
                    break;
                default:
                    throw new InvalidOperationException("想定されていない値です。");
            }

            return retVal;
        }

        private string getEmptyIfOutOfRange(List<string> list, int index)
        {
            // A null or short row yields empty strings instead of failing, so rows missing
            // trailing columns are accepted.
            if (list == null)
            {
                return string.Empty;
            }
            if (list.Count <= index)
            {
                return string.Empty;
            }
            return list[index];
        }


        #endregion

    }
}
