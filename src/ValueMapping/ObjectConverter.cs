/*
 * Casts the bound value to DependencyObject and the converter parameter to FindParentExtendType,
 * then returns whatever TreeHelper.FindVisualParent gives; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ValueMapping;

internal sealed class ObjectConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return TreeHelper.FindVisualParent((DependencyObject)value, (FindParentExtendType)parameter);
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (object)null;
	}

	public ObjectConverter()
	{
	}
}
