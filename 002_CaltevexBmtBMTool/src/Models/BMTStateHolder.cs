/*
 * Holds the state that commands and views share, all as static members: tool mode, content type,
 * display range, the selected department or line number, and the current and newest billing
 * months. Connection strings and database names come from Settings.Default; in BackupReference
 * mode the Get methods and DatabaseName properties return the In variants instead. SwitchTarget
 * changes the selection: it sets month and range, stores the target, raises
 * BillingTargetSelectionChanged, then asks HomeMain to redraw. SetToolMode raises ToolModeChanged
 * only when the mode actually changes.
 */
using System;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Models.EventArgs;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.BMTool.Views.Home;

namespace Caltevex.Bmt.BMTool.Models
{
    /// <summary>
    /// システム設定画面からメイン画面へ遷移したことを証明するenum
    /// </summary>
    public enum NavigationSource
    {
        /// <summary>
        /// Before any assignment, LastNavigationSource reads as HomeMain, because it is the first
        /// member and the backing field starts at the enum default.
        /// </summary>
        HomeMain,
        DepartmentSetting,
    }
    public class CommonItemStateHolder
    {
        /// <summary>
        /// デフォルトで表示する対象年月の範囲
        /// </summary>
        public const int YearRangeMonthCount = 12;

        /// <summary>
        /// 最新N件表示するときのデフォルト取得件数
        /// </summary>
        private static int _rececntRangeMonthCount = -1;

        /// <summary>
        /// 単月表示する場合の月数
        /// </summary>
        public const int SingleMonthRangeMonthCount = 1;

        /// <summary>
        /// 全拠点表示されている部課コード
        /// </summary>
        public const string DepartmentCodeAllLines = "";

        /// <summary>
        /// 最終されたナビゲーションソースを設定する際のロックオブジェクト
        /// </summary>
        private static object _lastNavigationSourceLockObject = new object();

        /// <summary>
        /// 最後にナビゲーションしたナビゲーションソース
        /// </summary>
        private static NavigationSource _lastNavigationSource;

        /// <summary>
        /// 最新N件表示するときのデフォルト取得件数
        /// </summary>
        public static int RecentRangeMonthCount
        {
            // The field starts at -1, so the first read copies
            // Settings.Default.DefaultShowMonthCount into it and later reads return the cached
            // value; with a setting of 6, every read gives 6. If the setting is zero or negative,
            // the cache never fills and each read goes back to the setting.
            get { return _rececntRangeMonthCount > 0 ? _rececntRangeMonthCount : _rececntRangeMonthCount = Settings.Default.DefaultShowMonthCount; }
        }

        /// <summary>
        /// MST_DBデータベースへの接続文字列
        /// </summary>
        public static string SAConnectionString
        {
            // The master connection string has no backup-side variant and is returned the same in
            // every mode.
            get { return Settings.Default.SAConnectionString; }
        }

        /// <summary>
        /// TranDB1への接続文字列
        /// </summary>
        public static string TranDB1ConnectionString
        {
            // These raw properties ignore the tool mode; GetTranDB1ConnectionString and the other
            // Get methods choose between them and their In counterparts.
            get { return Settings.Default.TRANDB1ConnectionString; }
        }

        /// <summary>
        /// TranDB2への接続文字列
        /// </summary>
        public static string TranDB2ConnectionString
        {
            get { return Settings.Default.TRANDB2ConnectionString; }
        }

        /// <summary>
        /// TranDB3への接続文字列
        /// </summary>
        public static string TranDB3ConnectionString
        {
            get { return Settings.Default.TRANDB3ConnectionString; }
        }

        /// <summary>
        /// TranInDB1への接続文字列
        /// </summary>
        public static string TranInDB1ConnectionString
        {
            get { return Settings.Default.TRANINDB1ConnectionString; }
        }

        /// <summary>
        /// TranInDB2への接続文字列
        /// </summary>
        public static string TranInDB2ConnectionString
        {
            get { return Settings.Default.TRANINDB2ConnectionString; }
        }

        /// <summary>
        /// TranInDB3への接続文字列
        /// </summary>
        public static string TranInDB3ConnectionString
        {
            get { return Settings.Default.TRANINDB3ConnectionString; }
        }

        /// <summary>
        /// TranOutDB1への接続文字列
        /// </summary>
        public static string TranOutDB1ConnectionString
        {
            get { return Settings.Default.TRANOUTDB1ConnectionString; }
        }

        /// <summary>
        /// TranOutDB2への接続文字列
        /// </summary>
        public static string TranOutDB2ConnectionString
        {
            get { return Settings.Default.TRANOUTDB2ConnectionString; }
        }

        /// <summary>
        /// TranOutDB3への接続文字列
        /// </summary>
        public static string TranOutDB3ConnectionString
        {
            get { return Settings.Default.TRANOUTDB3ConnectionString; }
        }

        /// <summary>
        /// WK_DBへの接続文字列
        /// </summary>
        public static string WkDBConnectionString
        {
            get { return Settings.Default.WKDBConnectionString; }
        }

        /// <summary>
        /// WK_DBへの接続文字列
        /// </summary>
        public static string WkInDBConnectionString
        {
            get { return Settings.Default.WKINDBConnectionString; }
        }

        /// <summary>
        /// Database names follow the same rule as the connection strings: BackupReference returns
        /// the In name, and any other mode returns the normal name.
        /// </summary>
        public static string DatabaseNameTranDB1
        {
            get
            {
                return CurrentToolMode != ToolMode.BackupReference ? Settings.Default.TRANDB1DBName : Settings.Default.TRANINDB1DBName;
            }
        }
        public static string DatabaseNameTranDB2
        {
            get
            {
                return CurrentToolMode != ToolMode.BackupReference ? Settings.Default.TRANDB2DBName : Settings.Default.TRANINDB2DBName;
            }
        }
        public static string DatabaseNameTranDB3
        {
            get
            {
                return CurrentToolMode != ToolMode.BackupReference ? Settings.Default.TRANDB3DBName : Settings.Default.TRANINDB3DBName;
            }
        }
        public static string DatabaseNameWorkDb
        {
            get
            {
                return CurrentToolMode != ToolMode.BackupReference ? Settings.Default.WKDBDBName : Settings.Default.WKINDBDBName;
            }
        }

        /// <summary>
        /// 現在のバックアップツールの状態
        /// </summary>
        public static ToolMode CurrentToolMode
        {
            // Starts at Normal, the enum default, and is written only by SetToolMode.
            get;
            private set;
        }

        /// <summary>
        /// 現在のバックアップツールコンテントの状態
        /// </summary>
        public static ContentType CurrentContentType
        {
            // Starts at ByDepartment, the enum default, and is written only by SetContentMode.
            get;
            private set;
        }

        /// <summary>
        /// 現在の表示期数
        /// </summary>
        public static int CurrentFiscalYear
        {
            get {
                // A current month of January in year Y yields Y-1, and April of year Y yields Y,
                // so each fiscal year starts in April. CurrentYearMonth must be set before this is
                // read.
                var currentDateTime = CurrentYearMonth.YearMonthToDateTime();
                return currentDateTime.Month >= 4 ? currentDateTime.Year : currentDateTime.Year - 1;
            }
        }

        /// <summary>
        /// The range actually shown, which may be SingleRange; written only by SetDisplayRange.
        /// </summary>
        public static DisplayRange CurrentDisplayRange
        {
            get;
            private set;
        }

        /// <summary>
        /// Keeps the last range other than SingleRange, so switching to a single month keeps the
        /// Recent or Year choice. Starts at RecentRange.
        /// </summary>
        public static DisplayRange CurrentComboBoxRange
        {
            get;
            private set;
        }

        /// <summary>
        /// ヘッダーの月数
        /// </summary>
        public static int ShowMonthCount
        {
            // YearRange gives 12. RecentRange and SingleRange both read DefaultShowMonthCount
            // directly, not the cached RecentRangeMonthCount and not SingleMonthRangeMonthCount.
            get { return CurrentDisplayRange == DisplayRange.YearRange ? YearRangeMonthCount : Settings.Default.DefaultShowMonthCount; }
        }

        /// <summary>
        /// ToolModeChanged is raised by SetToolMode after CurrentToolMode is stored.
        /// BillingTargetSelectionChanged is raised with a null sender each time a department or a
        /// non-empty line number is selected.
        /// </summary>
        public static event EventHandler<ToolModeChangedEventArgs> ToolModeChanged;
        public static event EventHandler<BillingTargetSelectionChangedEventArgs> BillingTargetSelectionChanged;

        /// <summary>
        /// Runs before any static property or method is first used, so SelectedDepartmentCode holds
        /// the reserved all-line code and navigation is enabled from the start. SelectedLineNumber
        /// stays null until a selection is made.
        /// </summary>
        static CommonItemStateHolder()
        {
            SelectedDepartmentCode = Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment;
            IsNavigateAvailable = true;
        }

        /// <summary>
        /// 請求先が変更された際のイベントを発行する。
        /// </summary>
        /// <param name="sender">イベントを発行するオブジェクト</param>
        /// <param name="targetType">請求先種別</param>
        /// <param name="target">請求先コード</param>
        private static void RaiseBillingTargetSelectionChanged(object sender, BillingTargetType targetType, string target)
        {
            if (BillingTargetSelectionChanged != null)
            {
                BillingTargetSelectionChanged.Invoke(sender, new BillingTargetSelectionChangedEventArgs(targetType, target));
            }
        }

        /// <summary>
        /// バックアップ状態やメンテナンスモードに応じたTranDB1への接続文字列を返します。
        /// </summary>
        /// <returns>TranDB1への接続文字列</returns>
        public static string GetTranDB1ConnectionString()
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder));
            
            // Only BackupReference switches to the In database; Normal uses the regular one. The
            // other Get methods follow the same pattern.
            var connectionString = CurrentToolMode == ToolMode.BackupReference ? TranInDB1ConnectionString : TranDB1ConnectionString;

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
            
            return connectionString;
        }

        /// <summary>
        /// バックアップ状態やメンテナンスモードに応じたTranDB2への接続文字列を返します。
        /// </summary>
        /// <returns>TranDB2への接続文字列</returns>
        public static string GetTranDB2ConnectionString()
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder));
            
            var connectionString = CurrentToolMode == ToolMode.BackupReference ? TranInDB2ConnectionString : TranDB2ConnectionString;

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
            
            return connectionString;
        }

        /// <summary>
        /// バックアップ状態やメンテナンスモードに応じたTranDB3への接続文字列を返します。
        /// </summary>
        /// <returns>TranDB3への接続文字列</returns>
        public static string GetTranDB3ConnectionString()
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder));
            
            var connectionString = CurrentToolMode == ToolMode.BackupReference ? TranInDB3ConnectionString : TranDB3ConnectionString;

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
            
            return connectionString;
        }

        /// <summary>
        /// バックアップ状態やメンテナンスモードに応じたWK_DBへの接続文字列を返します。
        /// </summary>
        /// <returns>WK_DBへの接続文字列</returns>
        public static string GetWkDBConnectionString()
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder));
            
            var connectionString = CurrentToolMode == ToolMode.BackupReference ? WkInDBConnectionString : WkDBConnectionString;

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
            
            return connectionString;
        }

        /// <summary>
        /// バックアップツールのメンテナンスモードを設定します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mode"></param>
        public static void SetToolMode(object sender, ToolMode mode)
        {
            // The sender is logged through ToString, so callers must pass a non-null sender,
            // unlike SetContentMode.
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder), sender.ToString(), mode.ToString());

            // Setting the same mode again returns here and skips the end trace. Handlers therefore
            // never see an unchanged mode, which lets ToolModeChangedEventArgs infer the old mode
            // as the other value.
            if (CurrentToolMode == mode) return;

            // Stored before the event, so handlers that call the Get methods already get the new
            // database.
            CurrentToolMode = mode;

            if (ToolModeChanged != null)
            {
                ToolModeChanged.Invoke(sender, new ToolModeChangedEventArgs(mode));
            }

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
        }

        /// <summary>
        /// バックアップツールのコンテントモードを設定します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="type"></param>
        public static void SetContentMode(object sender, ContentType type)
        {
            // Accepts a null sender, which is what the private selection methods pass.
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder), sender == null ? string.Empty : sender.ToString(), type.ToString());

            CurrentContentType = type;

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
        }

        public static void SetDisplayRange(DisplayRange range)
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder), range.ToString());
            
            CurrentDisplayRange = range;
            // SingleRange updates only CurrentDisplayRange, and any other range updates both. For
            // example, YearRange followed by SingleRange leaves CurrentComboBoxRange at YearRange.
            if (range != DisplayRange.SingleRange)
            {
                CurrentComboBoxRange = range;
            }

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
        }

        /// <summary>
        /// 現在選択されている部課コード
        /// </summary>
        public static string SelectedDepartmentCode
        {
            // Cleared to an empty string whenever a line number is selected; otherwise holds the
            // last department code chosen.
            get;
            private set;
        }

        /// <summary>
        /// 現在選択されている拡充を表示する文言
        /// </summary>
        public static string SelectedDepartmentText { get; set; }

        /// <summary>
        /// 現在選択されている回線番号
        /// </summary>
        public static string SelectedLineNumber
        {
            // Set only by SetSelectedLineNumber with a non-empty value, and cleared to an empty
            // string when a department is selected.
            get;
            private set;
        }

        /// <summary>
        /// 部課に対する請求を表示するように初期化を行います。
        /// </summary>
        /// <param name="departmentCode"></param>
        private static void SetSelectedDepartment(string departmentCode)
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder), departmentCode);
            
            // Any string is accepted, including null or empty. The line number is cleared and the
            // content mode set before the event, so handlers see the complete new selection.
            SelectedDepartmentCode = departmentCode;

            SelectedLineNumber = string.Empty;

            SetContentMode(null, ContentType.ByDepartment);

            RaiseBillingTargetSelectionChanged(null, BillingTargetType.Departmenet, departmentCode);

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
        }

        /// <summary>
        /// 回線に関する請求を表示するように初期化を行います。
        /// </summary>
        /// <param name="lineNumber"></param>
        private static void SetSelectedLineNumber(string lineNumber)
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder), lineNumber);

            // A null or empty line number leaves the previous selection and content type
            // unchanged, raises no event and skips the end trace. SwitchTarget still redraws
            // afterwards with the old state.
            if (string.IsNullOrEmpty(lineNumber))
            {
                return;
            }

            SelectedLineNumber = lineNumber;

            SelectedDepartmentCode = string.Empty;

            SetContentMode(null, ContentType.ByLineNumber);

            RaiseBillingTargetSelectionChanged(null, BillingTargetType.LineNumber, lineNumber);

            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
        }

        /// <summary>
        /// Sets month, content type, target and range in one call. HomeMain is redrawn only after
        /// the selection and its event have been applied.
        /// </summary>
        public static void SwitchTarget(string yearMonth, ContentType contentType, string targetCode, DisplayRange range)
        {
            Logger.TraceBeginMethod(typeof(CommonItemStateHolder), yearMonth, contentType.ToString(), targetCode, range.ToString());
            
            // A null or empty month keeps the current one, so callers can switch the target
            // without changing the month.
            if (!string.IsNullOrEmpty(yearMonth))
            {
                CurrentYearMonth = yearMonth;
            }

            // The progress display is shown before redrawing; this method does not hide it.
            MainWindow.ShowProgress(true);
            SetDisplayRange(range);
            // Every content type other than ByDepartment, including NotAvailable, takes the
            // line-number path.
            if (contentType == ContentType.ByDepartment)
            {
                SetSelectedDepartment(targetCode);
                HomeMain.SwitchContentByCurrentContentType();
            }
            else
            {
                SetSelectedLineNumber(targetCode);
                HomeMain.SwitchContentByCurrentContentType();
            }
            
            Logger.TraceEndMethod(typeof(CommonItemStateHolder));
        }

        /// <summary>
        /// 現在の対象年月
        /// </summary>
        public static string CurrentYearMonth
        {
            // Public setter, so other code can assign it directly; SwitchTarget also sets it
            // whenever a month is given.
            get;
            set;
        }

        /// <summary>
        /// Nothing in this class assigns it; GoHomeCommand reads it as the month to return to.
        /// </summary>
        public static string NewestYearMonth
        {
            get;
            set;
        }

        /// <summary>
        /// 最後にナビゲーションしたナビゲーションソース
        /// </summary>
        public static NavigationSource LastNavigationSource
        {
            // Both accessors take the same lock, so reads and writes from different threads are
            // serialized.
            get { lock (_lastNavigationSourceLockObject) return _lastNavigationSource; }
            set { lock (_lastNavigationSourceLockObject) _lastNavigationSource = value; }
        }

        /// <summary>
        /// ナビゲートが可能か
        /// </summary>
        public static bool IsNavigateAvailable
        {
            // Set to true by the static constructor. While it is false, every BMTNavigationCommand
            // reports it cannot execute, and its Execute returns without navigating.
            get;
            set;
        }
    }
}
