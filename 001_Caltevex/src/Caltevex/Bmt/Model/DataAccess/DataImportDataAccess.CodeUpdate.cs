/*
 * Imports code-related master data. UpdateCode is the entry point: it runs a fixed sequence of
 * per-table updates inside one TransactionScope, and any step that reports false returns before
 * Complete, so the whole import is rolled back. The steps work through the shared
 * masterDataContext. The CAS distribution step first copies 請求内訳分類コードＭ into a backup table, then,
 * for each item, either updates existing rows or inserts new ones. WriteMasterCdNothingLog reads
 * rows from dataContext and writes a log line describing the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Transactions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.DataAccess.Dbml.Work;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// マスタの読込みで使用するメソッドを定義します
    /// </summary>
    public partial class DataImportDataAccess : IDisposable
    {
        /// <summary>
        /// エラー情報一時テーブルの内容をログに出力する
        /// </summary>
        /// <param name="sqlCommand">実行するＳＱＬ文</param>
        private void WriteMasterCdNothingLog(string sqlCommand)
        {
            // The SQL text is traced on entry; the matching TraceEndMethod sits in finally, so the
            // end is logged on the early return and on exceptions too.
            Logger.TraceBeginMethod(GetType(), sqlCommand);

            try
            {
                // SQL文を実行してエラー情報一時テーブルよりデータ取得。
                List<TempTable> errTemp = dataContext.ExecuteQuery<TempTable>(sqlCommand, "@@ERR_INF").ToList();
                // When the query yields no rows, a warning is logged and the method returns;
                // nothing else is written to the log.
                if (errTemp == null || !errTemp.Any())
                {
                    Logger.Warning("エラー情報が一時テーブルに存在しません");
                    return;
                }

                // Only the first returned row is formatted; any further rows are ignored.
                TempTable errRow = errTemp[0];
                // WVVAL selects the log format below. A null becomes an empty string, which
                // matches no case label.
                string tableName = errRow.WVVAL ?? "";
                string id = errRow.WCVAL;
                string info1 = errRow.WVINF1 ?? "";
                string info2 = errRow.WVINF1 ?? "";
                string info3 = errRow.WVINF1 ?? "";

                // The case texts are appended straight after the table name with no separator,
                // e.g. 各種コードＭ with info1 "A" and info2 "B" gives "各種コードＭテーブル区分コード=A,条件=B"; an
                // unlisted table name is logged alone.
                string logString = tableName;

                // ログ出力
                switch (tableName)
                {
                    case "請求内訳分類コードＭ":
                        logString += "請求分類=" + info1 + ",請求内訳コード=" + info2 + ",利用内訳コード=" + info3;
                        break;
                    case "請求分類名称Ｍ":
                        logString += "請求分類=" + info1;
                        break;
                    case "請求小分類名称Ｍ":
                        logString += "小分類コード=" + info1;
                        break;
                    case "各種コードＭ":
                        logString += "テーブル区分コード=" + info1 + ",条件=" + info2;
                        break;
                    case "ダイヤルイン税区分コードＭ":
                        logString += "擬似内訳コード=" + info1;
                        break;
                    case "利用会社コードＭ":
                        logString += "条件=" + info1;
                        break;
                    case "専用線内訳変換Ｍ":
                        // This is the only case that trims its value; the other cases append
                        // values untrimmed.
                        logString += "項目番号=" + info1.Trim();
                        break;
                }

                Logger.Information(logString);
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }


        /// <summary>
        /// 内訳コードに関するマスタを取込みます
        /// </summary>
        /// <param name="ドコモテーブル">ドコモテーブル（マスタ）エンティティのリスト</param>
        /// <param name="各種コードm">各種コード（マスタ）エンティティのリスト</param>
        /// <param name="ダイヤルイン税区分コードＭ">ダイヤルイン税区分コード（マスタ）エンティティのリスト</param>
        /// <param name="利用会社コードＭ">利用会社コード（マスタ）エンティティのリスト</param>
        /// <param name="内訳コード１ｍ">内訳コード１（マスタ）エンティティのリスト</param>
        /// <param name="内訳コード２ｍ">内訳コード２（マスタ）エンティティのリスト</param>
        /// <param name="請求内訳分類外部情報Ｄ">請求内訳分類外部情報エンティティのリスト</param>
        /// <param name="請求分類名称Ｍ">請求分類名称（マスタ）エンティティのリスト</param>
        /// <param name="請求小分類名称Ｍ">請求小分類名称（マスタ）エンティティのリスト</param>
        /// <param name="casFuriwakeItems">CAS振分情報ファイル明細ｴﾝﾃｨﾃｨのﾘｽﾄ</param>
        /// <param name="updatedFileList">更新日時をセットしたマスタファイル名2次元配列</param>
        /// <returns>ture:処理成功-false:処理失敗</returns>
        public Boolean UpdateCode(List<ドコモテーブルＭ> ドコモテーブル,
                                  List<各種コードＭ> 各種コードm,
                                  List<ダイヤルイン税区分コードＭ> ダイヤルイン税区分コードＭ,
                                  List<利用会社コードＭ> 利用会社コードＭ,
                                  List<内訳コード１Ｍ> 内訳コード１ｍ,
                                  List<内訳コード２Ｍ> 内訳コード２ｍ,
                                  List<請求内訳分類外部情報Ｄ> 請求内訳分類外部情報Ｄ,
                                  List<請求分類名称Ｍ> 請求分類名称Ｍ,
                                  List<請求小分類名称Ｍ> 請求小分類名称Ｍ,
                                  List<CasFuriwakeItem> casFuriwakeItems,
                                  List<string> updatedFileList)
        {
            Logger.TraceBeginMethod(GetType(), ドコモテーブル, 各種コードm,
                                               ダイヤルイン税区分コードＭ,
                                               利用会社コードＭ,
                                               内訳コード１ｍ,
                                               内訳コード２ｍ, 請求内訳分類外部情報Ｄ,
                                               請求分類名称Ｍ, 請求小分類名称Ｍ, updatedFileList);

            // TransactionScopeOption.Required joins an ambient transaction or starts a new one,
            // bounded by transactionTimeOutSpan. Every return false below leaves the scope without
            // Complete, and an exception does the same, so all changes made by earlier steps are
            // rolled back.
            using (TransactionScope txscope1 = new TransactionScope(TransactionScopeOption.Required, transactionTimeOutSpan))
            {
                // ドコモテーブル
                if (ドコモテーブル != null && ドコモテーブル.Any())
                {
                    // A false result here aborts the whole import before any other table is
                    // touched.
                    if (!UpdateWithドコモテーブル(ドコモテーブル))
                        return false;
                }

                // 各種コードｍ
                if (各種コードm != null && 各種コードm.Any())
                {
                    // No result is checked for this step or for the similar steps that follow;
                    // they can stop the import only by throwing.
                    UpdateWith各種コードm(各種コードm);
                }

                // ダイヤルイン税区分コードＭ
                if (ダイヤルイン税区分コードＭ != null && ダイヤルイン税区分コードＭ.Any())
                {
                    UpdateWithダイヤルイン税区分コードＭ(ダイヤルイン税区分コードＭ);
                }

                // 利用会社コードＭ
                if (利用会社コードＭ != null && 利用会社コードＭ.Any())
                {
                    UpdateWith利用会社コードＭ(利用会社コードＭ);
                }

                // 内訳コード１ｍ
                if (内訳コード１ｍ != null && 内訳コード１ｍ.Any())
                {
                    UpdateWith内訳コード１ｍ(内訳コード１ｍ);
                }

                // 内訳コード２ｍ
                if (内訳コード２ｍ != null && 内訳コード２ｍ.Any())
                {
                    UpdateWith内訳コード２ｍ(内訳コード２ｍ);
                }

                // 請求内訳分類外部情報Ｄ
                if (請求内訳分類外部情報Ｄ != null && 請求内訳分類外部情報Ｄ.Any())
                {
                    UpdateWith請求内訳分類外部情報Ｄ(請求内訳分類外部情報Ｄ);
                }

                // 請求分類名称Ｍ
                if (請求分類名称Ｍ != null && 請求分類名称Ｍ.Any())
                {
                    // Both name tables are written before the existence check below, so the check
                    // sees their new rows within the same transaction.
                    if (!UpdateWith請求分類名称Ｍ(請求分類名称Ｍ))
                        return false;
                }

                // 請求小分類名称Ｍ
                if (請求小分類名称Ｍ != null && 請求小分類名称Ｍ.Any())
                {
                    if (!UpdateWith請求小分類名称Ｍ(請求小分類名称Ｍ))
                        return false;
                }

                // 請求分類名称マスタが存在するかを確認
                if (!IsExistAllReadySetting_請求分類名称Ｍ())
                    return false;

                // 請求内訳分類コードＭ
                if (!UpdateWith請求内訳分類コードＭ(updatedFileList))
                    return false;

                // CAS振分情報ファイル
                if (casFuriwakeItems != null && casFuriwakeItems.Any())
                {
                    // Runs after 請求内訳分類コードＭ has been rebuilt, so the CAS updates act on the
                    // refreshed rows.
                    UpdateWithCasFuriwakeInfo(casFuriwakeItems);
                }

                // バッチ管理テーブル
                UpdateSystemManageTable();

                // コミット
                txscope1.Complete();
                // Only the successful path reaches this trace; the early false returns leave the
                // method without it.
                Logger.TraceEndMethod(GetType());
                return true;
            }
        }

        /// <summary>
        /// キャス振分情報をマスタに書き込む
        /// </summary>
        /// <param name="casFuriwakeItems">CAS振分情報ファイル明細ｴﾝﾃｨﾃｨのﾘｽﾄ</param>
        private void UpdateWithCasFuriwakeInfo(List<CasFuriwakeItem> casFuriwakeItems)
        {
            // Calls ToString on the list, so a null list would throw here; UpdateCode only calls
            // this method with a non-empty list.
            Logger.TraceBeginMethod(GetType(), casFuriwakeItems.ToString());

            // このテーブルのデータをバックアップ
            BackupOriginalTable();

            // The fixed 小分類コード serves both to collect the parent 利用内訳コード values and as the WHERE
            // value for rows to be moved.
            var 対照branchId = "23";
            // First throws if no mapping row with マッピングＮｏ 7 exists, and the exception rolls back
            // the surrounding transaction.
            var seikyuCategoryMapping = masterDataContext.請求分類対マッピングＭ.First(s => s.マッピングＮｏ == 7);
            // Distinct list of 利用内訳コード values found under the fixed small category and mapped
            // 請求分類. It supplies the rows inserted when an item's update matches nothing.
            var parentLuUtis = masterDataContext.請求内訳分類コードＭ
                .Where(s => s.小分類コード == 対照branchId && s.請求分類 == seikyuCategoryMapping.請求分類)
                .Select(s => s.利用内訳コード)
                .Distinct()
                .ToList();

            foreach (CasFuriwakeItem furiwakeItem in casFuriwakeItems)
            {
                // First throws when no 内訳コード１Ｍ row has the item's gijiUtiwakeCd.
                var utiwake1MInfo = masterDataContext.内訳コード１Ｍ.First(u => u.擬似内訳コード == furiwakeItem.gijiUtiwakeCd);

                // ExecuteCommand in LINQ to SQL turns the {0}–{6} placeholders into SQL
                // parameters; the values are not pasted into the text.
                var sql = new StringBuilder();
                sql.AppendLine("UPDATE [請求内訳分類コードＭ]");
                sql.AppendLine("SET [小分類コード] = {0}");
                sql.AppendLine(",[更新日時] = {1}");
                sql.AppendLine(",[更新業務ＩＤ] = {2}");
                sql.AppendLine(",[更新カウンタ] = {3}");
                sql.AppendLine(" WHERE [請求内訳コード] = {4} AND");
                sql.AppendLine(" [小分類コード] = {5} AND");
                sql.AppendLine(" [請求分類] = {6}");

                // Moves matching rows from the fixed small category to the item's syouBunruiCd,
                // setting the update ID to "S20" and resetting the counter to 0. A result of 0
                // means no row matched, so the insert branch runs.
                if (masterDataContext.ExecuteCommand(sql.ToString(),
                                    furiwakeItem.syouBunruiCd,
                                    DateTime.Now,
                                    "S20",
                                    0,
                                    utiwake1MInfo.請求内訳コード,
                                    対照branchId,
                                    seikyuCategoryMapping.請求分類) == 0) // 影響を受けた行数
                {
                    // 利用内訳コード毎に登録
                    foreach (var item in parentLuUtis)
                    {
                        // The existence test queries the database and ignores pending
                        // InsertOnSubmit objects. Duplicates are still avoided because
                        // parentLuUtis is distinct and earlier items were already submitted.
                        if (!masterDataContext.請求内訳分類コードＭ.Any(s => s.請求内訳コード == utiwake1MInfo.請求内訳コード &&
                                                                s.小分類コード == furiwakeItem.syouBunruiCd &&
                                                                s.請求分類 == seikyuCategoryMapping.請求分類 &&
                                                                s.利用内訳コード == item))
                        {
                            // Example: if parentLuUtis holds two codes and neither combination
                            // exists, two rows are queued for this item.
                            masterDataContext.請求内訳分類コードＭ.InsertOnSubmit(new 請求内訳分類コードＭ
                            {
                                請求内訳コード = utiwake1MInfo.請求内訳コード,
                                小分類コード = furiwakeItem.syouBunruiCd,
                                請求分類 = seikyuCategoryMapping.請求分類,
                                利用内訳コード = item,
                                更新日時 = DateTime.Now,
                                更新業務ＩＤ = "S20",
                                更新カウンタ = 0,
                            });
                        }

                    }
                }
                // Changes are submitted once per item, so the update and the Any checks for later
                // items see the rows inserted for earlier ones.
                masterDataContext.SubmitChanges(); // データベースに更新を送信
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 請求内訳分類コードＭのバックアップテーブルを作成する
        /// </summary>
        private void BackupOriginalTable()
        {
            // Called before the CAS rows are changed, so bk請求内訳分類コードＭ holds the table as it was
            // before this run.
            Logger.TraceBeginMethod(GetType());

            var strBackupTable = "[bk請求内訳分類コードＭ]";
            var strRealyTable = "[請求内訳分類コードＭ]";

            // まず、すでにあったバックアップテーブルを削除
            var sql = new StringBuilder();
            // The backup table is dropped only if it exists as a user table (type U).
            sql.AppendLine("IF  EXISTS (SELECT * FROM sys.objects ");
            sql.AppendLine(string.Format("WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'U'))", strBackupTable));
            sql.AppendLine(string.Format("DROP TABLE {0}", strBackupTable));
            masterDataContext.ExecuteCommand(sql.ToString());

            Logger.Information("過去のバックアップテーブルの削除成功");
            // バックアップ
            var sqlBackup = string.Format("select * into {0}  from {1}", strBackupTable, strRealyTable);
            // SELECT INTO creates the target table and fails if it already exists, which is why
            // the drop runs first.
            masterDataContext.ExecuteCommand(sqlBackup);
            Logger.Information("バックアップ成功");

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// ドコモテーブルＭを更新します
        /// </summary>
        /// <param name="ドコモテーブル">ドコモテーブルエンティティのリスト</param>
        /// <returns>ture:成功/false:失敗</returns>
        private Boolean UpdateWithドコモテーブル(List<ドコモテーブルＭ> ドコモテーブル)
        {
            // Replaces the table's entire contents with the given list.
            Logger.TraceBeginMethod(GetType(), ドコモテーブル.ToString());

            try
            {
                // 削除
                this.masterDataContext.ドコモテーブルＭ.DeleteAllOnSubmit(this.masterDataContext.ドコモテーブルＭ);

                // 登録
                this.masterDataContext.SubmitChanges();
                // The deletions were submitted separately beforehand, so they reach the database
                // before these inserts and incoming rows with unchanged keys do not collide with
                // the old ones.
                this.masterDataContext.ドコモテーブルＭ.InsertAllOnSubmit(ドコモテーブル);
                this.masterDataContext.SubmitChanges();

                // There is no false path: a failure surfaces only as an exception, which
                // UpdateCode does not catch.
                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }
    }
}
