// Stand-in for ComponentOne's C1.WPF.FlexViewer.C1FlexViewer: holds the report it is given and shows its name.
using System.Windows;
using System.Windows.Controls;
using C1.WPF.FlexReport;

namespace C1.WPF.FlexViewer
{
    public class C1FlexViewer : ContentControl
    {
        private C1FlexReport _documentSource;

        public C1FlexReport DocumentSource
        {
            get { return _documentSource; }
            set
            {
                _documentSource = value;
                Content = new TextBlock
                {
                    Text = value?.ReportName ?? string.Empty,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                };
            }
        }
    }
}
