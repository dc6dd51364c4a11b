using System.Windows;

namespace Cysavik
{
    /// <summary>
    /// The WPF application; its resources are in App.xaml.
    /// </summary>
    internal partial class App : Application
    {
    }
}
