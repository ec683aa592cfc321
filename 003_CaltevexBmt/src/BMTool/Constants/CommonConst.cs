/*
 * Shared constants: the TraceSource names Logger looks up, the characters
 * StringExtension.HasWrongCharacter rejects, reserved department codes and names, and the event
 * IDs Logger writes.
 */
namespace Caltevex.Bmt.BMTool.Constants
{
    public class CommonConst
    {
        /// <summary>
        /// TraceSource トレースログ名
        /// </summary>
        public const string TraceSourceTraceLogName = "TraceLog";

        /// <summary>
        /// TraceSource 例外ログ名
        /// </summary>
        public const string TraceSourceErrorLogName = "ErrorLog";

        /// <summary>
        /// プロシージャで使用されていないパスワードの禁止文字
        /// 'や*は、入力できないだけで文字としては利用可能
        /// </summary>
        public const string WrongCharactors = "'%*\"";

        /// <summary>
        /// 破棄された状態で使用されたことを示すメッセージ
        /// </summary>
        public const string ObjectDisposeMessage = "オブジェクトは破棄されています。";

        /// <summary>
        /// Codes are 16-character digit strings; the all-lines and undefined codes pair with the
        /// names in ReservedDepartmentName.
        /// </summary>
        public class ReservedDepartmentCode
        {
            /// <summary>
            /// 全回線情報の部署CD
            /// </summary>
            public const string AllLineDepartment = "0000000000000000";

            /// <summary>
            /// 未定義の部署CD
            /// </summary>
            public const string UndefineDepartment = "0000000000000001";

            /// <summary>
            /// 部署CDは予約部署以外の最大より大きい
            /// </summary>
            public const string DepartmentCodeMax = "1000000000000000";
        }

        /// <summary>
        /// Display names for the two reserved codes in ReservedDepartmentCode.
        /// </summary>
        public class ReservedDepartmentName
        {
            /// <summary>
            /// 全回線情報の部署名
            /// </summary>
            public const string AllLineDepartment = "全回線情報";

            /// <summary>
            /// 予約部がない場合や未所属の部署の名称
            /// </summary>
            public const string UndefineDepartment = "未所属";
        }

        /// <summary>
        /// Event IDs Logger passes to TraceEvent, so a log reader can tell entry kinds apart by
        /// number; a TraceBeginMethod entry carries 0 and a Message entry 20.
        /// </summary>
        public class LogId
        {
            public const int PUBLIC_METHOD_ENTER = 0;

            public const int PUBLIC_METHOD_EXIT = 1;

            public const int INFORMATION = 3;

            public const int WARNING = 4;

            public const int ERROR = 5;

            public const int EVENT = 10;

            public const int MESSAGE = 20;
        }
    }
}
