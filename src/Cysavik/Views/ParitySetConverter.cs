/*
 * Shows a parity label as plain text and maps the picked label back to its integer code with the
 * same five pairs as ParityConverter. The view's items are labels and the source holds codes.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// Parity设置转换器(Parity转整数字符)
    /// </summary>
    internal class ParitySetConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No lookup is done here, so an int source value would show as its digits, not as a
            // label.
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Equals("无"))
            {
                return 0;
            }
            else if (value.Equals("奇"))
            {
                return 1;
            }
            else if (value.Equals("偶"))
            {
                return 2;
            }
            else if (value.Equals("保持1"))
            {
                return 3;
            }
            else if (value.Equals("保持0"))
            {
                return 4;
            }
            // Any text outside the five labels yields null.
            return null;
        }

        #endregion
    }
}
