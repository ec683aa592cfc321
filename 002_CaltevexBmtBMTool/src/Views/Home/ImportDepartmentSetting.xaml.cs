/*
 * Code-behind for the department-setting import page. On Loaded it calls Initialize on the view
 * model stored as the "VM" resource, and it swallows the keys that would move a hosting frame back
 * or forward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.ViewModels.Home;

namespace Caltevex.Bmt.BMTool.Views.Home
{
    /// <summary>
    /// ImportDepartmentSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class ImportDepartmentSetting 
    {
        public ImportDepartmentSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if the VM resource is not an ImportDepartmentSettingViewModel.
        /// </summary>
        private void ImportDepartmentSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ImportDepartmentSettingViewModel)this.Resources["VM"]).Initialize();
        }

        private void ImportDepartmentSetting_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace and Alt+Left/Right are marked handled. The modifier check requires Alt
            // alone, so Ctrl+Alt with an arrow key passes through.
            if (e.Key == Key.Back ||
                (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt) ||
                (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt))
            { e.Handled = true; }
        }
    }
}
