/*
 * Reads one billing file in one of several layouts and inserts each accepted record as a
 * ファイル読込ワークＤ row through dataContext, one insert command per record. The layouts are plain
 * fixed-length lines, lines holding several fixed-size records, kanji-code files for map numbers
 * 5/16 and 6 (each in a fixed or EDI variant), and IPOPS CSV. ImportDataWithKanji picks the layout
 * by MapNo, then the MapNo5_16 and MapNo6 methods pick a reader by IsB_EDI. Every reader copies
 * the same header values from BillingFile (map number, company code, billing month, first
 * character of BillingGroupCd, file index) and sets its own 読込順 and data columns. Files are
 * streamed, so rows are inserted while the file is still being read.
 */
namespace Caltevex.Bmt.Model.DataAccess
{
    using Caltevex.Bmt.BMTCommon.IO;
    using Caltevex.Bmt.BMTool.Utility;
    using Caltevex.Bmt.Model.DataAccess.Dbml.Work;
    using Caltevex.Bmt.Model.DataAccess.Entity;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    ///  データ取込みの取込処理に対する情報を取得・登録・更新を行います。
    /// </summary>
    public partial class DataImportDataAccess : IDisposable
    {
        /// <summary>
        /// 固定長でデータを取込みます。
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithFixed(BillingFile importFile, int fileIdx)
        {
            // Each method pairs TraceBeginMethod with a TraceEndMethod in finally, so the end
            // trace is written even when reading, Substring or an insert throws.
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            // Nothing is caught here: a read error, an out-of-range Substring or a failed insert
            // goes to the caller after the end trace, and rows already inserted for this file stay
            // executed.
            try
            {
                // 判定列に判定区分値リストが含まれているかを調べる関数識別子を取得
                Func<FixedFileJudgingParameter, string, bool> isDataRecord = (judgedParam, record) =>
                {
                    // An empty line is rejected before Substring, which would otherwise throw. A
                    // non-empty line shorter than FixJudgeStart - 1 + FixJudgeSize still throws
                    // ArgumentOutOfRangeException.
                    if (record.Length == 0)
                    {
                        return false;
                    }

                    // FixJudgeStart is 1-based, hence the -1. For example, start 5 and size 2 give
                    // Substring(4, 2), the 5th and 6th characters. The slice must equal an entry
                    // of JudgeKbnList exactly, with no trimming.
                    string judgeVal = record.Substring(judgedParam.FixJudgeStart - 1, judgedParam.FixJudgeSize);
                    return judgedParam.JudgeKbnList.Contains(judgeVal);
                };

                // The filter that follows keeps a line only if it has no control character and
                // passes the judge for this map number. File.ReadLines and Where are lazy, so
                // lines are read, filtered and inserted one at a time inside the foreach, and the
                // file stays open until the loop ends.
                int mapNo = importFile.MapNo;

                // データレコードと判断できるレコードを抽出
                IEnumerable<string> dataRecordList = File.ReadLines(importFile.FilePath, this.billingDataEncoding).
                    Where(text => text.ToCharArray().All(c => { return !Char.IsControl(c); }) && isDataRecord(this.fixedFileJudgeParameterEachMapNo[mapNo], text));

                // 抽出したデータレコードを格納
                int jyusun = 0;
                foreach (string dataRecord in dataRecordList)
                {
                    jyusun++;
                    // The whole accepted line goes unsplit into データ001. The billing number is
                    // taken with an empty edit date, and 請求郡 is the first character of
                    // BillingGroupCd, which throws if that code is empty.
                    ファイル読込ワークＤ belong = this.InitializedFileReadWorkdDFactoryByNull();

                    // マッピングＮｏ
                    belong.マッピングＮｏ = importFile.MapNo;

                    // 会社コード
                    belong.会社コード = importFile.CompanyCode;

                    // 請求年月
                    belong.請求年月 = importFile.BillingYearMonth;

                    //// 請求郡
                    belong.請求郡 = importFile.BillingGroupCd[0];

                    // 請求番号
                    belong.請求番号 = this.GetLineBillingNoFixed(importFile, dataRecord, string.Empty);

                    // ＩＰＯＰＳファイル番号
                    belong.ファイル番号 = fileIdx;

                    // 読込順
                    belong.読込順 = jyusun;

                    // データ
                    belong.データ001 = dataRecord;

                    // ファイル読込W(D)の挿入SQL作成
                    this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 固定長でデータを取込みます(二端末用データ)
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        /// <param name="recordSize">レコードサイズ</param>
        private void ImportDataWithOneLineFixedData(BillingFile importFile, int fileIdx, int recordSize)
        {
            // Treats each physical line as a run of recordSize-character records and inserts each
            // record that passes the judge as its own row.
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                // 判定列に判定区分値リストが含まれているかを調べる関数識別子を取得
                Func<FixedFileJudgingParameter, string, bool> isDataRecord = (judgedParam, record) =>
                {
                    // This lambda has no empty check. Every chunk passed to it is exactly
                    // recordSize long, so it throws only when recordSize is smaller than the judge
                    // column span.
                    string judgeVal = record.Substring(judgedParam.FixJudgeStart - 1, judgedParam.FixJudgeSize);
                    return judgedParam.JudgeKbnList.Contains(judgeVal);
                };

                int mapNo = importFile.MapNo;

                // ファイルのレコードを読込
                IEnumerable<string> records = File.ReadLines(importFile.FilePath, this.billingDataEncoding);

                // 抽出したデータレコードを格納
                foreach (string record in records)
                {
                    // i starts at 1, so the chunk at offset 0 of each line is never examined or
                    // inserted. Chunks begin at recordSize, 2×recordSize and so on.
                    int i = 1;
                    bool keepReading = true;
                    // readOrder restarts at zero for every physical line, so 読込順 begins again at 1
                    // on each line while ファイル番号 stays the same for the whole file.
                    int readOrder = 0;
                    // The loop runs while the chunk start lies inside the line. With recordSize
                    // 100 and length 300, i=1 reads offsets 100–199, i=2 reads 200–299, and i=3
                    // stops because 300 < 300 is false. With length 250, i=2 calls Substring(200,
                    // 100) with only 50 characters left and throws.
                    while ((i * recordSize < record.Length) & keepReading)
                    {
                        string dataRecord = record.Substring(i * recordSize, recordSize);
                        // A rejected chunk inserts nothing but still advances i. The billing
                        // number below is derived from the whole physical line rather than from
                        // the chunk, so all chunks of one line share it, while データ001 receives
                        // only the chunk.
                        if (isDataRecord(this.fixedFileJudgeParameterEachMapNo[mapNo], dataRecord))
                        {
                            readOrder++;

                            ファイル読込ワークＤ belong = this.InitializedFileReadWorkdDFactoryByNull();

                            // マッピングＮｏ
                            belong.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belong.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belong.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belong.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belong.請求番号 = this.GetLineBillingNoFixed(importFile, record, string.Empty);

                            // ＩＰＯＰＳファイル番号
                            belong.ファイル番号 = fileIdx;

                            // 読込順
                            belong.読込順 = readOrder;

                            // データ
                            belong.データ001 = dataRecord;

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                        }

                        // The increment sits outside the if, so a rejected chunk also moves the
                        // loop forward; otherwise the same chunk would be tested forever.
                        i++;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 漢字コードでデータを取込みます。
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        /// <returns>取込成功ならtrue、失敗ならfalse</returns>
        private bool ImportDataWithKanji(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                int mapNo = importFile.MapNo;
                // Map numbers 5 and 16 share one layout and 6 has another. Any other map number
                // imports nothing and still returns true.
                if (new int[] { 5, 16 }.Contains(mapNo))
                {
                    this.ImportDataWithKanji_MapNo5_16(importFile, fileIdx);
                }
                else if (new int[] { 6 }.Contains(mapNo))
                {
                    this.ImportDataWithKanji_MapNo6(importFile, fileIdx);
                }

                // True is returned whenever no exception is raised; the shown code never returns
                // false, so failures reach the caller only as exceptions.
                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 漢字コードの5、16用のデータを取込みます。
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithKanji_MapNo5_16(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                // IsB_EDI selects the EDI reader. Both readers fill the same columns from the same
                // offsets. They differ in which control-only lines they skip and in how much of
                // the line they scan for double-byte characters.
                if (importFile.IsB_EDI)
                {
                    this.ImportDataWithKanji_MapNo5_16_EDI(importFile, fileIdx);
                }
                else
                {
                    this.ImportDataWithKanji_MapNo5_16_Fixed(importFile, fileIdx);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// サービスバンドル(漢字コード5、16)の固定長データを取込みます
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithKanji_MapNo5_16_Fixed(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(GetType(), importFile, fileIdx);
            // jyusun counts inserted data records and 読込順 is jyusun + 1, so the first data record
            // gets 1. Header lines and lines of other kinds do not advance it.
            int jyusun = 0;
            try
            {
                IEnumerable<string> readLines = File.ReadLines(importFile.FilePath, this.billingDataEncoding);
                string hensyuDate = string.Empty;
                foreach (string readLine in readLines)
                {
                    // Lines made only of control characters are skipped before Substring(0, 2).
                    // This includes empty lines, since All is true on an empty sequence. A line of
                    // one printable character still throws.
                    if (readLine.ToCharArray().All(c => { return Char.IsControl(c); }))
                    {
                        continue;
                    }

                    // The first two characters give the record kind, matched against the KANJIFILE
                    // constants. A kind matching no case falls out of the switch and adds no row.
                    string kubun = readLine.Substring(0, 2);
                    switch (kubun)
                    {
                        // The header's 12 characters from index 10 are kept in hensyuDate and
                        // passed to GetLineBillingNoFixed for every following data record until
                        // the next header. Data records seen before any header get string.Empty.
                        case KANJIFILE_HEADRECORD:
                            // 編集日を取得
                            hensyuDate = readLine.Substring(10, 12);
                            break;
                        // Amount columns データ017–032 are 16 twelve-character fields whose nominal
                        // starts (255, 267, … 435) count bytes in billingDataEncoding. A
                        // double-byte character uses two bytes but only one string character, so
                        // each one earlier in the line shifts later fields one character left. The
                        // code subtracts the number of double-byte characters in the whole line,
                        // including any after the amounts. Example: three such characters make
                        // データ017 come from indices 252–263.
                        case KANJIFILE_DATARECORD:
                            // Columns not assigned below stay null here, while the MapNo6 readers
                            // leave unassigned columns as empty strings.
                            ファイル読込ワークＤ belong = new ファイル読込ワークＤ();

                            // データ001～データ200をnullで初期化
                           this.InitializeData001_to_200WithNull(belong);

                            // マッピングＮｏ
                            belong.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belong.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belong.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belong.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belong.請求番号 = this.GetLineBillingNoFixed(importFile, readLine, hensyuDate);

                            // ＩＰＯＰＳファイル番号
                            belong.ファイル番号 = fileIdx;

                            // 読込順
                            belong.読込順 = jyusun + 1;

                            // データ001
                            belong.データ001 = kubun;

                            // データ002
                            belong.データ002 = readLine.Substring(2, 9);

                            // データ004
                            belong.データ004 = readLine.Substring(13, 1);

                            // 2バイト文字を数える
                            int mojiCountSize2 = readLine.Where(c => this.billingDataEncoding.GetByteCount(new char[] { c }) == 2).Count();

                            // データ017
                            belong.データ017 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(255 - mojiCountSize2, 12));

                            // データ018
                            belong.データ018 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(267 - mojiCountSize2, 12));

                            // データ019
                            belong.データ019 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(279 - mojiCountSize2, 12));

                            // データ020
                            belong.データ020 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(291 - mojiCountSize2, 12));

                            // データ021
                            belong.データ021 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(303 - mojiCountSize2, 12));

                            // データ022
                            belong.データ022 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(315 - mojiCountSize2, 12));

                            // データ023
                            belong.データ023 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(327 - mojiCountSize2, 12));

                            // データ024
                            belong.データ024 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(339 - mojiCountSize2, 12));

                            // データ025
                            belong.データ025 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(351 - mojiCountSize2, 12));

                            // データ026
                            belong.データ026 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(363 - mojiCountSize2, 12));

                            // データ027
                            belong.データ027 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(375 - mojiCountSize2, 12));

                            // データ028
                            belong.データ028 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(387 - mojiCountSize2, 12));

                            // データ029
                            belong.データ029 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(399 - mojiCountSize2, 12));

                            // データ030
                            belong.データ030 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(411 - mojiCountSize2, 12));

                            // データ031
                            belong.データ031 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(423 - mojiCountSize2, 12));

                            // データ032
                            belong.データ032 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(435 - mojiCountSize2, 12));

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                            // jyusun is incremented only after the insert, so an exception while
                            // building or inserting a row leaves it, and 読込順, unchanged for no
                            // later row.
                            jyusun++;
                            break;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// サービスバンドル(漢字コード5、16)のEDIデータを取込みます
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithKanji_MapNo5_16_EDI(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                // Unlike the fixed variant, this reader has no control-character skip, so an empty
                // or one-character line makes Substring(0, 2) throw.
                IEnumerable<string> readLines = File.ReadLines(importFile.FilePath, this.billingDataEncoding);
                int jyusun = 0;
                string hensyuDate = string.Empty;
                foreach (string readLine in readLines)
                {
                    string kubun = readLine.Substring(0, 2);
                    switch (kubun)
                    {
                        // Header handling is identical to the fixed variant: the edit date applies
                        // to following data records until the next header.
                        case KANJIFILE_HEADRECORD:
                            // 編集日を取得
                            hensyuDate = readLine.Substring(10, 12);
                            break;
                        // Columns and offsets match the fixed variant, but double-byte characters
                        // are counted only within the first 420 characters. The line must
                        // therefore be at least 420 characters long, or Substring(0, 420) throws,
                        // and characters after index 419 never shift the amount offsets.
                        case KANJIFILE_DATARECORD:
                            ファイル読込ワークＤ belong = new ファイル読込ワークＤ();

                            // データ001～データ200をnullで初期化
                            this.InitializeData001_to_200WithNull(belong);

                            // マッピングＮｏ
                            belong.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belong.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belong.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belong.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belong.請求番号 = this.GetLineBillingNoFixed(importFile, readLine, hensyuDate);

                            // ＩＰＯＰＳファイル番号
                            belong.ファイル番号 = fileIdx;

                            // 読込順
                            belong.読込順 = jyusun + 1;

                            // データ001
                            belong.データ001 = kubun;

                            // データ002
                            belong.データ002 = readLine.Substring(2, 9);

                            // データ004
                            belong.データ004 = readLine.Substring(13, 1);

                            // 2バイト文字を数える
                            IEnumerable<char> mojiLength20 = readLine.Substring(0, 420).Trim(' ').Where(c => this.billingDataEncoding.GetByteCount(new char[] { c }) == 2);

                            // Example: two double-byte characters in the first 420 make データ017
                            // come from 253–264 and データ032 from 433–444, so the line must reach at
                            // least 445 characters.
                            int mojiCountSize20 = mojiLength20 != null ? mojiLength20.Count() : 0;

                            // データ017
                            belong.データ017 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(255 - mojiCountSize20, 12));

                            // データ018
                            belong.データ018 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(267 - mojiCountSize20, 12));

                            // データ019
                            belong.データ019 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(279 - mojiCountSize20, 12));

                            // データ020
                            belong.データ020 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(291 - mojiCountSize20, 12));

                            // データ021
                            belong.データ021 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(303 - mojiCountSize20, 12));

                            // データ022
                            belong.データ022 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(315 - mojiCountSize20, 12));

                            // データ023
                            belong.データ023 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(327 - mojiCountSize20, 12));

                            // データ024
                            belong.データ024 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(339 - mojiCountSize20, 12));

                            // データ025
                            belong.データ025 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(351 - mojiCountSize20, 12));

                            // データ026
                            belong.データ026 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(363 - mojiCountSize20, 12));

                            // データ027
                            belong.データ027 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(375 - mojiCountSize20, 12));

                            // データ028
                            belong.データ028 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(387 - mojiCountSize20, 12));

                            // データ029
                            belong.データ029 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(399 - mojiCountSize20, 12));

                            // データ030
                            belong.データ030 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(411 - mojiCountSize20, 12));

                            // データ031
                            belong.データ031 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(423 - mojiCountSize20, 12));

                            // データ032
                            belong.データ032 = this.ConvertMoneyEncodingEBCDIC2JIS(readLine.Substring(435 - mojiCountSize20, 12));

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                            // Only data records advance jyusun; header lines leave 読込順 untouched.
                            jyusun++;
                            break;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 漢字コード(EBCDIC)金額符号付き値をJISに変換します。
        /// </summary>
        /// <param name="src">漢字コード(EBCDIC)金額付き値</param>
        /// <returns>JIS符号付き値</returns>
        private string ConvertMoneyEncodingEBCDIC2JIS(string src)
        {
            // The last character of a zoned-decimal field carries both the final digit and the
            // sign. All characters but the last are kept as they are, leading zeros included, and
            // the decoded digit is appended. Example: "00000001234E" becomes "000000012345", and
            // "00000001234N" becomes "-000000012345". No numeric parsing happens. An empty src
            // makes Substring(0, -1) throw.
            string ret = src.Substring(0, src.Length - 1);
            // '{' and 'A'–'I' give digits 0–9 with a positive sign. '}' and 'J'–'R' give digits
            // 0–9 with a leading minus.
            switch (src.Last())
            {
                // プラス値
                case '{':
                    ret += "0";
                    break;
                case 'A':
                    ret += "1";
                    break;
                case 'B':
                    ret += "2";
                    break;
                case 'C':
                    ret += "3";
                    break;
                case 'D':
                    ret += "4";
                    break;
                case 'E':
                    ret += "5";
                    break;
                case 'F':
                    ret += "6";
                    break;
                case 'G':
                    ret += "7";
                    break;
                case 'H':
                    ret += "8";
                    break;
                case 'I':
                    ret += "9";
                    break;
                // マイナス値
                case '}':
                    // Example: "00000000012}" becomes "-000000000120"; the minus goes before the
                    // kept leading zeros.
                    ret = "-" + ret + "0";
                    break;
                case 'J':
                    ret = "-" + ret + "1";
                    break;
                case 'K':
                    ret = "-" + ret + "2";
                    break;
                case 'L':
                    ret = "-" + ret + "3";
                    break;
                case 'M':
                    ret = "-" + ret + "4";
                    break;
                case 'N':
                    ret = "-" + ret + "5";
                    break;
                case 'O':
                    ret = "-" + ret + "6";
                    break;
                case 'P':
                    ret = "-" + ret + "7";
                    break;
                case 'Q':
                    ret = "-" + ret + "8";
                    break;
                case 'R':
                    ret = "-" + ret + "9";
                    break;
                // Any other final character, such as a plain digit or a space, is removed and
                // nothing is appended, so the result is one character shorter than src and carries
                // no sign.
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// サービスバンドル(漢字コード6)のデータを取込みます
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithKanji_MapNo6(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                // IsB_EDI chooses the EDI reader. The two MapNo6 readers differ only in whether
                // データ001/003/005 are filled.
                if (importFile.IsB_EDI)
                {
                    this.ImportDataWithKanji_MapNo6_EDI(importFile, fileIdx);
                }
                else
                {
                    this.ImportDataWithKanji_MapNo6_Fixed(importFile, fileIdx);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// サービスバンドル(漢字コード6)のデータを固定長で取込みます
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithKanji_MapNo6_Fixed(BillingFile importFile, int fileIdx)
        {
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                // No control-character skip here, so an empty or one-character line throws at
                // Substring(0, 2).
                IEnumerable<string> readLines = File.ReadLines(importFile.FilePath, this.billingDataEncoding);
                int jyusun = 0;
                string hensyuDate = string.Empty;
                foreach (string readLine in readLines)
                {
                    string kubun = readLine.Substring(0, 2);
                    switch (kubun)
                    {
                        // The edit date from chars 10–21 is used by both data and continuation
                        // records that follow it.
                        case KANJIFILE_HEADRECORD:
                            // 編集日を取得
                            hensyuDate = readLine.Substring(10, 12);
                            break;
                        case KANJIFILE_DATARECORD:
                            // Every データ column starts as an empty string, so columns the loop
                            // skips (024, 026, 027 and so on) are stored as empty strings rather
                            // than null.
                            ファイル読込ワークＤ belong = new ファイル読込ワークＤ();

                            // データ001～データ200を空文字で初期化
                            this.InitializeData001_to_200WithEmptyString(belong);

                            // マッピングＮｏ
                            belong.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belong.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belong.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belong.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belong.請求番号 = this.GetLineBillingNoFixed(importFile, readLine, hensyuDate);

                            // ＩＰＯＰＳファイル番号
                            belong.ファイル番号 = fileIdx;

                            // 読込順
                            belong.読込順 = jyusun + 1;

                            // データ001
                            belong.データ001 = readLine.Substring(0, 2);

                            // データ003
                            belong.データ003 = readLine.Substring(5, 9);

                            // データ005
                            belong.データ005 = readLine.Substring(16, 1);

                            // 2バイト文字を数える
                            IEnumerable<char> mojiLength20 = readLine.Substring(0, 420).Trim(' ').Where(c => this.billingDataEncoding.GetByteCount(new char[] { c }) == 2);

                            // The double-byte count covers the first 420 characters only, and
                            // lines shorter than 420 throw. singleData moves the nominal position
                            // 271 left by that count.
                            int mojiCountSize20 = mojiLength20 != null ? mojiLength20.Count() : 0;

                            // 1項目(6バイト固定)の文字列から2バイト文字を抜いた位置（相対値271の位置）
                            int singleData = 271 - mojiCountSize20;

                            // Fourteen pairs are read: Y1 columns 023, 028 … 088 (23 + 5i) and Y2
                            // columns 025, 030 … 090 (25 + 5i). Each pair takes 4 characters at
                            // singleData + 16i - 1 and then 12 characters, so entries are 16
                            // characters apart. Example, with no double-byte characters: i=0 reads
                            // 270–273 and 274–285, and i=13 reads 478–481 and 482–493, so the line
                            // needs at least 494 characters.
                            for (int i = 0; i < 14; i++)
                            {
                                // 実際の項目桁数
                                int paramY1 = 23 + i * 5;
                                int paramY2 = 25 + i * 5;

                                // 取得バイト数
                                int size = 4;

                                // プロパティ情報取得
                                PropertyInfo paramY1Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + paramY1.ToString("00#"));
                                // The column name is DATACOLUMN_PREFIX plus the number formatted
                                // "00#", padded to three digits (23 becomes "023"). If no property
                                // has that name, GetProperty returns null and SetValue throws
                                // NullReferenceException.
                                PropertyInfo paramY2Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + paramY2.ToString("00#"));

                                // プロパティにデータ格納
                                paramY1Property.SetValue(belong, readLine.Substring(singleData + i * 16 - 1, size), null);
                                // Y2 starts right after the 4-character Y1 field, which is why
                                // size is added to the offset.
                                paramY2Property.SetValue(belong, readLine.Substring(singleData + i * 16 - 1 + size, 12), null);
                            }

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                            // Data and continuation records share jyusun, so 読込順 runs continuously
                            // across both kinds in file order.
                            jyusun++;
                            break;
                        // A continuation record has the same header columns but carries 30 pairs
                        // starting near position 24: Y1 columns 010 … 155 (10 + 5i) and Y2 columns
                        // 012 … 157 (12 + 5i).
                        case KANJIFILE_CONTINUERECORD:
                            ファイル読込ワークＤ belongCont = new ファイル読込ワークＤ();

                            // データ001～データ200を空文字で初期化
                            this.InitializeData001_to_200WithEmptyString(belongCont);

                            // マッピングＮｏ
                            belongCont.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belongCont.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belongCont.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belongCont.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belongCont.請求番号 = this.GetLineBillingNoFixed(importFile, readLine, hensyuDate);

                            // ＩＰＯＰＳファイル番号
                            belongCont.ファイル番号 = fileIdx;

                            // 読込順
                            belongCont.読込順 = jyusun + 1;

                            // データ001
                            belongCont.データ001 = readLine.Substring(0, 2);

                            // データ003
                            belongCont.データ003 = readLine.Substring(5, 9);

                            // データ005
                            belongCont.データ005 = readLine.Substring(16, 1);

                            // 2バイト文字を数える
                            IEnumerable<char> mojiLengthContinue20 = readLine.Substring(0, 420).Trim(' ').Where(c => this.billingDataEncoding.GetByteCount(new char[] { c }) == 2);

                            int mojiCountSizeContinue20 = mojiLengthContinue20 != null ? mojiLengthContinue20.Count() : 0;

                            // 1項目の文字列から2バイト文字を抜いた位置（相対値24の位置）
                            int singleDataContinue = 24 - mojiCountSizeContinue20;

                            // Example, with no double-byte characters: i=0 reads 23–26 and 27–38,
                            // and i=29 reads 487–490 and 491–502. The line needs at least 503
                            // characters minus the double-byte count, or Substring throws.
                            for (int i = 0; i < 30; i++)
                            {
                                // 実際の項目桁数
                                int paramDataY1Contine = 10 + i * 5;
                                int paramDataY2Contine = 12 + i * 5;

                                // 取得バイト数
                                int size = 4;

                                // プロパティ情報取得
                                PropertyInfo paramDataY1PropertyContinue = belongCont.GetType().GetProperty(DATACOLUMN_PREFIX + paramDataY1Contine.ToString("00#"));
                                PropertyInfo paramDataY2PropertyContinue = belongCont.GetType().GetProperty(DATACOLUMN_PREFIX + paramDataY2Contine.ToString("00#"));

                                // プロパティにデータ格納
                                paramDataY1PropertyContinue.SetValue(belongCont, readLine.Substring(singleDataContinue + i * 16 - 1, size), null);
                                paramDataY2PropertyContinue.SetValue(belongCont, readLine.Substring(singleDataContinue + i * 16 - 1 + size, 12), null);
                            }

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belongCont));

                            jyusun++;
                            break;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// サービスバンドル(漢字コード6)のデータをEDIで取込みます
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithKanji_MapNo6_EDI(BillingFile importFile, int fileIdx)
        {
            // Behaves like ImportDataWithKanji_MapNo6_Fixed, except that data and continuation
            // rows do not set データ001, データ003 or データ005, which stay empty strings from the
            // initializer.
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                IEnumerable<string> readLines = File.ReadLines(importFile.FilePath, this.billingDataEncoding);
                int jyusun = 0;
                string hensyuDate = string.Empty;
                foreach (string readLine in readLines)
                {
                    // No control-character skip: an empty or one-character line throws here.
                    string kubun = readLine.Substring(0, 2);
                    switch (kubun)
                    {
                        case KANJIFILE_HEADRECORD:
                            // 編集日を取得
                            hensyuDate = readLine.Substring(10, 12);
                            break;
                        case KANJIFILE_DATARECORD:
                            // Only the header columns and the fourteen 023/025-style pairs are
                            // filled; the record kind and the fields at 5 and 16 are not copied.
                            ファイル読込ワークＤ belong = new ファイル読込ワークＤ();

                            // データ001～データ200を空文字で初期化
                            this.InitializeData001_to_200WithEmptyString(belong);

                            // マッピングＮｏ
                            belong.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belong.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belong.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belong.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belong.請求番号 = this.GetLineBillingNoFixed(importFile, readLine, hensyuDate);

                            // ＩＰＯＰＳファイル番号
                            belong.ファイル番号 = fileIdx;

                            // 読込順
                            belong.読込順 = jyusun + 1;

                            // 2バイト文字を数える
                            IEnumerable<char> mojiLength20 = readLine.Substring(0, 420).Trim(' ').Where(c => this.billingDataEncoding.GetByteCount(new char[] { c }) == 2);

                            // The count is limited to the first 420 characters, as in the other
                            // MapNo6 reader; shorter lines throw.
                            int mojiCountSize20 = mojiLength20 != null ? mojiLength20.Count() : 0;

                            // 1項目(6バイト固定)の文字列から2バイト文字を抜いた位置（相対値271の位置）
                            int singleData = 271 - mojiCountSize20;

                            // Same pair layout and offsets as the fixed reader: columns 23 + 5i
                            // and 25 + 5i, read 16 characters apart from 271 minus the double-byte
                            // count.
                            for (int i = 0; i < 14; i++)
                            {
                                // 実際の項目桁数
                                int paramY1 = 23 + i * 5;
                                int paramY2 = 25 + i * 5;

                                // 取得バイト数
                                int size = 4;

                                // プロパティ情報取得
                                PropertyInfo paramY1Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + paramY1.ToString("00#"));
                                PropertyInfo paramY2Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + paramY2.ToString("00#"));

                                // プロパティにデータ格納
                                paramY1Property.SetValue(belong, readLine.Substring(singleData + i * 16 - 1, size), null);
                                paramY2Property.SetValue(belong, readLine.Substring(singleData + i * 16 - 1 + size, 12), null);
                            }

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                            jyusun++;
                            break;
                        // Continuation rows fill columns 10 + 5i and 12 + 5i from position 24
                        // minus the double-byte count, exactly as in the fixed reader.
                        case KANJIFILE_CONTINUERECORD:
                            ファイル読込ワークＤ belongCont = new ファイル読込ワークＤ();

                            // データ001～データ200を空文字で初期化
                            this.InitializeData001_to_200WithEmptyString(belongCont);

                            // マッピングＮｏ
                            belongCont.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belongCont.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belongCont.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belongCont.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belongCont.請求番号 = this.GetLineBillingNoFixed(importFile, readLine, hensyuDate);

                            // ＩＰＯＰＳファイル番号
                            belongCont.ファイル番号 = fileIdx;

                            // 読込順
                            belongCont.読込順 = jyusun + 1;

                            // 2バイト文字を数える
                            IEnumerable<char> mojiLengthContinue20 = readLine.Substring(0, 420).Trim(' ').Where(c => this.billingDataEncoding.GetByteCount(new char[] { c }) == 2);

                            int mojiCountSizeContinue20 = mojiLengthContinue20 != null ? mojiLengthContinue20.Count() : 0;

                            // 1項目の文字列から2バイト文字を抜いた位置（相対値24の位置）
                            int singleDataContinue = 24 - mojiCountSizeContinue20;

                            // Thirty iterations reach column 157 and source index 502 when the
                            // line has no double-byte characters.
                            for (int i = 0; i < 30; i++)
                            {
                                // 実際の項目桁数
                                int paramDataY1Contine = 10 + i * 5;
                                int paramDataY2Contine = 12 + i * 5;

                                // 取得バイト数
                                int size = 4;

                                // プロパティ情報取得
                                PropertyInfo paramDataY1PropertyContinue = belongCont.GetType().GetProperty(DATACOLUMN_PREFIX + paramDataY1Contine.ToString("00#"));
                                PropertyInfo paramDataY2PropertyContinue = belongCont.GetType().GetProperty(DATACOLUMN_PREFIX + paramDataY2Contine.ToString("00#"));

                                // プロパティにデータ格納
                                paramDataY1PropertyContinue.SetValue(belongCont, readLine.Substring(singleDataContinue + i * 16 - 1, size), null);
                                paramDataY2PropertyContinue.SetValue(belongCont, readLine.Substring(singleDataContinue + i * 16 - 1 + size, 12), null);
                            }

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belongCont));
                            jyusun++;
                            break;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// データ取込みではないが、IPOPSの請求内訳のデータをファイル取込し、IPOPSの請求内訳の集計データ作成を行います。
        /// </summary>
        /// <param name="importFile">請求ファイル情報</param>
        /// <param name="fileIdx">入力順</param>
        private void ImportDataWithIPOPS(BillingFile importFile, int fileIdx)
        {
            // Reads the IPOPS CSV row by row, skipping the first row as a header. Each remaining
            // row becomes one ファイル読込ワークＤ row with fixed filler values and sixteen repeated groups
            // of columns.
            Logger.TraceBeginMethod(GetType(), importFile.ToString(), fileIdx);

            try
            {
                // ファイルを開く
                using (CsvReader reader = new CsvReader(importFile.FilePath, null))
                {
                    // jyusun counts every CSV row read, including the header (0) and skipped rows.
                    // Because 読込順 takes it directly, the first data row gets 1 and skipped rows
                    // leave gaps.
                    int jyusun = 0;
                    // Rows are read until Peek reports end of input (-1).
                    while (reader.Peek() != -1)
                    {
                        List<string> readLine = reader.ReadLine();

                        // ヘッダー行を除く
                        if (jyusun != 0)
                        {
                            // A row whose first field is empty or made only of control characters
                            // is skipped. jyusun is incremented before continue because the
                            // increment at the loop end is bypassed.
                            if (readLine[0].All(c => { return Char.IsControl(c); }))
                            {
                                jyusun++;
                                continue;
                            }

                            // Columns start as null, so データ024 of a group whose amount is blank or
                            // "0" stays null.
                            ファイル読込ワークＤ belong = new ファイル読込ワークＤ();

                            // データ001～データ200をnullで初期化
                            this.InitializeData001_to_200WithNull(belong);

                            // マッピングＮｏ
                            belong.マッピングＮｏ = importFile.MapNo;

                            // 会社コード
                            belong.会社コード = importFile.CompanyCode;

                            // 請求年月
                            belong.請求年月 = importFile.BillingYearMonth;

                            //// 請求郡
                            belong.請求郡 = importFile.BillingGroupCd[0];

                            // 請求番号
                            belong.請求番号 = this.GetLineBillingNoCsv(importFile, readLine);

                            // ＩＰＯＰＳファイル番号
                            belong.ファイル番号 = fileIdx;

                            // 読込順
                            belong.読込順 = jyusun;

                            // コードと内容の辞書を取得
                            this.GetCodeName(importFile);

                            // データ1
                            belong.データ001 = readLine[1].Substring(0, 6);

                            // データ2
                            belong.データ002 = readLine[1].Substring(6);

                            // データ3
                            string zero = "0";
                            // Column 001 takes the first 6 characters of field 1 and column 002
                            // takes the rest; field 1 must hold at least 6 characters or Substring
                            // throws. Fixed fillers follow: "0" for 003, 009, 010 and 018–022,
                            // "11" for 004, and "通常" for 011.
                            belong.データ003 = zero;

                            // データ4
                            belong.データ004 = 11.ToString();

                            // データ5
                            belong.データ005 = readLine[3];

                            // データ6
                            belong.データ006 = readLine[4];

                            // データ7
                            belong.データ007 = importFile.BillingNo;

                            // データ8
                            belong.データ008 = string.Empty;

                            // データ9
                            belong.データ009 = zero;

                            // データ10
                            belong.データ010 = zero;

                            // データ11
                            belong.データ011 = "通常";

                            // データ12
                            belong.データ012 = string.Empty;

                            // データ13
                            belong.データ013 = string.Empty;

                            // データ14
                            belong.データ014 = string.Empty;

                            // データ15
                            belong.データ015 = string.Empty;

                            // データ16
                            belong.データ016 = string.Empty;

                            // データ17
                            belong.データ017 = string.Empty;

                            // データ18
                            belong.データ018 = zero;

                            // データ19
                            belong.データ019 = zero;

                            // データ20
                            belong.データ020 = zero;

                            // データ21
                            belong.データ021 = zero;

                            // データ22
                            belong.データ022 = zero;

                            // データ23
                            belong.データ023 = readLine[2];

                            // Group i fills columns 024 + 10i through 033 + 10i from CSV fields 5
                            // + 4i to 7 + 4i. For example, i=0 uses columns 024–033 and fields
                            // 5–7, and i=15 uses columns 174–183 and fields 65–67, so a row needs
                            // at least 68 fields or the indexer throws. Each paramNN variable
                            // holds column NN + 1, except param24PropertyX, which holds column 24.
                            for (int i = 0; i < 16; i++)
                            {
                                // データ25（データ25用）　差引内訳番号.差引内訳名
                                PropertyInfo param24Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (25 + i * 10).ToString("00#"));

                                // データ26　差引金額
                                PropertyInfo param25Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (26 + i * 10).ToString("00#"));

                                // データ27　値引内訳番号.値引内訳名
                                PropertyInfo param26Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (27 + i * 10).ToString("00#"));

                                // データ28（データ28用）　値引内訳対象番号.値引内訳対象名
                                PropertyInfo param27Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (28 + i * 10).ToString("00#"));

                                // データ29　値引金額
                                PropertyInfo param28Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (29 + i * 10).ToString("00#"));

                                // データ30　値引金額Ａ
                                PropertyInfo param29Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (30 + i * 10).ToString("00#"));

                                // データ31　値引金額Ｂ
                                PropertyInfo param30Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (31 + i * 10).ToString("00#"));

                                // データ32　消費税
                                PropertyInfo param31Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (32 + i * 10).ToString("00#"));

                                // データ33（データ33用）　計算根拠・注記1
                                PropertyInfo param32Property = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (33 + i * 10).ToString("00#"));

                                // データ24
                                PropertyInfo param24PropertyX = belong.GetType().GetProperty(DATACOLUMN_PREFIX + (24 + i * 10).ToString("00#"));

                                // データ25に値代入
                                param24Property.SetValue(belong, this.seikyuUtiwakeWithIPOPS, null);

                                // Field 6 + 4i is copied into column 031 + 10i and also decides
                                // whether column 024 + 10i is filled.
                                string han = readLine[6 + i * 4];

                                // データ27に値代入
                                param26Property.SetValue(belong, this.gijiUtiwakeWithIPOPS, null);

                                // 値がある場合データ24に値を代入
                                if (!string.IsNullOrEmpty(han) && han != zero)
                                {
                                    // Column 024 + 10i gets this fixed literal only when the field
                                    // is non-empty and not exactly "0". Values such as "00" or " "
                                    // still count as present.
                                    param24PropertyX.SetValue(belong, "サンプルテレコム合同会社", null);
                                }

                                // データ28に値代入
                                param27Property.SetValue(belong, readLine[5 + i * 4], null);

                                // データ31に値代入
                                param30Property.SetValue(belong, readLine[6 + i * 4], null);

                                // データ33
                                param32Property.SetValue(belong, readLine[7 + i * 4], null);

                                // データ26 差引金額
                                param25Property.SetValue(belong, zero, null);

                                // データ29 値引金額
                                param28Property.SetValue(belong, zero, null);

                                // データ30 値引金額Ａ
                                param29Property.SetValue(belong, zero, null);

                                // データ32 消費税
                                param31Property.SetValue(belong, zero, null);
                            }

                            // ファイル読込W(D)の挿入SQL作成
                            this.dataContext.ExecuteCommand(this.GetInsertCommand(belong));
                        }

                        // Reached for the header row and for every inserted row, so jyusun stays
                        // equal to the row's position in the file.
                        jyusun++;
                    }
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
    }
}
