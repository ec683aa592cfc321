// Stand-in for ComponentOne's C1.WPF.Document members that BMTModel uses (page settings, borders).
using System.Printing;
using System.Windows.Media;

namespace C1.WPF.Document
{
    public enum AlignHorzEnum { Left, Center, Right }

    public enum DashStyle { Solid, Dash, Dot }

    public class C1PageSettings
    {
        public PageMediaSizeName PaperSize { get; set; }
        public bool Landscape { get; set; }
    }

    public class Border
    {
        public Border(double width, Color color, DashStyle style)
        {
            Width = width;
            Color = color;
            Style = style;
        }

        public double Width { get; }
        public Color Color { get; }
        public DashStyle Style { get; }
    }
}
