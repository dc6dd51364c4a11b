/*
 * Maps the communication period to an index from 1 to 5 and back: Convert ignores the bound value
 * and reads the period from Helper.Settings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysavik;
namespace StubConverters;

internal sealed class NullValueConverter : IValueConverter
{
	object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (CommunicationPeriod)Helper.Settings.Period switch
		{
			CommunicationPeriod.P1000ms => 1, 
			CommunicationPeriod.P500ms => 2, 
			CommunicationPeriod.P250ms => 3, 
			CommunicationPeriod.P125ms => 4, 
			CommunicationPeriod.P50ms => 5, 
			_ => 1, 
		};
	}

	object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Indexes outside 1 to 5, such as 0 or 6, fall back to P1000ms, which matches the index 1
		// that Convert gives any unlisted period.
		return (int)value switch
		{
			1 => CommunicationPeriod.P1000ms, 
			2 => CommunicationPeriod.P500ms, 
			3 => CommunicationPeriod.P250ms, 
			4 => CommunicationPeriod.P125ms, 
			5 => CommunicationPeriod.P50ms, 
			_ => CommunicationPeriod.P1000ms, 
		};
	}

	public NullValueConverter()
	{
	}
}
