/*
 * Describes one billing data file: its path, target year-month, company and billing identifiers,
 * the folders and management files used around merging, and a set of read-only checks that
 * classify the file's format from its name alone. Every name-based property re-reads FilePath on
 * each access, so FilePath must be set before any of them is read, and a null path makes them
 * throw. The West B-EDI checks combine a pattern on the name with the IsWestB_EDI flag, which the
 * caller sets. IsHst chains several of the other checks in a fixed order, and BillingYearMonth is
 * the only property that validates what it is given.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 請求データファイル
    /// </summary>
    public class BillingFile
    {
        #region 定数
        /// <summary>
        /// フロンティアファイル名接頭辞
        /// </summary>
        private const string FRONTIER_FILENAME_PREFIX = "D00000";

        /// <summary>
        /// 年月の書式
        /// </summary>
        public const string YEAR_MONTH_STYLE = "yyyyMM";
        #endregion

        #region フィールド
        /// <summary>
        /// 請求年月
        /// </summary>
        private string _billingYearMonth;

        /// <summary>
        /// 一回線明細ファイルかどうか
        /// </summary>
        private bool isOneLine;
        #endregion

        #region プロパティ
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 結合済みファイルかどうか
        /// </summary>
        public bool IsMarged { get; set; }

        /// <summary>
        /// マップ番号
        /// </summary>
        public int MapNo { get; set; }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName
        {
            get
            {
                // Derived from FilePath on every read, so changing FilePath changes FileName,
                // Extention and every format check at once.
                return Path.GetFileName(FilePath);
            }
        }

        /// <summary>
        /// ファイル拡張子
        /// </summary>
        public string Extention
        {
            get
            {
                return Path.GetExtension(FilePath);
            }
        }

        /// <summary>
        /// 管理ファイルのフルパス
        /// </summary>
        /// <remarks>
        /// \予約\A\請求データファイル\[ファイル名]
        /// \予約\A\請求データファイル\管理用JOSN\[管理ファイル名]
        /// </remarks>
        public string ManagementFilePath { get; set; }

        /// <summary>
        /// 会社コード
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// 請求年月
        /// </summary>
        public string BillingYearMonth
        {
            get
            {
                return _billingYearMonth;
            }

            set
            {
                DateTime dt;

                // Accepts only strings that parse exactly as the yyyyMM pattern, six digits with a
                // valid month; a month of 13, separators or extra characters fail the parse.
                if (DateTime.TryParseExact(value, YEAR_MONTH_STYLE, null, DateTimeStyles.None, out dt))
                {
                    _billingYearMonth = value;
                    return;
                }

                // An invalid value throws before the field is touched, so the previously stored
                // year-month remains.
                throw new FormatException(string.Format("請求年月{0}が{1}形式ではありません", value, YEAR_MONTH_STYLE));
            }
        }

        /// <summary>
        /// 請求グループコード
        /// </summary>
        public string BillingGroupCd { get; set; }

        /// <summary>
        /// 請求番号
        /// </summary>
        public string BillingNo { get; set; }

        /// <summary>
        /// 結合前ファイルのあるフォルダパス
        /// </summary>
        /// <remarks>
        /// \予約\A\請求データファイル\一時退避フォルダ\[ハッシュ名]
        /// </remarks>
        public string FolderPathBeforeMarge { get; set; }

        /// <summary>
        /// 請求番号を取得するために使用するファイル
        /// </summary>
        public List<string> FilesToGetBillingNo { get; set; }

        /// <summary>
        /// 電話番号管理ファイルのフルパス
        /// </summary>
        /// <remarks>
        /// \複数\①\請求データファイル\電番管理ファイル.csv
        /// </remarks>
        public string TelNoManagementFile { get; set; }

        /// <summary>
        /// 指定した年月のデータがすでにはあるかどうか
        /// </summary>
        public bool IsExistBillingYearMonth { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BillingFile()
        {
            // Starts with an empty list so callers can add file paths without a null check.
            FilesToGetBillingNo = new List<string>();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// CSVのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsCsv
        {
            get
            {
                // Case-insensitive, and matches "csv" anywhere in the file name, not only as the
                // extension.
                return Path.GetFileName(FilePath).ToLower().Contains("csv");                
            }            
        }

        /// <summary>
        /// B-EDIのファイルのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsB_EDI
        {
            get
            {
                // Classified by length alone: any name of exactly 20 characters, extension
                // included, counts as B-EDI.
                return FileName.Length == 20;
            }
        }

        /// <summary>
        /// 西B-EDIのファイルのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsWestB_EDI
        {
            // Plain flag set by the caller; the CUSTOM, PRIME and ACCEL checks below return false
            // whenever it is false, whatever the name looks like.
            get;
            set;
        }

        /// <summary>
        /// 西B-EDI COMET CUSTOMのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsWestB_EDI_CUSTOM
        {
            get
            {
                // Matches any four characters, then C, one letter from A to O, then B, so the
                // fifth to seventh characters decide this variant.
                Regex regexPrimeCustom = new Regex(@"^....C[A-O]B");
                return regexPrimeCustom.IsMatch(FileName) && IsWestB_EDI;
            }
        }

        /// <summary>
        /// 西B-EDI PRIMEのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsWestB_EDI_PRIME
        {
            get
            {
                // The fifth and sixth characters must be PA, followed by one character from the
                // bracketed class.
                Regex regexPrime = new Regex(@"^....PA[I|J|K|B]");
                return regexPrime.IsMatch(FileName) && IsWestB_EDI;
            }
        }

        /// <summary>
        /// 西B-EDI ACCELのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsWestB_EDI_ACCEL
        {
            get
            {
                // The fifth to seventh characters must be 00Z.
                Regex regexPrimeCustom = new Regex(@"^....00Z");
                return regexPrimeCustom.IsMatch(FileName) && IsWestB_EDI;
            }
        }

        /// <summary>
        /// IP-OPSのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsIPOPS
        {
            get
            {
                // Needs all three: a CSV name, an initial F, and a 2 as the last character before
                // the extension; First and Last throw on an empty name.
                return IsCsv && FileName.First() == 'F' && Path.GetFileNameWithoutExtension(FilePath).Last() == '2';
            }
        }

        /// <summary>
        /// クランプのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsClamp
        {
            get
            {
                // Name length must be exactly 21 and the extension must be .txt in any letter
                // case.
                return FileName.Length == 21 && Extention.ToUpper() == ".txt".ToUpper();
            }
        }

        /// <summary>
        /// フロンティアのフォーマットかどうかを判定する。
        /// </summary>
        public bool IsFrontier
        {
            get
            {
                // ファイル名の先頭6桁で判断する
                return FileName.IndexOf(FRONTIER_FILENAME_PREFIX) == 0;
            }
        }

        /// <summary>
        /// HST電気通信番号のフォーマットかどうかを判定する。
        /// </summary>
        public bool IsHst
        {
            get
            {
                // Order matters: Frontier and clamp names are excluded before any first-letter
                // test, so a clamp file starting with D is still not HST.
                if (IsFrontier)
                {
                    return false;
                }

                if (IsClamp)
                {
                    return false;
                }

                if (IsCsv)
                {
                    // For CSV names the first letter alone decides, using a smaller set than the
                    // non-CSV one: a CSV name starting with E returns false here, while a non-CSV
                    // name starting with E returns true below.
                    return new char[] { 'D', 'J', 'N', 'R', 'S', 'T' }.Contains(FileName.First());
                }

                if (new char[] { 'D', 'E', 'J', 'K', 'N', 'R', 'T', 'X' }.Contains(FileName.First()))
                {
                    return true;
                }

                // B-EDI
                if (!IsB_EDI)
                {
                    return false;
                }

                // CometAccel
                if (IsWestB_EDI_ACCEL)
                {
                    return true;
                }

                // PRIME
                if (IsWestB_EDI_PRIME)
                {
                    return true;
                }

                // Reached by 20-character B-EDI names that are neither ACCEL nor PRIME, including
                // the CUSTOM variant.
                return false;
            }
        }

        /// <summary>
        /// 光内線電気通信番号のフォーマットかどうかを判定する。
        /// </summary>
        public bool IsHikari
        {
            get
            {
                // Checks only the first letter, with no test of extension or length, so it can be
                // true together with IsHst.
                return new char[] { 'R', 'T', 'J' }.Contains(FileName.First());
            }
        }

        /// <summary>
        /// 一回線明細ファイルかどうかを取得、または設定します
        /// </summary>
        public bool IsOneLine
        {
            get
            {
                return isOneLine;
            }

            set
            {
                isOneLine = value;
            }
        }

        /// <summary>
        /// ファイル名から月から先のファイル名一致を取得する
        /// </summary>
        public string ManagementFileNamePrefix
        {
            get
            {
                // Drops the last six characters of the file name, extension included: the
                // 9-character name XYZ12.csv yields XYZ; names shorter than six characters make
                // Substring throw.
                return FileName.Substring(0, FileName.Length - 6);
            }
        }

        #endregion
    }
}
