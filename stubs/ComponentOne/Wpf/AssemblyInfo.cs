// Stand-in for ComponentOne's WPF XAML namespace mapping (http://schemas.componentone.com/winfx/2006/xaml).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF")]
[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.FlexGrid")]
[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.FlexViewer")]
[assembly: XmlnsPrefix("http://schemas.componentone.com/winfx/2006/xaml", "c1")]
