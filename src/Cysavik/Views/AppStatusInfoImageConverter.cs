using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using Cysavik.Enums;
using DevExpress.Xpf.Editors.Helpers;

namespace Cysavik.Views;

/// <summary>
/// Gives the status bar the image of a status kind from Res/: the error or warning image, none when
/// ready (Res/ has no image for it). ConvertBack always yields null: an image never maps back to a kind.
/// </summary>
internal sealed class AppStatusInfoImageConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		switch (value)
		{
			case StatusType.ERROR:
				return ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/Error8.png", Assembly.GetExecutingAssembly());
			case StatusType.WARNING:
				return ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/Warning8.png", Assembly.GetExecutingAssembly());
			default:
				return (object)null;
		}
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object)null;
	}

	public AppStatusInfoImageConverter()
	{
	}
}
