/*
 * Converts a parity setting between its integer code 0 to 4 and a short Chinese label in the view,
 * and back again. The two methods use the same five pairs, so a label round-trips to its code.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// Parity转换器(Parity转整数文本)
    /// </summary>
    internal class ParityConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A code of 5 or a negative code matches no branch and yields null.
            if ((int)value == 0)
            {
                return "无";
            }
            else if ((int)value == 1)
            {
                return "奇";
            }
            else if ((int)value == 2)
            {
                return "偶";
            }
            else if ((int)value == 3)
            {
                return "保持1";
            }
            else if ((int)value == 4)
            {
                return "保持0";
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels must match exactly, so "保持 1" with a space gives null; a match returns the
            // boxed int code.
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
            return null;
        }

        #endregion
    }
}
