/*
 * Bindable heading for a department column, carrying its text, brush and font style. Each setter
 * stores the value and raises PropertyChanged with the property's name only when the value
 * differs, so re-assigning the same value does not refresh the view.
 */
using Livet;
using System.Windows.Media;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    public class DepartmentTitle : NotificationObject
    {
        private string _Text;
        public string Text
        {
            get { return _Text; }
            set
            {
                if (_Text == value)
                    return;
                _Text = value;
                RaisePropertyChanged("Text");
            }
        }

        private SolidColorBrush _Foreground;
        public SolidColorBrush Foreground
        {
            get { return _Foreground; }
            set
            {
                // Brushes are compared by reference, so a different brush object with the same
                // color still counts as a change.
                if (_Foreground == value)
                    return;
                _Foreground = value;
                RaisePropertyChanged("Foreground");
            }
        }

        private System.Windows.FontStyle _FontStyle;
        public System.Windows.FontStyle FontStyle
        {
            get { return _FontStyle; }
            set
            {
                if (_FontStyle == value)
                    return;
                _FontStyle = value;
                RaisePropertyChanged("FontStyle");
            }
        }
    }
}
