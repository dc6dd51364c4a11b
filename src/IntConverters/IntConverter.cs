/*
 * Converts a boxed long to int for the target and any convertible value back to long for the
 * source; CountItems unboxes exactly a long, so an int or other numeric type throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IntConverters;

internal class IntConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return CountItems(value);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return System.Convert.ToInt64(value);
	}

	public IntConverter()
	{
	}

	internal static int CountItems(object value)
	{
		return (int)(long)value;
	}
}
