/*
 * Replaces or edits rows of several master tables for data import, through the LINQ to SQL context
 * in masterDataContext, and some methods then check the result. Most methods follow one pattern:
 * delete every row of a table, submit, queue the given list for insert, and submit again. The
 * 請求分類名称Ｍ method instead edits existing rows matched by 請求分類 and reports whether every given 請求分類
 * has a row. IsExistAllReadySetting_請求分類名称Ｍ checks that no row lacks its name columns. Every
 * method shares the one context, so edits it tracks but does not submit stay pending for any later
 * submit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;

using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;


namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// データインポートで扱うデータアクセサです。
    /// </summary>
    public partial class DataImportDataAccess : IDisposable
    {
        #region Update

        /// <summary>
        /// 各種コードＭを更新します。
        /// </summary>
        /// <param name="各種コードm">各種コードＭ</param>
        private void UpdateWith各種コードm(List<各種コードＭ> 各種コードm)
        {
            // List<T>.ToString gives only the type name, so the trace records which table was
            // passed, not its rows. A null list throws here, before anything is deleted.
            Logger.TraceBeginMethod(GetType(), 各種コードm.ToString());

            // Deletes and inserts are submitted separately. After the first SubmitChanges the
            // table is already empty in the database, so if the insert submit throws, the old rows
            // are gone. An empty list leaves the table empty.
            masterDataContext.各種コードＭ.DeleteAllOnSubmit(masterDataContext.各種コードＭ);
            masterDataContext.SubmitChanges();
            masterDataContext.各種コードＭ.InsertAllOnSubmit(各種コードm);
            masterDataContext.SubmitChanges();

            Logger.TraceEndMethod(GetType());
        }
        /// <summary>
        /// ダイヤルイン税区分コードＭを更新します。
        /// </summary>
        /// <param name="ダイヤルイン税区分コードＭ">ダイヤルイン税区分コードＭ</param>
        private void UpdateWithダイヤルイン税区分コードＭ(List<ダイヤルイン税区分コードＭ> ダイヤルイン税区分コードＭ)
        {
            Logger.TraceBeginMethod(GetType(), ダイヤルイン税区分コードＭ.ToString());

            // Same replace-all pattern as UpdateWith各種コードm: the passed list becomes the whole
            // table.
            masterDataContext.ダイヤルイン税区分コードＭ.DeleteAllOnSubmit(masterDataContext.ダイヤルイン税区分コードＭ);
            masterDataContext.SubmitChanges();
            masterDataContext.ダイヤルイン税区分コードＭ.InsertAllOnSubmit(ダイヤルイン税区分コードＭ);
            masterDataContext.SubmitChanges();

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 利用会社コードＭを更新します。
        /// </summary>
        /// <param name="利用会社コードＭ">利用会社コードＭ</param>
        private void UpdateWith利用会社コードＭ(List<利用会社コードＭ> 利用会社コードＭ)
        {
            Logger.TraceBeginMethod(GetType(), 利用会社コードＭ.ToString());

            masterDataContext.利用会社コードＭ.DeleteAllOnSubmit(masterDataContext.利用会社コードＭ);
            masterDataContext.SubmitChanges();
            masterDataContext.利用会社コードＭ.InsertAllOnSubmit(利用会社コードＭ);
            masterDataContext.SubmitChanges();

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 内訳コード１Ｍを更新します。
        /// </summary>
        /// <param name="内訳コード１ｍ">内訳コード１ｍ</param>
        private void UpdateWith内訳コード１ｍ(List<内訳コード１Ｍ> 内訳コード１ｍ)
        {
            Logger.TraceBeginMethod(GetType(), 内訳コード１ｍ.ToString());

            masterDataContext.内訳コード１Ｍ.DeleteAllOnSubmit(masterDataContext.内訳コード１Ｍ);
            masterDataContext.SubmitChanges();
            masterDataContext.内訳コード１Ｍ.InsertAllOnSubmit(内訳コード１ｍ);
            masterDataContext.SubmitChanges();

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 内訳コード２Ｍを更新します。
        /// </summary>
        /// <param name="内訳コード２ｍ">内訳コード２ｍ</param>
        private void UpdateWith内訳コード２ｍ(List<内訳コード２Ｍ> 内訳コード２ｍ)
        {
            Logger.TraceBeginMethod(GetType(), 内訳コード２ｍ.ToString());

            masterDataContext.内訳コード２Ｍ.DeleteAllOnSubmit(masterDataContext.内訳コード２Ｍ);
            masterDataContext.SubmitChanges();
            masterDataContext.内訳コード２Ｍ.InsertAllOnSubmit(内訳コード２ｍ);
            masterDataContext.SubmitChanges();

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 請求内訳分類外部情報Ｄを更新します。
        /// </summary>
        /// <param name="請求内訳分類外部情報Ｄ">請求内訳分類外部情報Ｄ</param>
        private void UpdateWith請求内訳分類外部情報Ｄ(List<請求内訳分類外部情報Ｄ> 請求内訳分類外部情報Ｄ)
        {
            Logger.TraceBeginMethod(GetType(), 請求内訳分類外部情報Ｄ.ToString());

            // Same replace-all pattern: after both submits, the table holds exactly the passed
            // entries.
            masterDataContext.請求内訳分類外部情報Ｄ.DeleteAllOnSubmit(masterDataContext.請求内訳分類外部情報Ｄ);
            masterDataContext.SubmitChanges();
            masterDataContext.請求内訳分類外部情報Ｄ.InsertAllOnSubmit(請求内訳分類外部情報Ｄ);
            masterDataContext.SubmitChanges();

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 請求分類名称Ｍを更新します。
        /// </summary>
        /// <param name="請求分類名称Ｍ"></param>
        private bool UpdateWith請求分類名称Ｍ(List<請求分類名称Ｍ> 請求分類名称Ｍ)
        {
            Logger.TraceBeginMethod(GetType(), 請求分類名称Ｍ.ToString());

            // finally writes the end trace on both return paths and when an exception escapes.
            try
            {
                foreach (請求分類名称Ｍ updateParameter in 請求分類名称Ｍ)
                {
                    // Every row sharing the parameter's 請求分類 is changed. If the list holds the
                    // same 請求分類 twice, the later entry's values are the ones left.
                    var sources = from s in masterDataContext.請求分類名称Ｍ
                                  where s.請求分類 == updateParameter.請求分類
                                  select s;

                    foreach (請求分類名称Ｍ source in sources.ToList<請求分類名称Ｍ>())
                    {
                        source.大分類名称 = updateParameter.大分類名称;
                        source.中分類名称 = updateParameter.中分類名称;
                        // The edits are only tracked by masterDataContext. This method calls no
                        // SubmitChanges, so they reach the database on the next submit of the
                        // shared context.
                        source.更新日時 = System.DateTime.Now;
                        source.更新業務ＩＤ = updateParameter.更新業務ＩＤ;
                    }
                }

                // This second pass only checks that each 請求分類 has a row. Parameters without a
                // matching row are never inserted. For example, with A present and B absent, A's
                // rows are edited, then the check returns false at B, and A's edits stay tracked.
                foreach (請求分類名称Ｍ insertParameter in 請求分類名称Ｍ)
                {
                    // 登録した請求分類があるか確認
                    var sources = from s in masterDataContext.請求分類名称Ｍ
                                  where s.請求分類 == insertParameter.請求分類
                                  select s;

                    if (sources == null || sources.Any() == false)
                    {
                        Logger.Warning("更新が反映されていません。");
                        return false;
                    }
                }

                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// 請求小分類名称Ｍを更新します。
        /// </summary>
        /// <param name="請求小分類名称Ｍ"></param>
        private bool UpdateWith請求小分類名称Ｍ(List<請求小分類名称Ｍ> 請求小分類名称Ｍ)
        {
            Logger.TraceBeginMethod(GetType(), 請求小分類名称Ｍ.ToString());

            try
            {
                // Replaces the whole table as the other update methods do, then verifies that each
                // inserted (小分類コード, 請求分類) pair can be read back.
                masterDataContext.請求小分類名称Ｍ.DeleteAllOnSubmit(masterDataContext.請求小分類名称Ｍ);
                masterDataContext.SubmitChanges();
                masterDataContext.請求小分類名称Ｍ.InsertAllOnSubmit(請求小分類名称Ｍ);
                masterDataContext.SubmitChanges();

                foreach (請求小分類名称Ｍ updateParameter in 請求小分類名称Ｍ)
                {
                    // 登録した小分類があるか確認
                    var sources = from s in masterDataContext.請求小分類名称Ｍ
                                  where s.小分類コード == updateParameter.小分類コード
                                      && s.請求分類 == updateParameter.請求分類
                                  select s;
                    
                    // Returns false at the first missing pair; the replacement already submitted
                    // is not undone.
                    if (sources == null || sources.Any() == false)
                    {
                        Logger.Warning("更新が反映されていません。");
                        return false;
                    }
                }

                return true;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }
        }

        /// <summary>
        /// インポート済みの請求分類名称Ｍがあるか確認
        /// </summary>
        /// <returns></returns>
        private bool IsExistAllReadySetting_請求分類名称Ｍ()
        {

            // Finds rows whose 大分類名称 or 中分類名称 is null or empty.
            var sources = from s in masterDataContext.請求分類名称Ｍ
                          where s.大分類名称 == null || s.大分類名称 == "" || s.中分類名称 == null || s.中分類名称 == ""
                          select s;

            // Any such row gives false, e.g. a single row with 中分類名称 "". An empty table has no
            // such row, so it returns true.
            if (sources != null && sources.Any() == true)
            {
                Logger.Warning("請求分類名称Ｍに請求分類が登録されていません。");
                return false;
            }

            return true;
        }
        #endregion
    }
}
