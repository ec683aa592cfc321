/*
 * Code-behind for the line number CSV export page. Loaded calls Initialize on the
 * ExportLineNumberCsvDataViewModel in DataContext, picking the first breadcrumb entry executes
 * GoHome, and Backspace or Alt with Left or Right is marked handled on KeyDown.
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
    /// ExportLineNumberCsvData.xaml の相互作用ロジック
    /// </summary>
    public partial class ExportLineNumberCsvData
    {
        public ExportLineNumberCsvData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BreadCrumbListの変更をハンドル
        /// </summary>
        /// <param name="sender">Event SenderObject</param>
        /// <param name="e">Event Args</param>
        private void BreadcrumbListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            // Only index 0 acts; other indexes, including -1 when nothing is selected, leave the
            // page as it is.
            if (this.BreadcrumbListBox.SelectedIndex == 0)
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        /// <summary>
        /// DataContext must be an ExportLineNumberCsvDataViewModel before the page loads, or the
        /// cast throws.
        /// </summary>
        private void ExportLineNumberCsvData_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ExportLineNumberCsvDataViewModel)this.DataContext).Initialize();
        }

        private void ExportLineNumberCsvData_OnKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Back) ||
                ((e.Key == Key.Left) && (Keyboard.Modifiers == ModifierKeys.Alt)) ||
                ((e.Key == Key.Right) && (Keyboard.Modifiers == ModifierKeys.Alt)))
            {
                e.Handled = true;
            }
        }
    }
}
