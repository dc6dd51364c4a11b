using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysavik.Views;

/// <summary>
/// Both directions always yield null, so a binding through this converter never supplies an image.
/// </summary>
internal sealed class AppStatusInfoImageConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object)null;
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object)null;
	}

	public AppStatusInfoImageConverter()
	{
	}
}
