// Stand-in for the XAML namespace mapping of MaterialDesignThemes.Wpf: maps its XAML namespace, which
// CymeDor's client views use, onto the stand-in types of this assembly.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
