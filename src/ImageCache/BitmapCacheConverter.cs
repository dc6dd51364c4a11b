/*
 * Builds a BitmapImage from a path or URI string with OnLoad caching, so the image is read
 * completely during initialization; the four helpers wrap one BitmapImage call each.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ImageCache;

internal sealed class BitmapCacheConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		BitmapImage bitmapImage = new BitmapImage();
		ApplyCacheOption(bitmapImage, BitmapCacheOption.OnLoad);
		// Detach only calls BeginInit, so the URI must be assigned before Invalidate calls
		// EndInit, which starts the load.
		Detach(bitmapImage);
		// A null value makes the Uri constructor throw.
		Assign(bitmapImage, new Uri((string)value, UriKind.RelativeOrAbsolute));
		Invalidate(bitmapImage);
		return bitmapImage;
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object)null;
	}

	public BitmapCacheConverter()
	{
	}

	internal static void ApplyCacheOption(object image, BitmapCacheOption option)
	{
		((BitmapImage)image).CacheOption = option;
	}

	internal static void Detach(object image)
	{
		((BitmapImage)image).BeginInit();
	}

	internal static void Assign(object image, object uri)
	{
		((BitmapImage)image).UriSource = (Uri)uri;
	}

	internal static void Invalidate(object image)
	{
		((BitmapImage)image).EndInit();
	}
}
