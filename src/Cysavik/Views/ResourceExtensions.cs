using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cysavik.Views
{
    /// <summary>
    /// 按键名查找应用程序资源(文本与图标)
    /// </summary>
    internal static class ResourceExtensions
    {
        /// <summary>
        /// The application resource under that key, or the key itself when there is none, so an
        /// untranslated text still shows something readable.
        /// </summary>
        public static object t(this string key)
        {
            return Application.Current?.TryFindResource(key) ?? key;
        }

        /// <summary>
        /// The image resource under that key ("group|name") scaled to size x size pixels, or a blank
        /// (transparent) size x size placeholder when there is none; freeze makes it usable from any
        /// thread.
        /// </summary>
        public static ImageSource ToIcon(this string key, int size, bool freeze)
        {
            ImageSource image = Application.Current?.TryFindResource(key) as ImageSource
                ?? BitmapSource.Create(size, size, 96, 96, PixelFormats.Bgra32, null, new byte[size * size * 4], size * 4);
            BitmapSource bitmap = image as BitmapSource;
            if (bitmap != null && bitmap.PixelWidth > 0 && bitmap.PixelWidth != size)
            {
                image = new TransformedBitmap(bitmap, new ScaleTransform((double)size / bitmap.PixelWidth, (double)size / bitmap.PixelHeight));
            }
            if (freeze && image != null && image.CanFreeze && !image.IsFrozen)
            {
                image = (ImageSource)image.GetAsFrozen();
            }
            return image;
        }
    }
}
