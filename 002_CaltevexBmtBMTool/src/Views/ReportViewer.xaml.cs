/*
 * Shows a print preview window for a FlexReport. The constructor stores the report and the title.
 * On Loaded, a viewer is created with the report as its source, the title is replaced by a fixed
 * preview title, and the progress element is hidden.
 */
namespace Caltevex.Bmt.BMTool.Views
{
    using System;
    using C1.WPF.Document;
    using C1.WPF.FlexReport;
    using C1.WPF.FlexViewer;
    using System.Windows;
    using System.Windows.Controls;


    /// <summary>
    /// Interaction logic for ReportViewer.xaml
    /// </summary>
    public partial class ReportViewer : System.Windows.Window
    {

        private C1FlexReport targetDocument;
        private bool canPrintPageSelection;
        private BMTDocumentViewer docViewer;

        public ReportViewer(C1FlexReport document, string title, bool canPrintPageSelection = false)
        {
            InitializeComponent();

            this.Title = title;
            this.targetDocument = document;
            this.canPrintPageSelection = canPrintPageSelection;
        }

        private void BMTReportViewer_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The viewer is built at load time, and the progress element stays visible until it is
            // added.
            docViewer = new BMTDocumentViewer();
            docViewer.DocumentSource = targetDocument;
            // Replaces the title passed to the constructor with a fixed preview title.
            this.Title = "印刷プレビュー";
            MainPanel.Children.Add(docViewer);
            Progress.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// A C1FlexViewer subclass that adds a PrintButton property with a private setter.
        /// </summary>
        public class BMTDocumentViewer : C1FlexViewer
        {
            public Button PrintButton { get; private set; }
            public BMTDocumentViewer()
            {
            }
        }
    }
}
