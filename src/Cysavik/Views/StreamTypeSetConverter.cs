/*
 * Shows a stream type label as text and converts a picked label back to code 0, 1 or 2 with the
 * pairs StreamTypeConverter uses.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// StreamTypeSetConverter转换器(StreamType转字符)
    /// </summary>
    internal class StreamTypeSetConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No lookup is done, so a label in the source passes through as is.
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Equals("输入流"))
            {
                return 0;
            }
            else if (value.Equals("输出流"))
            {
                return 1;
            }
            else if (value.Equals("收集流"))
            {
                return 2;
            }
            // Text outside the three labels gives null.
            return null;
        }

        #endregion
    }
}
