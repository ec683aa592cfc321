/*
 * Works out the billing number for each imported line, keeps the section tables (部課情報Ｆ, 部課情報リンクＦ,
 * 部課回線情報リンクＦ) filled for each billing month, and handles the session temp table #変数ワークＤ.
 * GetLineBillingNoFixed and GetLineBillingNoCsv choose a field from a fixed-width line or a split
 * CSV record by MapNo and the file flags, and fall back to the file-level BillingNo. SetSection
 * checks each file's BillingYearMonth and, when the month has no sections but the previous month
 * does, copies that month's three tables forward. The Copy… methods only queue inserts, and the
 * caller's single SubmitChanges writes them. Create変数ワークＤ must run on dataContext before
 * GetEPSTTLResult reads the return code from the same session.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Caltevex.Bmt.Model.DataAccess.Dbml.Work;
using System.Text;
using Microsoft.VisualBasic.FileIO;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.BMTool.Utility;
using Model.DataAccess.Transactions;
using System.Data.Linq;
using System.Transactions;
using System.Security.Cryptography;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// 請求データ取り込みのデータアクセスクラスを表現します。(BIMC250)
    /// </summary>
    /// <remarks>
    /// 請求データ読込みのデータアクセス処理を提供します。
    /// </remarks>
    public partial class DataImportDataAccess : IDisposable
    {
        #region ファイル読込みワークＤの初期化用 001～200に対してnullをセットする
        /// <summary>
        /// ファイル読込ワークＤ(データ001～データ200）の初期化用
        /// </summary>
        /// <remarks>
        /// ファイル読込ワークＤ(データ001～データ200）に対してnullをセットします。
        /// </remarks>
        /// <param name="target">初期化対象</param>
        private void InitializeData001_to_200WithNull(ファイル読込ワークＤ target)
        {
            // Clears each one of データ001 through データ200, and only those, so a record that is filled
            // again for a new line keeps no value from the previous one.
            target.データ001 = null;
            target.データ002 = null;
            target.データ003 = null;
            target.データ004 = null;
            target.データ005 = null;
            target.データ006 = null;
            target.データ007 = null;
            target.データ008 = null;
            target.データ009 = null;
            target.データ010 = null;
            target.データ011 = null;
            target.データ012 = null;
            target.データ013 = null;
            target.データ014 = null;
            target.データ015 = null;
            target.データ016 = null;
            target.データ017 = null;
            target.データ018 = null;
            target.データ019 = null;
            target.データ020 = null;
            target.データ021 = null;
            target.データ022 = null;
            target.データ023 = null;
            target.データ024 = null;
            target.データ025 = null;
            target.データ026 = null;
            target.データ027 = null;
            target.データ028 = null;
            target.データ029 = null;
            target.データ030 = null;
            target.データ031 = null;
            target.データ032 = null;
            target.データ033 = null;
            target.データ034 = null;
            target.データ035 = null;
            target.データ036 = null;
            target.データ037 = null;
            target.データ038 = null;
            target.データ039 = null;
            target.データ040 = null;
            target.データ041 = null;
            target.データ042 = null;
            target.データ043 = null;
            target.データ044 = null;
            target.データ045 = null;
            target.データ046 = null;
            target.データ047 = null;
            target.データ048 = null;
            target.データ049 = null;
            target.データ050 = null;
            target.データ051 = null;
            target.データ052 = null;
            target.データ053 = null;
            target.データ054 = null;
            target.データ055 = null;
            target.データ056 = null;
            target.データ057 = null;
            target.データ058 = null;
            target.データ059 = null;
            target.データ060 = null;
            target.データ061 = null;
            target.データ062 = null;
            target.データ063 = null;
            target.データ064 = null;
            target.データ065 = null;
            target.データ066 = null;
            target.データ067 = null;
            target.データ068 = null;
            target.データ069 = null;
            target.データ070 = null;
            target.データ071 = null;
            target.データ072 = null;
            target.データ073 = null;
            target.データ074 = null;
            target.データ075 = null;
            target.データ076 = null;
            target.データ077 = null;
            target.データ078 = null;
            target.データ079 = null;
            target.データ080 = null;
            target.データ081 = null;
            target.データ082 = null;
            target.データ083 = null;
            target.データ084 = null;
            target.データ085 = null;
            target.データ086 = null;
            target.データ087 = null;
            target.データ088 = null;
            target.データ089 = null;
            target.データ090 = null;
            target.データ091 = null;
            target.データ092 = null;
            target.データ093 = null;
            target.データ094 = null;
            target.データ095 = null;
            target.データ096 = null;
            target.データ097 = null;
            target.データ098 = null;
            target.データ099 = null;
            target.データ100 = null;
            target.データ101 = null;
            target.データ102 = null;
            target.データ103 = null;
            target.データ104 = null;
            target.データ105 = null;
            target.データ106 = null;
            target.データ107 = null;
            target.データ108 = null;
            target.データ109 = null;
            target.データ110 = null;
            target.データ111 = null;
            target.データ112 = null;
            target.データ113 = null;
            target.データ114 = null;
            target.データ115 = null;
            target.データ116 = null;
            target.データ117 = null;
            target.データ118 = null;
            target.データ119 = null;
            target.データ120 = null;
            target.データ121 = null;
            target.データ122 = null;
            target.データ123 = null;
            target.データ124 = null;
            target.データ125 = null;
            target.データ126 = null;
            target.データ127 = null;
            target.データ128 = null;
            target.データ129 = null;
            target.データ130 = null;
            target.データ131 = null;
            target.データ132 = null;
            target.データ133 = null;
            target.データ134 = null;
            target.データ135 = null;
            target.データ136 = null;
            target.データ137 = null;
            target.データ138 = null;
            target.データ139 = null;
            target.データ140 = null;
            target.データ141 = null;
            target.データ142 = null;
            target.データ143 = null;
            target.データ144 = null;
            target.データ145 = null;
            target.データ146 = null;
            target.データ147 = null;
            target.データ148 = null;
            target.データ149 = null;
            target.データ150 = null;
            target.データ151 = null;
            target.データ152 = null;
            target.データ153 = null;
            target.データ154 = null;
            target.データ155 = null;
            target.データ156 = null;
            target.データ157 = null;
            target.データ158 = null;
            target.データ159 = null;
            target.データ160 = null;
            target.データ161 = null;
            target.データ162 = null;
            target.データ163 = null;
            target.データ164 = null;
            target.データ165 = null;
            target.データ166 = null;
            target.データ167 = null;
            target.データ168 = null;
            target.データ169 = null;
            target.データ170 = null;
            target.データ171 = null;
            target.データ172 = null;
            target.データ173 = null;
            target.データ174 = null;
            target.データ175 = null;
            target.データ176 = null;
            target.データ177 = null;
            target.データ178 = null;
            target.データ179 = null;
            target.データ180 = null;
            target.データ181 = null;
            target.データ182 = null;
            target.データ183 = null;
            target.データ184 = null;
            target.データ185 = null;
            target.データ186 = null;
            target.データ187 = null;
            target.データ188 = null;
            target.データ189 = null;
            target.データ190 = null;
            target.データ191 = null;
            target.データ192 = null;
            target.データ193 = null;
            target.データ194 = null;
            target.データ195 = null;
            target.データ196 = null;
            target.データ197 = null;
            target.データ198 = null;
            target.データ199 = null;
            target.データ200 = null;
        }
        #endregion

        #region 行ごとに取り込み情報ファイルの請求先ＩＤの情報を更新する
        /// <summary>
        /// 行の内容に合わせて取り込み情報ファイルの請求先ＩＤに情報を上書きセットする
        /// </summary>
        /// <remarks>
        /// １行の情報から、請求先ＩＤを分析する。
        /// </remarks>
        /// <param name="importFile">取込ファイル情報</param>
        /// <param name="line">解析対象の１行</param>
        private string GetLineBillingNoFixed(BillingFile importFile, string line, string headerBillingNo = "")
        {
            // Starts from the file-level number, and every path that matches no branch returns it
            // unchanged. The gate below lets through only fixed-width files that are not IPOPS,
            // with MapNo 1 or 4–21, so map 2, map 3, a CSV file or an IPOPS file always gets
            // importFile.BillingNo.
            string LineBillingNo = importFile.BillingNo;

            // パターン０　全ファイル共通。取込情報ファイル上書きの情報がなければ、
            if (new int[] { 1, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 }.Contains(importFile.MapNo) && (!importFile.IsCsv && !importFile.IsIPOPS))
            {
                #region 非CSVの場合
                // （パターン１）ドコモ割賦字販売システムから取込むもの
                if (importFile.IsHst)
                {
                    // HST files are tested first, so they never reach the EDI or per-map branches
                    // below. Each Substring needs the line to cover the slice; a shorter line
                    // throws ArgumentOutOfRangeException.
                    if (new int[] { 8 }.Contains(importFile.MapNo))
                    {
                        // Takes 10 characters from index 1 (columns 2–11), so the line must be at
                        // least 11 characters long.
                        LineBillingNo = line.Substring(1, 10);
                    }
                    else if (new int[] { 19, 20, 21 }.Contains(importFile.MapNo))
                    {
                        // Takes 12 characters from index 1, so the line must be at least 13
                        // characters long. Map 21 gets this slice only in the HST branch.
                        LineBillingNo = line.Substring(1, 12);
                    }
                    else if (new int[] { 5, 6, 16 }.Contains(importFile.MapNo))
                    {
                        // For these maps the line itself holds no number, and the caller's header
                        // value is used. When the argument is omitted, its default value is
                        // returned instead of the file-level number.
                        LineBillingNo = headerBillingNo;
                    }
                    else
                    {
                        // Every other HST map in the gate list reads 10 characters from index 17
                        // (columns 18–27), so the line must be at least 27 characters long.
                        LineBillingNo = line.Substring(17, 10);
                    }
                }
                // （パターン２）ドコモ料金譲渡システム（BでなくＥＤＩ）から取込むマップ１,４,１３は返せる。
                else if (importFile.IsB_EDI && importFile.IsOneLine && new int[] { 1, 4, 13 }.Contains(importFile.MapNo))
                {
                    // Only one-line EDI files with map 1, 4 or 13 take the 17/10 slice here. A map
                    // 13 file that is not EDI or not one-line matches no later branch and keeps
                    // the file-level number.
                    LineBillingNo = line.Substring(17, 10);
                }
                // （パターン３）キャリアごとに設計された請求情報ファイルからのもの
                else if (new int[] { 1, 4, 7, 11, 14, 15, 17 }.Contains(importFile.MapNo))
                {
                    // Same 17/10 slice as the HST default. Outside HST, maps 5, 6, 12, 16, 18 and
                    // 21 match no branch and keep the file-level number.
                    LineBillingNo = line.Substring(17, 10);
                }
                // （パターン４）特別ケース
                else if (new int[] { 8 }.Contains(importFile.MapNo))
                {
                    // Map 8 uses the same slice as in the HST branch, from index 1 for 10
                    // characters.
                    LineBillingNo = line.Substring(1, 10);
                }
                else if (new int[] { 19, 20 }.Contains(importFile.MapNo))
                {
                    // Only 19 and 20 are listed here, so a map 21 file that is not HST keeps the
                    // file-level number.
                    LineBillingNo = line.Substring(1, 12);
                }
                // （パターン４）売上伝票
                else if (new int[] { 9, 10 }.Contains(importFile.MapNo))
                {
                    // Sales slip maps take the first 10 characters, so the line must be at least
                    // 10 characters long.
                    LineBillingNo = line.Substring(0, 10);
                }
                #endregion
            }
            return LineBillingNo;
        }

        /// <summary>
        /// 行の内容に合わせて取り込み情報ファイルの請求先ＩＤに情報を上書きセットする
        /// </summary>
        /// <remarks>
        /// １行の情報から、請求先ＩＤを分析する。
        /// </remarks>
        /// <param name="importFile">取込ファイル情報</param>
        /// <param name="fields">解析対象の１行の項目</param>
        private string GetLineBillingNoCsv(BillingFile importFile, List<string> fields)
        {
            // The CSV counterpart of GetLineBillingNoFixed. Its gate requires IsCsv and not IPOPS.
            // Every branch also checks fields.Count before indexing, so a short record keeps the
            // file-level number instead of throwing. Indices are zero-based.
            string LineBillingNo = importFile.BillingNo;

            // パターン０　全ファイル共通。取込情報ファイル上書きの情報がなければ、
            if (new int[] { 1, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 }.Contains(importFile.MapNo) && (importFile.IsCsv && !importFile.IsIPOPS))
            {
                #region CSVの場合
                // （パターン１）
                if (new int[] { 1 }.Contains(importFile.MapNo) && fields.Count >= 8)
                {
                    // Map 1 joins the 7th and 8th fields with no separator; for example, "AB" and
                    // "123" give "AB123".
                    LineBillingNo = fields[6] + fields[7];
                }
                // （パターン２）
                else if (new int[] { 4, 11, 12, 17 }.Contains(importFile.MapNo) && fields.Count >= 7)
                {
                    // Maps 4, 11, 12 and 17 take the 7th field.
                    LineBillingNo = fields[6];
                }
                // （パターン３）
                else if (new int[] { 5 }.Contains(importFile.MapNo) && fields.Count >= 34)
                {
                    // Map 5 takes the 34th field.
                    LineBillingNo = fields[33];
                }
                // （パターン４）
                else if (new int[] { 16 }.Contains(importFile.MapNo) && fields.Count >= 38)
                {
                    // Map 16 takes the 38th field.
                    LineBillingNo = fields[37];
                }
                // （パターン５）
                else if (new int[] { 6 }.Contains(importFile.MapNo) && fields.Count >= 92 && fields[0] == KANJIFILE_DATARECORD)
                {
                    // Map 6 depends on the record type in the first field: a data record
                    // (KANJIFILE_DATARECORD) takes the 92nd field.
                    LineBillingNo = fields[91];
                }
                // （パターン６）
                else if (new int[] { 6 }.Contains(importFile.MapNo) && fields.Count >= 159 && fields[0] == KANJIFILE_CONTINUERECORD)
                {
                    // A continuation record takes the 159th field. Any other map 6 record type
                    // keeps the file-level number.
                    LineBillingNo = fields[158];
                }
                // （パターン７）
                else if (new int[] { 7, 13, 14, 15 }.Contains(importFile.MapNo) && fields.Count >= 6)
                {
                    // Maps 7, 13, 14 and 15 take the 6th field.
                    LineBillingNo = fields[5];
                }
                // （パターン８）
                else if (new int[] { 8, 19, 20 }.Contains(importFile.MapNo) && fields.Count >= 2)
                {
                    // Maps 8, 19 and 20 take the 2nd field. In CSV files, map 21 matches no
                    // branch.
                    LineBillingNo = fields[1];
                }
                // （パターン９）売上伝票で、１カラム目が印字文字だったら、そのカラムをセットする。
                else if (new int[] { 9, 10 }.Contains(importFile.MapNo) && fields.Count >= 1)
                {
                    // Enumerable.All returns true for an empty string, so an empty first field, or
                    // one made only of control characters, keeps the file-level number.
                    if (!fields[0].All(c => Char.IsControl(c)))
                    {
                        // Any printable character in the first field makes the whole field the
                        // line's number.
                        LineBillingNo = fields[0];
                    }
                }
                #endregion
            }

            // The value is either the file-level number or a field chosen above; it is never
            // trimmed or checked for length.
            return LineBillingNo;
        }
        #endregion

        #region 部課情報Ｆ：処理年月の部課情報がない場合に作成する。
        /// <summary>
        /// 請求月用のセクションがなければ、作成する
        /// </summary>
        /// <remarks>
        /// 部課情報Ｆに対して多重出力がある場合はそれも作る
        /// </remarks>
        /// <param name="importFiles">請求データファイル情報の集合</param>
        private void SetSection(List<BillingFile> importFiles)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { importFiles });

            // Runs the check per file, so a list with several files for the same month is handled
            // correctly. CopySectionInPreviousMonth submits before the loop moves on, so a later
            // file for that month finds the copied rows and is skipped.
            try
            {
                // 検索キーをSec用に変えて、ループ処理
                foreach (BillingFile secKeyData in importFiles)
                {
                    // セクションないかな？
                    if (!IsExistSection(secKeyData))
                    {
                        // CreateSection only copies when the previous month has sections.
                        // Otherwise the month stays without sections, and the next file for that
                        // month repeats the check.
                        CreateSection(secKeyData);
                    }
                }
            }
            finally
            {
                // The trace end is written even when a query or a date parse throws; the exception
                // still reaches the caller.
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        /// <summary>
        /// 処理年月の部課情報が存在している年月のリストを取得する
        /// </summary>
        /// <returns></returns>
        public List<string> GetSectionExistMonthList()
        {
            // Deferred query over the distinct 年月 values in 部課情報Ｆ. It runs at Any and again at
            // ToList.
            var list = tranDbContext.部課情報Ｆ.Select(s => s.年月).Distinct();
            List<string> sectionMonth = new List<string>();

            // With no rows, the empty list created above is returned, so callers get an empty list
            // rather than null.
            if (list != null && list.Any())
            {
                sectionMonth = list.ToList();
            }
            return sectionMonth;
        }

        #region セクション（部課情報Ｆ）がその年月で存在しているか調べるメソッド
        /// <summary>
        /// セクション（部課情報Ｆ）がその年月で存在しているか調べるメソッド
        /// </summary>
        /// <remarks>
        /// セクション（部課情報Ｆ）にその請求年度のものがあるか調べる。
        /// なければ、falseを返し、あればtrueを返す。
        /// </remarks>
        /// <param name="importFile">処理中の請求先ＩＤ情報</param>
        public bool IsExistSection(BillingFile importFile)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { importFile });
            // 年月 is compared as a string, so BillingYearMonth must use the stored format exactly
            // ("202103" style). A value like "2021/03" finds nothing and returns false.
            try
            {
                //;セクション（部課情報Ｆ）にこの請求年度のものがあるか調べる。
                var secs = from sec in tranDbContext.部課情報Ｆ
                           where sec.年月 == importFile.BillingYearMonth
                           select sec;
                // True as soon as at least one section row exists for the month. The false result
                // comes only after the finally block.
                if (secs != null && secs.Any())
                {
                    return true;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
            return false;
        }
        #endregion 

        #region セクション（部課情報等）を作る
        /// <summary>
        /// セクション（部課情報等）を作るメソッド
        /// </summary>
        /// <remarks>
        /// セクション（部課情報Ｆ）、セクション（部課情報リンクＦ）、セクション回線情報リンクＦをコピーする
        /// </remarks>
        /// <param name="importFile">処理中の請求先ＩＤ情報</param>
        private void CreateSection(BillingFile importFile)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { importFile });
            // Only the previous month is checked; older months are never used as a source here.
            // CopySection is the way to copy from any chosen month.
            try
            {
                // 請求年月 読み込んだやつ
                string currentMonthString = importFile.BillingYearMonth;

                // 前年月が存在していれば、前年月のセクション情報があれば、コピーする
                if (IsExistSectionInPreviousMonth(importFile))
                {
                    // Copying is skipped without error when the previous month is empty;
                    // CreateSection creates nothing else.
                    CopySectionInPreviousMonth(currentMonthString);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// セクション（部課情報Ｆ）が前月で存在しているか調べるメソッド
        /// </summary>
        /// <remarks>
        /// セクション（部課情報Ｆ）に前月のものがあるか調べる
        /// なければ、falseを返し、あればtrueを返す
        /// </remarks>
        /// <param name="importFile">請求先ＩＤ情報</param>
        public bool IsExistSectionInPreviousMonth(BillingFile importFile)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { importFile });
            // ParseExact with "yyyyMM" turns "202103" into 1 March 2021 and throws FormatException
            // for any other shape. AddMonths(-1) rolls the year back, so "202101" checks "202012".
            try
            {
                // DateTimeに変換
                DateTime iyear = DateTime.ParseExact(importFile.BillingYearMonth, "yyyyMM", null);

                // DateTimeで前月計算
                DateTime previousMonth = iyear.AddMonths(-1);

                // セクション（部課情報Ｆ）に前月のものがあるか調べる
                var secs = from sec in tranDbContext.部課情報Ｆ
                           where sec.年月 == previousMonth.ToString("yyyyMM")
                           select sec;

                // Any row with the previous month's 年月 counts; its count and contents do not
                // matter.
                if (secs != null && secs.Any())
                {
                    return true;
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
            return false;
        }

        /// <summary>
        /// セクション（部課情報Ｆ）に前月のものがあれば、それをコピーする
        /// </summary>
        /// <remarks>
        /// ・セクション（部課情報Ｆ）に前月のものがあれば、それをコピーする
        /// セクション（部課情報リンクＦ）に前月のものがあれば、それをコピーする
        /// セクション回線情報リンクＦに前月のものがあれば、それをコピーする
        /// </remarks>
        /// <param name="billingYearMonth">対象となる年月</param>
        private void CopySectionInPreviousMonth(string billingYearMonth)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { billingYearMonth });
            // Works out the previous month the same way as IsExistSectionInPreviousMonth, so the
            // month that was checked and the month that is copied match.
            try
            {
                // DateTimeに変換
                DateTime iyear = DateTime.ParseExact(billingYearMonth, "yyyyMM", null);

                // DateTimeで前月計算
                DateTime previousMonth = iyear.AddMonths(-1);

                // The three copy methods only queue inserts and read source rows from the
                // database, so they can run in any order. Nothing is written until SubmitChanges
                // below.
                Copy部課情報F(billingYearMonth, previousMonth.ToString("yyyyMM"));
                Copy部課情報リンクＦ(billingYearMonth, previousMonth.ToString("yyyyMM"));
                Copy部課回線情報リンクＦ(billingYearMonth, previousMonth.ToString("yyyyMM")); 

                // One SubmitChanges writes every queued section, link and circuit-link row for the
                // new month together.
                tranDbContext.SubmitChanges();
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region セクション（部課情報・部課情報リンク）をコピーする
        /// <summary>
        /// セクション（部課情報・部課情報リンク等）を引数、またはコピー元を探してコピーする
        /// </summary>
        /// <remarks>
        /// 請求取込情報ファイル情報から探す
        /// </remarks>
        /// <param name="billingYearMonth">処理年月をコピー元のため、セットする</param>
        /// <param name="copiedBillingYearMonth">コピーもとの年月</param>
        public void CopySection(string billingYearMonth, string copiedBillingYearMonth)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { billingYearMonth });
            // Copies from a month the caller chooses, not from the previous month. Nothing here
            // checks whether billingYearMonth already has rows, so callers must know the target
            // month is empty.
            try
            {
                // Same three-table copy and single submit as CopySectionInPreviousMonth; only the
                // source month differs.
                Copy部課情報F(billingYearMonth, copiedBillingYearMonth);
                Copy部課情報リンクＦ(billingYearMonth, copiedBillingYearMonth);
                Copy部課回線情報リンクＦ(billingYearMonth, copiedBillingYearMonth);

                tranDbContext.SubmitChanges();
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region (部課情報Ｆ)を作成する
        /// <summary>
        /// 部課情報Ｆテーブルに指定月の部課情報を作成する。
        /// </summary>
        /// <remarks>
        /// 部課情報Ｆテーブルに指定月の部課情報を作成する。
        /// </remarks>
        /// <param name="billingYearMonth">登録する部課情報年月</param>
        /// <param name="srcBillingYearMonth">コピー元の年月</param>
        public void Copy部課情報F(string billingYearMonth, string srcBillingYearMonth)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { billingYearMonth });
            // ToList loads the source rows before any insert is queued, so the rows queued below
            // are not part of this loop. An empty source month queues nothing.
            try
            {
                // コピー対象年月にて、洗い出し
                foreach (var secForBillingMonth in tranDbContext.部課情報Ｆ.Where(sec => sec.年月 == srcBillingYearMonth).ToList())
                {
                    // コピー先変数セット
                    部課情報Ｆ addtionalSection = new 部課情報Ｆ();
                    // Every column is copied except 年月, which becomes the target month, and the
                    // audit fields set below.
                    addtionalSection.部課コード = secForBillingMonth.部課コード;
                    addtionalSection.年月 = billingYearMonth;
                    addtionalSection.部課名 = secForBillingMonth.部課名;
                    addtionalSection.階層コード１ = secForBillingMonth.階層コード１;
                    addtionalSection.階層コード２ = secForBillingMonth.階層コード２;
                    addtionalSection.階層コード３ = secForBillingMonth.階層コード３;
                    addtionalSection.階層コード４ = secForBillingMonth.階層コード４;
                    addtionalSection.階層コード５ = secForBillingMonth.階層コード５;

                    // The timestamp is new and the process ID is fixed at "S20". 更新ユーザＩＤ and
                    // 更新カウンタ are carried over from the source row, not reset.
                    addtionalSection.更新日時 = DateTime.Now;
                    addtionalSection.更新ユーザＩＤ = secForBillingMonth.更新ユーザＩＤ;
                    addtionalSection.更新業務ＩＤ = "S20";
                    addtionalSection.更新カウンタ = secForBillingMonth.更新カウンタ;
                    // Only queued; the row reaches the table when the caller runs SubmitChanges.
                    tranDbContext.部課情報Ｆ.InsertOnSubmit(addtionalSection);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region (部課情報リンクＦ)を作成する
        /// <summary>
        /// 対象の部課情報リンクＦに対して、指定月の部課情報リンクを作成する。
        /// </summary>
        /// <param name="billingYearMonth">請求年月</param>
        /// <param name="srcBillingYearMonth">コピー元の年月</param>
        private void Copy部課情報リンクＦ(string billingYearMonth, string srcBillingYearMonth)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { billingYearMonth });
            // Loads the source month's link rows first, then queues one copy per row with the
            // target month. The hierarchy (上位部課レベル, 上位部課コード) and 表示順 are kept as they are.
            try
            {
                // 部課情報リンクＦを参照し、同月に対して対象月の部課情報リンクＦを作る処理
                foreach (var secForBillingMonth in tranDbContext.部課情報リンクＦ.Where(sec => sec.年月 == srcBillingYearMonth).ToList())
                {
                    // コピー先の(部課情報リンク)Ｆを作る
                    部課情報リンクＦ addtionalSection = new 部課情報リンクＦ();
                    // Parent level, parent code, section code and display order are copied as they
                    // are, so the copied tree has the same shape as the source month.
                    addtionalSection.上位部課レベル = secForBillingMonth.上位部課レベル;
                    addtionalSection.上位部課コード = secForBillingMonth.上位部課コード;
                    addtionalSection.部課コード = secForBillingMonth.部課コード;
                    addtionalSection.年月 = billingYearMonth;
                    addtionalSection.表示順 = secForBillingMonth.表示順;
                    addtionalSection.更新日時 = DateTime.Now;
                    addtionalSection.更新ユーザＩＤ = secForBillingMonth.更新ユーザＩＤ;
                    addtionalSection.更新業務ＩＤ = "S20";
                    addtionalSection.更新カウンタ = secForBillingMonth.更新カウンタ;
                    // Queued only, like the section rows; the caller's SubmitChanges writes it.
                    tranDbContext.部課情報リンクＦ.InsertOnSubmit(addtionalSection);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        /// <summary>
        /// （部課回線情報リンクＦ）でコピーする
        /// </summary>
        /// <remarks>
        /// コピー元年月の部課回線情報リンクを指定月で作成します。
        /// </remarks>
        /// <param name="billingYearMonth">登録する部課回線情報年月</param>
        /// <param name="srcBillingYearMonth">コピー元の年月</param>
        private void Copy部課回線情報リンクＦ(string billingYearMonth, string srcBillingYearMonth)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { billingYearMonth });
            // Loads the source month's circuit links and queues one copy per phone number and
            // section with the target month.
            try
            {
                // コピー対象年月にて、洗い出し
                foreach (var secForBillingMonth in tranDbContext.部課回線情報リンクＦ.Where(sec => sec.年月 == srcBillingYearMonth).ToList())
                {
                    // コピー先変数セット
                    部課回線情報リンクＦ 部課回線情報リンクＦ = new 部課回線情報リンクＦ()
                    {
                        電話番号 = secForBillingMonth.電話番号,
                        年月 = billingYearMonth,
                        部課コード = secForBillingMonth.部課コード,
                        利用用途 = secForBillingMonth.利用用途,
                        更新日時 = DateTime.Now,
                        更新ユーザＩＤ = secForBillingMonth.更新ユーザＩＤ,
                        更新業務ＩＤ = "S20",
                        更新カウンタ = secForBillingMonth.更新カウンタ,
                        集計フラグ = 0,
                    };
                    // Unlike the other copied fields, 集計フラグ is always set to 0 in the copy rather
                    // than taken from the source row.
                    tranDbContext.部課回線情報リンクＦ.InsertOnSubmit(部課回線情報リンクＦ);
                }
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        #region 年月に対して未割当ての部課情報を作成する
        /// <summary> 
        /// 年月に対して未割当ての部課情報（0000000000000000）を作成する
        /// </summary> 
        /// <remarks> 
        /// 年月に対して未割当ての部課情報（0000000000000000）を作成します。
        /// </remarks> 
        /// <param name="billingYearMonth">突っ込む部課情報の年月</param>
        public void CreateNotAssignedSection(string billingYearMonth)
        {
            // メソッドの開始處理
            Logger.TraceBeginMethod(GetType(), new object[] { billingYearMonth });
            // Creates the default rows for a month: an all-circuit section, an unassigned (未所属)
            // section, and a link for the unassigned one. Nothing here checks whether these rows
            // already exist for the month.
            try
            {
                // シナリオ：取込み対象取込み月に、部課表がない場合
                // （０）	部課情報Ｆに取込み中の段階では、年月の指定方法が分かっていないので、仮に202103で未割当に作る場合、「0000000000000000 202103 全回線情報  」と作る
                部課情報Ｆ 部課情報Ｆ = new 部課情報Ｆ()
                {
                    部課コード = AllCircuitSection.SECTION_CD,
                    年月 = billingYearMonth,
                    部課名 = "全回線情報",
                    階層コード１ = "",
                    階層コード２ = "",
                    階層コード３ = "",
                    階層コード４ = "",
                    階層コード５ = "",
                    更新日時 = DateTime.Now,
                    更新ユーザＩＤ = "",
                    更新業務ＩＤ = "S20",
                    更新カウンタ = 0,
                };
                // The all-circuit row uses AllCircuitSection.SECTION_CD with every hierarchy code
                // empty, blank user and counter 0.
                tranDbContext.部課情報Ｆ.InsertOnSubmit(部課情報Ｆ);

                部課情報Ｆ 部課情報;
                部課情報 = new 部課情報Ｆ()
                {
                    部課コード = NotAssignedSection.SECTION_CD,
                    年月 = billingYearMonth,
                    部課名 = "未所属",
                    階層コード１ = NotAssignedSection.LAYER1_CD,
                    階層コード２ = "",
                    階層コード３ = "",
                    階層コード４ = "",
                    階層コード５ = "",
                    更新日時 = DateTime.Now,
                    更新ユーザＩＤ = "",
                    更新業務ＩＤ = "S20",
                    更新カウンタ = 0,
                };
                // The unassigned row differs from the all-circuit row only in its code, its name
                // and its first hierarchy code, NotAssignedSection.LAYER1_CD.
                tranDbContext.部課情報Ｆ.InsertOnSubmit(部課情報);

                部課情報リンクＦ 部課情報リンク;
                部課情報リンク = new 部課情報リンクＦ()
                {
                    上位部課レベル = NotAssignedSection.HIGHER_SECTION_LEVEL,
                    上位部課コード = NotAssignedSection.HIGHER_SECTION_CD,
                    部課コード = NotAssignedSection.SECTION_CD,
                    年月 = billingYearMonth,
                    表示順 = 0,
                    更新日時 = DateTime.Now,
                    更新ユーザＩＤ = "",
                    更新業務ＩＤ = "S20",
                    更新カウンタ = 0,
                };
                // Only the unassigned section gets a link row, placed under NotAssignedSection's
                // parent level and code with display order 0. The all-circuit row gets no link.
                tranDbContext.部課情報リンクＦ.InsertOnSubmit(部課情報リンク);
                // This method submits its own three rows, unlike the Copy… methods, which leave
                // the submit to their caller.
                tranDbContext.SubmitChanges();
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region 変数ワークテーブル作成
        /// <summary>
        /// 変数ワークＤの作成
        /// </summary>
        /// <remarks>
        /// 変数ワークテーブルを実際に作成します。作成はデータコンテキストのメソッドで実行します。
        /// システムは会計年度の開始月を取得して、変数ワークＤのレコードに設定します。
        /// </remarks>
        private void Create変数ワークＤ()
        {
            //　メソッドの開始處理
            Logger.TraceBeginMethod(GetType());

            // Uses dataContext, not tranDbContext. A # table lives only in the session that
            // created it, so GetEPSTTLResult and the log readers must run on the same open
            // connection. A second call in the same session fails because the table already
            // exists. After creation, two rows are seeded: '@@CY_ST' with firstMonthOfFiscalYear
            // formatted as two digits (4 gives "04", length 2) and '@@更新業務ＩＤ' with "S20" (length
            // 8). Both values are passed as command parameters.
            try
            {
                // SQL文作成
                StringBuilder bld = new StringBuilder();
                // The columns are WKID, the unique key, plus one slot for each value type: WIVAL
                // int, WMVAL money, WCVAL char(16), WVVAL text up to 512, three WVINF info strings
                // and the WKLEN length.
                bld.Append("CREATE TABLE #変数ワークＤ(" + Environment.NewLine);
                bld.Append("WKID VARCHAR(30)  PRIMARY KEY,WIVAL INT," + Environment.NewLine);
                bld.Append("WMVAL MONEY, WCVAL CHAR(16), WVVAL VARCHAR(512), " + Environment.NewLine);
                bld.Append("WVINF1 VARCHAR(50), WVINF2 VARCHAR(50), WVINF3 VARCHAR(50), WKLEN INT)" + Environment.NewLine);

                // SQLコマンドの実行
                dataContext.ExecuteCommand(bld.ToString());

                // SQL文作成
                dataContext.ExecuteCommand("INSERT INTO #変数ワークＤ(WKID,WCVAL,WKLEN) VALUES ('@@CY_ST',{0},2)", firstMonthOfFiscalYear.ToString("00"));

                // SQL文作成
                dataContext.ExecuteCommand("INSERT INTO #変数ワークＤ(WKID,WCVAL,WKLEN) VALUES ('@@更新業務ＩＤ',{0},8)", "S20");
            }
            finally
            {
                // The trace end is written even when the CREATE or an INSERT fails; the SQL error
                // goes on to the caller.
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region エラー情報の取得
        /// <summary>
        /// エラー情報の取得
        /// </summary>
        /// <remarks>
        /// 変数ワークテーブルからエラー情報を取得します。
        /// </remarks>
        /// <returns>取得エラー情報データクラス</returns>
        private EPSTTLResult GetEPSTTLResult()
        {
            //　メソッドの開始處理
            Logger.TraceBeginMethod(GetType());
            // Reads the return-code row keyed '@@RTN_CD' from #変数ワークＤ, which Create変数ワークＤ must
            // have created earlier in this session.
            try
            {
                // SQL文作成
                StringBuilder bld = new StringBuilder();
                // The same SELECT text is passed to the log readers, which run it with a different
                // key. {0} is filled in by ExecuteQuery as a parameter, not by string formatting.
                bld.Append("SELECT WKID,WIVAL,WMVAL,WCVAL,WVVAL,WVINF1,WVINF2,WVINF3 " + Environment.NewLine);
                bld.Append(" FROM #変数ワークＤ" + Environment.NewLine);
                bld.Append(" WHERE WKID = {0}");

                // SQLコマンドの結果
                foreach (var item in dataContext.ExecuteQuery<TempTable>(bld.ToString(), "@@RTN_CD"))
                {
                    // WKID is the table's key, so at most one row comes back. A non-success code
                    // ends the loop and returns that code.
                    if (item.WIVAL != (int)EPSTTLResult.Success)
                    {
                        if (item.WIVAL == (int)EPSTTLResult.UtiwakeCdIsNothing)
                        {
                            // The two known error codes log details from the '@@ERR_INF2' row
                            // before returning. Any other non-success code is returned without a
                            // log entry.
                            WriteUtiwakeCdNothingLog(bld.ToString());
                        }
                        else if (item.WIVAL == (int)EPSTTLResult.MasterDataIsNothing)
                        {
                            // The missing-master case logs through WriteMasterCdNothingLog, which
                            // receives the same SELECT text.
                            WriteMasterCdNothingLog(bld.ToString());
                        }

                        // Enum.ToObject does not validate, so an integer outside EPSTTLResult
                        // still comes back as an enum value carrying that number.
                        return (EPSTTLResult)Enum.ToObject(typeof(EPSTTLResult), item.WIVAL);
                    }
                }

                // Success is returned both when the row holds the success code and when no
                // '@@RTN_CD' row exists.
                return EPSTTLResult.Success;
            }
            finally
            {
                //メソッドの終了处理
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion

        #region 内訳コードMなしのログ（ファイル取込時）
        /// <summary>
        /// 内訳コードMなしのログ
        /// </summary>
        /// <remarks>
        /// 内訳コードMなしのログ
        /// </remarks>
        /// <param name="sqlCommand">エラー情報取得用のSQL文</param>
        private void WriteUtiwakeCdNothingLog(string sqlCommand)
        {
            // メソッドの開始処理
            Logger.TraceBeginMethod(GetType(), new object[] { sqlCommand});

            // Reuses the caller's SELECT with the key '@@ERR_INF2'. WVVAL holds the table name,
            // and WVINF1/WVINF2 hold the lookup values.
            try
            {
                // エラー情報を一時テーブルから取得
                var list = dataContext.ExecuteQuery<TempTable>(sqlCommand, "@@ERR_INF2").ToList();

                // A missing detail row only writes a warning. The error code is still returned by
                // GetEPSTTLResult.
                if (list == null || !list.Any())
                {
                    Logger.Warning("エラー情報が一時テーブルに存在しません");
                    return;
                }

                // エラー情報格納
                TempTable errorData = list[0];
                // エラー項目格納
                string memo = errorData.WVVAL ?? "";
                // 第一オペランド
                string val1 = errorData.WVINF1 ?? "";
                // 第二オペランド
                string val2 = errorData.WVINF2 ?? "";

                // The message is the table name followed directly by its conditions; for example,
                // memo "内訳コード１Ｍ" and val1 "X" give "内訳コード１Ｍ条件=X". An unknown memo logs just the
                // name, and nulls have already become empty strings.
                string strAppend = memo;
                switch(memo)
                {
                    case ("内訳コード１Ｍ"):
                        strAppend += "条件=" + val1;
                        break;
                    case ("内訳コード２Ｍ"):
                        strAppend += "サービス区分コード=" + val1 + ",条件=" + val2;
                        break;
                    case ("ドコモテーブルＭ"):
                        strAppend += "種目コード=" + val1;
                        break;
                    default:
                        break;
                }

                // Logged at Information level, not as a warning or an error.
                Logger.Information(strAppend);
            }
            finally
            {
                // メソッドの終了処理
                Logger.TraceEndMethod(GetType());
            }
        }
        #endregion
    }
}
