/*
 * Code-behind for the department initialization page, working through the vm member. Loaded calls
 * vm.Initialize, the initialize button runs the view model's initialize command after a guard
 * check, the home breadcrumb executes GoHome, and Backspace and Alt+Left/Right are marked handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Commands.Navigation;

namespace Caltevex.Bmt.BMTool.Views.Setting
{
    /// <summary>
    /// InitializeDepartmentSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class InitializeDepartmentSetting
    {
        private const int HomePageIndex = 0;

        public InitializeDepartmentSetting()
        {
            InitializeComponent();
        }

        private void InitializeDepartmentSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.vm.Initialize();
        }

        /// <summary>
        /// BreadCrumbListClickedEvent
        /// </summary>
        /// <param name="sender">Event SenderObject</param>
        /// <param name="e">Event Args</param>
        private void BreadcrumbListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only index 0 acts, and GoHome is executed directly.
            if (this.BreadcrumbListBox.SelectedIndex == HomePageIndex)
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        private void InitializeButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The button calls CanInitializeDepartmentAndPurposeSetting itself before executing
            // the command, so a click when it returns false does nothing.
            if (this.vm.CanInitializeDepartmentAndPurposeSetting())
            {
                this.vm.InitializeDepartmentAndPurposeSettingCommand.Execute();
            }
        }

        /// <summary>
        /// screenのKeyDownEventHandler
        /// 左右の矢印キーの操作をキャンセル
        /// </summary>
        /// <param name="sender">SenderObject</param>
        /// <param name="e">Eventargs</param>
        private void InitializeDepartmentSetting_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Alt must be the only modifier for the arrow keys to be caught; Backspace needs none.
            if ((e.Key == Key.Back) ||
                ((e.Key == Key.Left) && (Keyboard.Modifiers == ModifierKeys.Alt)) ||
                ((e.Key == Key.Right) && (Keyboard.Modifiers == ModifierKeys.Alt)))
            {
                e.Handled = true;
            }
        }
    }
}
