/*
 * Passes a stop-bits text to the view unchanged and turns the chosen text back into its code with
 * the same table as StopBitsConverter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// StopBits设置转换器(StopBits转整数字符)
    /// </summary>
    internal class StopBitsSetConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Because no lookup is done, a source value of 2 would show as "2" even though code 2
            // stands for "1.5".
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Equals("0"))
            {
                return 0;
            }
            else if (value.Equals("1"))
            {
                return 1;
            }
            else if (value.Equals("1.5"))
            {
                return 2;
            }
            else if (value.Equals("2"))
            {
                return 3;
            }
            // Unmatched text gives null.
            return null;
        }

        #endregion
    }
}
