/*
 * Shares navigation commands for the system-setting tab. The department-data import page can be
 * reached from two places, so there are two commands for it. Each first records HomeMain or
 * DepartmentSetting in CommonItemStateHolder.LastNavigationSource, then navigates to the same
 * page. The origin therefore stays in shared state after the move.
 */
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Views.Home;

namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    /// <summary>
    /// システム設定タブで利用できるナビゲーションコマンドを登録する静的クラス
    /// </summary>
    public static class SettingTabNavigationCommands
    {
        /// <summary>
        /// 表示する対象年月設定ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _ChooseYearMonthCommand = new BMTNavigationCommand(Constants.NavigationUrls.Setting.DepartmentSetting);

        /// <summary>
        /// ChooseYearMonthSetting is built from the constant named DepartmentSetting, whose value
        /// is the Setting/ChooseYearMonth path, while DepartmentSetting below uses a literal
        /// Setting/DepartmentSetting path.
        /// </summary>
        public static BMTNavigationCommand ChooseYearMonthSetting { get { return _ChooseYearMonthCommand; } }

        /// <summary>
        /// 部課階層設定ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _InitializeDepartmentSettingCommand = new BMTNavigationCommand(Constants.NavigationUrls.Setting.InitializeDepartmentSetting);

        public static BMTNavigationCommand InitializeDepartmentSetting { get { return _InitializeDepartmentSettingCommand; } }

        /// <summary>
        /// 部課階層設定ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _DepartmentSettingCommand = new BMTNavigationCommand("Setting/DepartmentSetting");

        public static BMTNavigationCommand DepartmentSetting { get { return _DepartmentSettingCommand; } }

        /// <summary>
        /// 部課階層データ取込ページに移動する
        /// 移動時には部課階層設定ページから遷移したことを証明するオブジェクトも残す
        /// </summary>
        private static readonly ViewModelCommand _ImportDepartmentSettingCommandFromDepartmentSetting = new ViewModelCommand(NavigateImportDepartmentSettingFromDepartmentSettingCommand);

        public static ViewModelCommand ImportDepartmentSettingFromDepartmentSetting { get { return _ImportDepartmentSettingCommandFromDepartmentSetting; } }

        private static void NavigateImportDepartmentSettingFromDepartmentSettingCommand()
        {
            // The origin is stored before navigating, so it is already in place when the page
            // loads. It is stored even if Execute then returns because navigation is unavailable.
            CommonItemStateHolder.LastNavigationSource = NavigationSource.DepartmentSetting;
            // A new command is built on each call, for the Setting/ImportDepartmentSetting page
            // rather than the Home one used by the home tab.
            var navigationCommand = new BMTNavigationCommand("Setting/ImportDepartmentSetting");
            navigationCommand.Execute(null);
        }

        /// <summary>
        /// 部課階層データ取込ページに移動する
        /// 移動時にはHomeMainから遷移したことを証明するオブジェクトを残す
        /// </summary>
        private static readonly ViewModelCommand _ImportDepartmentSettingCommandFromHomeMain = new ViewModelCommand(NavigateImportDepartmentSettingFromHomeMainSettingCommand);

        public static ViewModelCommand ImportDepartmentSettingFromHomeMain { get { return _ImportDepartmentSettingCommandFromHomeMain; } }

        private static void NavigateImportDepartmentSettingFromHomeMainSettingCommand()
        {
            // Same order as the department-setting variant, with HomeMain as the recorded origin.
            CommonItemStateHolder.LastNavigationSource = NavigationSource.HomeMain;
            var navigationCommand = new BMTNavigationCommand("Setting/ImportDepartmentSetting");
            navigationCommand.Execute(null);
        }
    }
}
