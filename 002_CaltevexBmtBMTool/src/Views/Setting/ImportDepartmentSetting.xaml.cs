/*
 * Code-behind for the department setting import page, which carries two breadcrumb lists.
 * BreadCrumbList leads only home, while BreadCrumbListFromDepartmentSetting maps its first three
 * positions to home, year-month selection and department setting. Each navigation goes through its
 * command's CanExecute check before Execute. On load the ImportDepartmentSettingViewModel in
 * DataContext is initialized, and KeyDown consumes Backspace and Alt+Left/Right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Setting;

namespace Caltevex.Bmt.BMTool.Views.Setting
{
    /// <summary>
    /// ImportDepartmentSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class ImportDepartmentSetting
    {
        /// <summary>
        /// Breadcrumb positions shared by both lists; they must match the order of each list's
        /// items.
        /// </summary>
        private const int HomeMainPageIndex = 0;
        private const int ChooseYearMonthPageIndex = 1;
        private const int DepartmentSettingPageIndex = 2;

        public ImportDepartmentSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws if DataContext is null or is not an ImportDepartmentSettingViewModel.
        /// </summary>
        private void ImportDepartmentSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ImportDepartmentSettingViewModel)DataContext).Initialize();
        }

        /// <summary>
        ///     BreadCrumbListSelectionChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Eventargs</param>
        private void BreadCrumbList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            // Home is taken only when GoHome can execute with a null parameter.
            if ((this.BreadCrumbList.SelectedIndex == ImportDepartmentSetting.HomeMainPageIndex) &&
                BMTCommands.GoHome.CanExecute(null))
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        /// <summary>
        ///     BreadCrumbListFromDepartmentSettingSelectionChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Eventargs</param>
        private void BreadCrumbListFromDepartmentSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            // The three checks are separate ifs, each reading SelectedIndex again. For example,
            // index 1 fails the first test, passes the second and runs ChooseYearMonthSetting,
            // while index 2 reaches DepartmentSetting. Indexes above 2, or -1, match nothing.
            if ((this.BreadCrumbListFromDepartmentSetting.SelectedIndex == ImportDepartmentSetting.HomeMainPageIndex) &&
                BMTCommands.GoHome.CanExecute(null))
            {
                BMTCommands.GoHome.Execute(null);
            }

            if ((this.BreadCrumbListFromDepartmentSetting.SelectedIndex == ImportDepartmentSetting.ChooseYearMonthPageIndex) &&
                SettingTabNavigationCommands.ChooseYearMonthSetting.CanExecute(null))
            {
                SettingTabNavigationCommands.ChooseYearMonthSetting.Execute(null);
            }

            if ((this.BreadCrumbListFromDepartmentSetting.SelectedIndex == ImportDepartmentSetting.DepartmentSettingPageIndex) &&
                SettingTabNavigationCommands.DepartmentSetting.CanExecute(null))
            {
                SettingTabNavigationCommands.DepartmentSetting.Execute(null);
            }
        }

        /// <summary>
        /// screenのKeyDownEventHandler
        /// 左右の矢印キーの操作をキャンセル
        /// </summary>
        /// <param name="sender">SenderObject</param>
        /// <param name="e">Eventargs</param>
        private void ImportDepartmentSetting_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace is matched with any modifier; Left and Right are matched only when Alt is
            // the sole modifier held.
            if ((e.Key == Key.Back) ||
                ((e.Key == Key.Left) && (Keyboard.Modifiers == ModifierKeys.Alt)) ||
                ((e.Key == Key.Right) && (Keyboard.Modifiers == ModifierKeys.Alt)))
            {
                e.Handled = true;
            }
        }
    }
}
