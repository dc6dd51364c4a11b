/*
 * Maps a stream type code 0, 1 or 2 to one of three Chinese labels and back, using the same pairs
 * in both directions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// StreamTypeConverter转换器(StreamType转字符)
    /// </summary>
    internal class StreamTypeConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Codes other than 0 to 2 yield null.
            if ((int)value == 0)                { return "输入流"; }
            else if ((int)value == 1)           { return "输出流"; }
            else if ((int)value == 2)           { return "收集流"; }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels must match exactly; a match returns the boxed int code.
            if (value.Equals("输入流"))         { return 0; }
            else if (value.Equals("输出流"))    { return 1; }
            else if (value.Equals("收集流"))    { return 2; }
            return null;
        }

        #endregion
    }
}
