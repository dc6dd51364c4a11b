// Stands in for DevExpress.Xpf.Core (DevExpress WPF): only the members Cysavik calls, on plain WPF.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window
    {
    }

    public static class ThemedMessageBox
    {
        /// <summary>Modal message box; note that the title comes first, unlike MessageBox.Show.</summary>
        public static MessageBoxResult Show(string title, string text, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(text, title, button, image);
        }
    }

    /// <summary>Only stores the name: the stand-in has no themes of its own.</summary>
    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; }
    }

    public static class Theme
    {
        public const string Office2019ColorfulName = "Office2019Colorful";
    }
}

namespace DevExpress.Xpf.Docking
{
    // Namespace anchor: Cysavik imports this namespace but uses nothing from it.
    internal static class Anchor { }
}

namespace DevExpress.Xpf.Ribbon
{
    // Namespace anchor: Cysavik imports this namespace but uses nothing from it.
    internal static class Anchor { }
}

namespace DevExpress.Data.Utils.ServiceModel
{
    // Namespace anchor: Cysavik imports this namespace but uses nothing from it.
    internal static class Anchor { }
}
