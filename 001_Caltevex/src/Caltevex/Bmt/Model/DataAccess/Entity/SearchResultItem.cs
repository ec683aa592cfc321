/*
 * Backs one entry in the search result list, pointing at either a department record or a
 * department-line link record, never both: each setter stores its record, recomputes the yyyy.MM
 * display year-month from that record's 年月 value and clears the other. The display text is built
 * on each read from DepartmentsTree as a ＞-separated path, with the line's phone number appended
 * when a link record is held. The same file also declares SpWho, whose properties mirror the
 * columns returned by SQL Server's sp_who, and TempTable, a work-table row with a key and separate
 * integer, decimal and string value columns.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using System.Collections.Generic;
    using System.Text;
    using Caltevex.Bmt.BMTCommon.Extensions;
    using global::Model.DataAccess.Transactions;

    /// <summary>
    /// 検索結果リストビュー用のアイテム
    /// </summary>
    public class SearchResultItem
    {
        #region フィールド
        /// <summary>
        /// リストビュー表示用の年月
        /// </summary>
        private string _displayYearMonth;

        /// <summary>
        /// 部課情報Ｆの情報
        /// </summary>
        private 部課情報Ｆ _departmentItem;

        /// <summary>
        /// 部課回線情報リンクＦの情報
        /// </summary>
        private 部課回線情報リンクＦ _departmentLineNumberLinkItem;
        #endregion

        #region プロパティ
        /// <summary>
        /// リストビューに表示する年月（yyyy.MM形式）
        /// </summary>
        public string DisplayYearMonth
        {
            get
            {
                // Null until one of the two record setters runs; nothing else assigns it.
                return this._displayYearMonth;
            }
        }

        /// <summary>
        /// リストビューに表示する文字列
        /// </summary>
        public string SearchResultText
        {
            get
            {
                // Rebuilt on every read, so it always reflects the current tree and record.
                return this.GetSearchResultText();
            }
        }

        /// <summary>
        /// 対象部課の情報
        /// </summary>
        public 部課情報Ｆ DepartmentItem
        {
            set
            {
                this._departmentItem = value;
                // The value must not be null, because its 年月 is read right after it is stored.
                this._displayYearMonth = this._departmentItem.年月.YearMonthToDateTime().ToString("yyyy.MM");
                // Clearing the link record means the result text no longer ends with a phone
                // number.
                this._departmentLineNumberLinkItem = null;
            }

            get
            {
                return this._departmentItem;
            }
        }

        /// <summary>
        /// 対象回線の情報
        /// </summary>
        public 部課回線情報リンクＦ DepartmentLineNumberLinkItem
        {
            set
            {
                this._departmentLineNumberLinkItem = value;
                // Same precondition as the department setter: a null value fails when its 年月 is
                // read.
                this._displayYearMonth = this._departmentLineNumberLinkItem.年月.YearMonthToDateTime().ToString("yyyy.MM");
                // Clearing the department record keeps the two choices exclusive; from now on the
                // phone number is appended to the path.
                this._departmentItem = null;
            }

            get
            {
                return this._departmentLineNumberLinkItem;
            }
        }

        /// <summary>
        /// 対象部課の階層
        /// 0...本社
        /// 1...大分類（本社管轄）
        /// 2...中分類
        /// 3...小分類
        /// </summary>
        public List<部課情報Ｆ> DepartmentsTree
        {
            // Expected in order from the root down; the text builder walks it as given and neither
            // sorts nor checks it.
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Concatenates department names in tree order and ends with the line's phone number if a
        /// link record is held; for a tree of root H, then A, then B, plus a link with number N,
        /// the result is H＞A＞B＞N.
        /// </summary>
        private string GetSearchResultText()
        {
            if (this.DepartmentsTree == null)
            {
                // No tree means empty text, even when a link record is set.
                return string.Empty;
            }

            StringBuilder searchResultText = new StringBuilder();

            foreach (部課情報Ｆ departmentItem in this.DepartmentsTree)
            {
                // Only the entry whose code equals this constant is written without a separator;
                // every other name gets a leading ＞, so a tree that does not start with that entry
                // produces text beginning with ＞.
                if (departmentItem.部課コード == "0000000000000000")
                {
                    searchResultText.AppendFormat("{0}", departmentItem.部課名);
                }
                else
                {
                    searchResultText.AppendFormat("＞{0}", departmentItem.部課名);
                }
            }

            if (this._departmentLineNumberLinkItem != null)
            {
                searchResultText.AppendFormat("＞{0}", this._departmentLineNumberLinkItem.電話番号);
            }

            return searchResultText.ToString();
        }
    }

    /// <summary>
    /// システムパフォーマンスを見るための情報
    /// </summary>
    public class SpWho
    {
        /// <summary>
        /// プロセスＩＤを取得または設定します
        /// </summary>
        public short spid { get; set; }

        /// <summary>
        /// スケジューラＩＤを取得または設定します
        /// </summary>
        public short ecid { get; set; }

        /// <summary>
        /// sys.sysprocessesのstatus列の値を取得または設定します。
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// ユーザーを識別するログイン名を取得または設定します
        /// </summary>
        public string loginame { get; set; }

        /// <summary>
        /// 処理に関連したホスト コンピュータの名前を取得または設定します
        /// </summary>
        public string hostname { get; set; }

        /// <summary>
        /// プロセスのブロックを受けるプロセスのスケジュールかセッションＩＤを指定し得られた値を取得または設定します
        /// </summary>
        public string blk { get; set; }

        /// <summary>
        /// 現在、プロセスで使用されているデータベースの名称を取得または設定します
        /// </summary>
        public string dbname { get; set; }

        /// <summary>
        /// 現在プロセスで実行されている応答のタイプを取得または設定します
        /// </summary>
        public string cmd { get; set; }

        /// <summary>
        /// プロセスのバッチを含む要求のＩＤを取得または設定します
        /// </summary>
        public int request_id { get; set; }
    }

    /// <summary>
    /// 一時テーブルのエンティティ
    /// </summary>
    public class TempTable
    {
        /// <summary>
        /// ワーキングキーを取得または設定します
        /// </summary>
        public string WKID { get; set; }

        /// <summary>
        /// 整数値を取得または設定します
        /// </summary>
        public int? WIVAL { get; set; }

        /// <summary>
        /// 少数点を含む値を取得または設定します
        /// </summary>
        public decimal? WMVAL { get; set; }

        /// <summary>
        /// 文字列
        /// </summary>
        public string WCVAL { get; set; }

        /// <summary>
        /// ビュー表示力用の文言
        /// </summary>
        public string WVVAL { get; set; }

        /// <summary>
        /// ビュー表示力用の文言
        /// </summary>
        public string WVINF1 { get; set; }

        /// <summary>
        /// ビュー表示力用の文言2
        /// </summary>
        public string WVINF2 { get; set; }

        /// <summary>
        /// ビュー表示力用の文言3
        /// </summary>
        public string WVINF3 { get; set; }
    }
}
