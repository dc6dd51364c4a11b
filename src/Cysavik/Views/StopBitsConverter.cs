/*
 * Converts a stop-bits code 0 to 3 to the text "0", "1", "1.5" or "2", and back again. The text is
 * not the code: code 2 means "1.5" and code 3 means "2".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// StopBits转换器(StopBits转整数字符)
    /// </summary>
    internal class StopBitsConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, 3 shows as "2", and "2" converts back to 3.
            if ((int)value == 0)                { return "0"; }
            else if ((int)value == 1)           { return "1"; }
            else if ((int)value == 2)           { return "1.5"; }
            else if ((int)value == 3)           { return "2"; }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching is on the exact string, so "1.0" or "2 " gives null.
            if (value.Equals("0"))              { return 0; }
            else if (value.Equals("1"))         { return 1; }
            else if (value.Equals("1.5"))       { return 2; }
            else if (value.Equals("2"))         { return 3; }
            return null;
        }

        #endregion IValueConverter 成员
    }
}
