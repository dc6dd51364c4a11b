/*
 * Maps an encoding-mode value to a Visibility: 0 and 2 show the control, every other value
 * collapses it, and ConvertBack returns null, so the binding is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cysavik.Enums;

namespace Cysavik.Views;

internal sealed class BSProtocolFormatUnitEncodingModeDecVisibilityConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// The value is unboxed as an int, so a null value throws.
		return (int) value switch
		{
			0 => Visibility.Visible, 
			2 => Visibility.Visible, 
			_ => Visibility.Collapsed, 
		};
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object) null;
	}

	public BSProtocolFormatUnitEncodingModeDecVisibilityConverter()
	{
	}
}
