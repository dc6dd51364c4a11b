/*
 * Passes a value through by type: null stays null, a boxed int comes back as is, and anything else
 * is unboxed as a byte and returned boxed.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EmptyChecks;

internal sealed class IsEmptyConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value == null)
		{
			return null;
		}
		return (!(value is int num)) ? ((byte)value) : ((object)num);
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return null;
	}

	public IsEmptyConverter()
	{
	}
}
