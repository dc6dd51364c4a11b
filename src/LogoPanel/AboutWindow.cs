using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cysavik.Utilities;
using DevExpress.Xpf.Core;

namespace LogoPanel
{
  #region Class

  /// <summary>
  /// The About box: a LogoView with the logo and the product name and version.
  /// </summary>
  internal class AboutWindow : DXWindow
  {
    #region Constructors

    public AboutWindow()
    {
      Title = "About " + Info.ProductName;
      SizeToContent = SizeToContent.WidthAndHeight;
      ResizeMode = ResizeMode.NoResize;
      WindowStartupLocation = WindowStartupLocation.CenterOwner;

      LogoView view = new LogoView { Margin = new Thickness(20) };
      // The product's logo is not available: a blank placeholder image of the logo's size.
      view.imgLogo.Source = BitmapSource.Create(128, 64, 96, 96, PixelFormats.Bgra32, null, new byte[128 * 64 * 4], 128 * 4);
      view.txtDescription.Text = Info.ProductName + " " + Info.Version;
      Content = view;
    }

    #endregion
  }

  #endregion
}
