/*
 * Code-behind for the data import page. On load it initializes the view model exposed as
 * DataImportViewModel, lets the first breadcrumb entry run GoHome only while that view model
 * reports IsIdle, and marks Backspace and Alt+Left/Alt+Right key presses handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Utility;

namespace Caltevex.Bmt.BMTool.Views.Home
{
    /// <summary>
    /// DataImport.xaml の相互作用ロジック
    /// </summary>
    public partial class DataImport : Page
    {
        #region Constructors

        public DataImport()
        {
            this.InitializeComponent();
        }

        #endregion

        private void DataImport_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.DataImportViewModel.Initialize();
        }

        /// <summary>
        ///     パンくずリストイベント
        /// </summary>
        /// <param name="sender">Event Sender object</param>
        /// <param name="e">Event Args</param>
        private void CrumbbreadingListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            // While IsIdle is false, choosing the home crumb is ignored rather than queued, so the
            // user must select it again once IsIdle becomes true.
            if ((this.CrumbbreadingListBox.SelectedIndex == 0) && this.DataImportViewModel.IsIdle)
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        private void DataImport_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Setting Handled keeps later handlers on the event route that skip handled events
            // from acting on these keys.
            if ((e.Key == Key.Back) ||
                ((e.Key == Key.Left) && (Keyboard.Modifiers == ModifierKeys.Alt)) ||
                ((e.Key == Key.Right) && (Keyboard.Modifiers == ModifierKeys.Alt)))
            {
                e.Handled = true;
            }
        }
    }
}
