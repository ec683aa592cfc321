// Stand-in for BMTHelp.exe: BMTool's HelpCommand starts it with a screen id (BMTScreenId, e.g. "S10");
// this plain window shows the help topic it was asked for.
using System;
using System.Windows;
using System.Windows.Controls;

namespace BMTHelp
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var topic = args.Length > 0 && args[0].Length > 0 ? args[0] : "(目次)";
            var window = new Window
            {
                Title = "BMTHelp - " + topic,
                Width = 480,
                Height = 320,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = new TextBlock
                {
                    Text = "ヘルプ トピック: " + topic,
                    FontSize = 18,
                    Margin = new Thickness(24),
                    TextWrapping = TextWrapping.Wrap,
                },
            };
            new Application().Run(window);
        }
    }
}
