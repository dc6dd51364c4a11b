using System;
using System.Globalization;
using System.Windows.Data;
using CaseEditor.Converters;
using Cysavik.Enums;

namespace Cysavik.Views;

/// <summary>
/// Gives the status bar the image of a status kind: the case tree's error or warning overlay image,
/// none when ready (Res/ has no image for it). ConvertBack always yields null: an image never maps back to a kind.
/// </summary>
internal sealed class AppStatusInfoImageConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		switch (value)
		{
			case StatusType.ERROR:
				return ImageValueConverter.GetOverlayImage("Error");
			case StatusType.WARNING:
				return ImageValueConverter.GetOverlayImage("Warning");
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
