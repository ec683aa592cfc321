/*
 * Rebuilds the billing breakdown category code master (請求内訳分類コードＭ) from its external information
 * table after imported files change, and stamps the system management table. For each changed file
 * name, every billing category mapped to that file in 請求分類対コード表Ｍ is flagged for remaking. Master
 * rows of the flagged categories are then deleted, and new rows are generated from the flagged
 * external information rows. Finally the flag is cleared on every row. Two nested classes hold
 * fixed codes and names for an unassigned section and an all-circuit section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Transactions;

using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Home;
using Table = Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
/// <summary>
/// 取込処理
/// </summary>
namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// 取込データアクセス
    /// </summary>
    /// <br>Note       : 取込データに関するデータアクセスクラス。</br>
    public partial class DataImportDataAccess : IDisposable
    {
        /// <summary>
        /// Value written to データ更新フラグ by UpdateSystemManageTable.
        /// </summary>
        private const decimal UPDATED = 1;
        #region 請求内訳分類コードＭの更新
        /// <summary>
        /// 請求内訳分類コードＭを更新する
        /// </summary>
        private bool UpdateWith請求内訳分類コードＭ(List<string> updatedFileList)
        {
            // Never incremented, so every row inserted here gets 更新カウンタ 1.
            int updateCounter = 1;

            Logger.TraceBeginMethod(this.GetType(), updatedFileList.ToString());
            try
            {
                // The file name is compared in upper case, so "abc.csv" is looked up as "ABC.CSV";
                // a category mapped to several changed files is simply flagged again with the same
                // value.
                foreach (var updatedFile in updatedFileList)
                {
                    var updating = new StringBuilder();

                    updating.Append(
                            "UPDATE 請求内訳分類外部情報Ｄ SET" + Environment.NewLine);

                    updating.Append(
                        " 再作成フラグ = {0}" + Environment.NewLine);

                    updating.Append(
                            " WHERE 請求分類 IN (" + Environment.NewLine);

                    updating.Append(
                        " SELECT DISTINCT M05.請求分類 FROM 請求分類対コード表Ｍ AS M05 " + Environment.NewLine);

                    updating.Append(
                        " WHERE M05.ファイル名 = {1})" + Environment.NewLine);

                    // ExecuteCommand sends {0} and {1} as command parameters, setting the flag
                    // only for categories whose code-table row names this file.
                    masterDataContext.ExecuteCommand(updating.ToString(), new object[] { UtiwakeBunrui.REMAKE, updatedFile.ToUpper() });
                    masterDataContext.SubmitChanges();
                }

                // Runs after the flags are set so that only flagged categories are cleared. The
                // delete is submitted before any new rows are added.
                masterDataContext.請求内訳分類コードＭ.DeleteAllOnSubmit(
                    masterDataContext.請求内訳分類コードＭ.Where(
                        s => masterDataContext.請求内訳分類外部情報Ｄ.Where(m => m.再作成フラグ.Equals(UtiwakeBunrui.REMAKE)).Select(m => m.請求分類).Any(m => m == s.請求分類)));
                masterDataContext.SubmitChanges();

                // Pairs each external information row with the code-table rows of the same
                // category, adding the service category and the name of the table that supplies
                // codes.
                var src03 = masterDataContext.請求内訳分類外部情報Ｄ.Join(masterDataContext.請求分類対コード表Ｍ, sd => sd.請求分類, cm => cm.請求分類, (sd, cm) => new
                {
                    請求分類 = sd.請求分類,
                    小分類コード = sd.小分類コード,
                    請求内訳コード = sd.請求内訳コード,
                    利用内訳コード = sd.利用内訳コード,
                    再作成フラグ = sd.再作成フラグ,
                    除きフラグ = sd.除きフラグ,
                    サービス区分コード = cm.サービス区分コード,
                    テーブル名 = cm.テーブル名称
                });

                foreach (var srcRow in src03.Where(sd => sd.再作成フラグ.Equals(UtiwakeBunrui.REMAKE)))
                {
                    // "0" copies the stored 請求内訳コード as a single row; any other value treats
                    // 請求内訳コード as a comma-separated list of codes to exclude, and one row is built
                    // for each remaining code of the source table.
                    if (srcRow.除きフラグ == "0")
                    {
                        var newRow = new Table.請求内訳分類コードＭ();
                        newRow.請求分類 = srcRow.請求分類;
                        newRow.小分類コード = srcRow.小分類コード;
                        newRow.請求内訳コード = srcRow.請求内訳コード;
                        newRow.利用内訳コード = srcRow.利用内訳コード;
                        newRow.更新日時 = DateTime.Now;
                        newRow.更新ユーザＩＤ = null;
                        newRow.更新業務ＩＤ = "S20";
                        newRow.更新カウンタ = updateCounter;

                        masterDataContext.請求内訳分類コードＭ.InsertOnSubmit(newRow);
                    }
                    else
                    {
                        // For example "A01,A02" becomes ["A01","A02"]; entries are not trimmed, so
                        // "A01, A02" keeps " A02" with its space.
                        var srcNoteCodes = srcRow.請求内訳コード.Split(',').ToList();
                        List<string> ids = new List<string>();

                        // 内訳コード１Ｍ contributes all its codes, 内訳コード２Ｍ only codes of the same
                        // service category, and any other table name its 種目コード column.
                        if (srcRow.テーブル名 == "内訳コード１Ｍ")
                        {
                            var ids1 = masterDataContext.内訳コード１Ｍ.Where(
                                m => !(srcNoteCodes).Contains(m.請求内訳コード)).Select(m => m.請求内訳コード).Distinct();

                            if (null != ids1)
                            {
                                ids = ids1.ToList();
                            }
                        }
                        else if (srcRow.テーブル名 == "内訳コード２Ｍ")
                        {
                            var ids2 = masterDataContext.内訳コード２Ｍ.Where(
                                m => m.サービス区分コード == srcRow.サービス区分コード
                                    && !(srcNoteCodes).Contains(m.請求内訳コード)).Select(m => m.請求内訳コード).Distinct();

                            if (null != ids2)
                            {
                                ids = ids2.ToList();
                            }
                        }
                        else
                        {
                            // Wraps each code in single quotes and joins them, giving
                            // "'A01','A02'" for the example above.
                            var queryKind = srcNoteCodes.Select(s => string.Concat("'", s, "'")).ToList();
                            string codes = string.Join(",", queryKind);

                            // The table name comes from data and cannot be a parameter, so it is
                            // bracket-quoted before being formatted into the SQL text.
                            var parentSql = string.Concat(
                                string.Format("SELECT DISTINCT [種目コード] FROM {0}", QuoteTableName(srcRow.テーブル名)),
                                " WHERE [種目コード] NOT IN ({0})");

                            var idsKind = masterDataContext.ExecuteQuery<string>(parentSql, codes);

                            if (null != idsKind)
                            {
                                // Duplicates are removed, and any code in the split list is
                                // dropped in memory before rows are built.
                                ids = idsKind.Distinct().Where(s => !srcNoteCodes.Contains(s)).ToList();
                            }
                        }

                        foreach (string id in ids)
                        {
                            var newRow = new Table.請求内訳分類コードＭ();
                            newRow.請求分類 = srcRow.請求分類;
                            newRow.小分類コード = srcRow.小分類コード;
                            newRow.請求内訳コード = id;
                            newRow.利用内訳コード = srcRow.利用内訳コード;
                            newRow.更新日時 = DateTime.Now;
                            newRow.更新ユーザＩＤ = null;
                            newRow.更新業務ＩＤ = "S20";
                            newRow.更新カウンタ = updateCounter;

                            masterDataContext.請求内訳分類コードＭ.InsertOnSubmit(newRow);
                        }
                    }

                    // Submits the deletes queued earlier and the inserts for this category before
                    // the next source row is processed.
                    masterDataContext.SubmitChanges();
                }
                //外部情報Ｄへ、「再作成フラグ」について、0を設定する。
                var updatingTable外部情報Ｄ = new StringBuilder();

                updatingTable外部情報Ｄ.Append(
                        "UPDATE 請求内訳分類外部情報Ｄ SET" + Environment.NewLine);

                updatingTable外部情報Ｄ.Append(
                    " 再作成フラグ = {0}" + Environment.NewLine);


                // There is no WHERE clause, so the flag is reset on every external information
                // row, including rows this run did not flag.
                masterDataContext.ExecuteCommand(updatingTable外部情報Ｄ.ToString(), new object[] { UtiwakeBunrui.NOT_REMAKE });

                // Reached only when every step succeeds; any exception passes through the finally
                // block to the caller, with the end trace still written.
                return true;

            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }

        }

        /// <summary>
        /// テーブル名を識別子として引用符で囲む
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            // QuoteIdentifier wraps the name in square brackets and doubles any closing bracket,
            // so "a]b" becomes "[a]]b]".
            using (var builder = new SqlCommandBuilder())
            {
                return builder.QuoteIdentifier(tableName);
            }
        }

        /// <summary>
        /// システム管理Ｍの更新日時を更新する
        /// </summary>
        private void UpdateSystemManageTable()
        {
            // There is no WHERE clause, so every row of システム管理Ｍ receives the update flag, the
            // current time and "S20".
            var updating = new StringBuilder();

            updating.Append(
                    "UPDATE [システム管理Ｍ] SET" + Environment.NewLine);

            updating.Append(
                " データ更新フラグ = {0}," + Environment.NewLine);

            updating.Append(
                " 更新日時 = {1}," + Environment.NewLine);

            updating.Append(
                " 更新業務ＩＤ = {2}" + Environment.NewLine);

            masterDataContext.ExecuteCommand(updating.ToString(),
                new object[] { UPDATED, DateTime.Now, "S20" });
        }
        #endregion

        /// <summary>
        /// 未所属部署
        /// </summary>
        private class NotAssignedSection
        {
            /// <summary>
            /// HIGHER_SECTION_CD has the same value as AllCircuitSection.SECTION_CD.
            /// </summary>
            public const string SECTION_CD = "0000000000000001";
            public const string SECTION_NAME = "未所属";
            public const string LAYER1_CD = "0000000000000001";
            public const string UPDATE_BIZ_ID = "YE01_2";
            public const decimal HIGHER_SECTION_LEVEL = 0;
            public const string HIGHER_SECTION_CD = "0000000000000000";
        }

        /// <summary>
        /// 全回線情報部署
        /// </summary>
        private class AllCircuitSection
        {
            /// <summary>
            /// Same value as NotAssignedSection.HIGHER_SECTION_CD.
            /// </summary>
            public const string SECTION_CD = "0000000000000000";
            public const string SECTION_NAME = "全回線情報";
            public const string UPDATE_BIZ_ID = "YE01_2";
        }
    }
}
