/*
 * Turns an encoding-mode value into a bool that is true only when it equals 4; ConvertBack returns
 * null, so nothing flows back to the source.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysavik.Enums;

namespace Cysavik.Views;

internal sealed class BSProtocolFormatUnitEncodingModeIsStringConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (int) value == 4;
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object) null;
	}

	public BSProtocolFormatUnitEncodingModeIsStringConverter()
	{
	}
}
