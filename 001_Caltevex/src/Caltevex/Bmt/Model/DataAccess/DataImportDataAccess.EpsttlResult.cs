using System;
using System.Collections.Generic;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.DataAccess.Entity;
using System.Data.Linq;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// データ提供DataAccessクラス
    /// </summary>
    public partial class DataImportDataAccess : IDisposable
    {
        #region EPSTTL処理実行結果列挙型EPSTTLResult

        /// <summary>
        /// EPSTTL処理実行結果列挙型
        /// </summary>
        public enum EPSTTLResult
        {
            /// <summary>
            /// 処理成功
            /// </summary>
            Success = 0,

            /// <summary>
            /// 処理失敗の場合
            /// </summary>
            TransactionAbort = 1,

            /// <summary>
            /// 利用内訳コードがnull
            /// </summary>
            UtiwakeCdIsNothing = 2,

            /// <summary>
            /// マスタデータがnull
            /// </summary>
            MasterDataIsNothing = 3
        }
        #endregion

        /// <summary>
        /// 固定長ファイル判別用パラメータ型構造体
        /// </summary>
        private struct FixedFileJudgingParameter
        {
            /// <summary>
            /// 判別用データリスト
            /// </summary>
            public List<string> JudgeKbnList;

            /// <summary>
            /// 判別切り出し開始桁
            /// </summary>
            public int FixJudgeStart;

            /// <summary>
            /// 判別桁数
            /// </summary>
            public int FixJudgeSize;
        }
    }
}
