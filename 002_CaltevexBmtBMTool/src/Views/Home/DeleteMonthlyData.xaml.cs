/*
 * Code-behind for the monthly data deletion page, wiring three events. Loaded initializes the
 * DeleteMonthlyDataViewModel held in DataContext, a breadcrumb selection at the home index runs
 * GoHome, and a KeyDown filter consumes Backspace and Alt+Left/Right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Home;

namespace Caltevex.Bmt.BMTool.Views.Home
{
    /// <summary>
    /// DeleteMonthlyData.xaml の相互作用ロジック
    /// </summary>
    public partial class DeleteMonthlyData
    {
        /// <summary>
        /// Position of the home entry in BreadCrumbList; it must match the order of the items
        /// defined for that list.
        /// </summary>
        private const int HomeMainPageIndex = 0;

        public DeleteMonthlyData()
        {
            InitializeComponent();
        }

        private void DeleteMonthlyData_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((DeleteMonthlyDataViewModel)this.DataContext).Initialize();
        }

        /// <summary>
        ///     BreadCrumbListSelectionChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Eventargs</param>
        private void BreadCrumbList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            // GoHome runs only when its CanExecute returns true for a null parameter, so a
            // selection made while the command is disabled does nothing.
            if ((this.BreadCrumbList.SelectedIndex == DeleteMonthlyData.HomeMainPageIndex) &&
                BMTCommands.GoHome.CanExecute(null))
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        /// <summary>
        /// screenのKeyDownEventHandler
        /// 左右の矢印キーの操作をキャンセル
        /// </summary>
        /// <param name="sender">SenderObject</param>
        /// <param name="e">Eventargs</param>
        private void DeleteMonthlyData_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace is caught with any modifier held; the arrow keys are caught only when Alt
            // alone is held.
            if ((e.Key == Key.Back) ||
                ((e.Key == Key.Left) && (Keyboard.Modifiers == ModifierKeys.Alt)) ||
                ((e.Key == Key.Right) && (Keyboard.Modifiers == ModifierKeys.Alt)))
            {
                e.Handled = true;
            }
        }
    }
}
