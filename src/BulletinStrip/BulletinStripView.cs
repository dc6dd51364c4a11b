using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BulletinClientProxies;
using BulletinViewModels;
using Cysavik;

namespace BulletinStrip
{
    /// <summary>
    /// Strip that shows the bulletins inside a panel of the main window.
    /// </summary>
    internal partial class BulletinStripView : UserControl
    {
        public BulletinStripView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Asks the bulletin service once, off the UI thread; the strip stays hidden when there is
        /// no bulletin or no answer.
        /// </summary>
        async void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            var bulletins = await Task.Run(() => BulletinFeed.Load(new BulletinServiceClient()));
            itemsBulletins.ItemsSource = bulletins;
            Visibility = bulletins.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            (Window.GetWindow(this)?.DataContext as MainViewModel)?.RemoveBulletinStrip(this);
        }
    }
}
