/*
 * Converts a handshake setting between its integer code and the name shown in the view: 0 None, 1
 * XOnXOff, 2 RequestToSend, 3 RequestToSendXOnXOff. Both directions use the same four pairs, so a
 * name round-trips to its code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// Handshake转换器(Handshake转字符)
    /// </summary>
    internal class HandshakeConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value == 0)                { return "None"; }
            else if ((int)value == 1)           { return "XOnXOff"; }
            else if ((int)value == 2)           { return "RequestToSend"; }
            else if ((int)value == 3)           { return "RequestToSendXOnXOff"; }
            // Codes outside 0 to 3 match no branch and fall through to null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Names are compared by exact, case-sensitive string equality, so "none" gives null; a
            // match returns the boxed int code.
            if (value.Equals("None"))           { return 0; }
            else if (value.Equals("XOnXOff"))   { return 1; }
            else if (value.Equals("RequestToSend"))
            {
                return 2;
            }
            else if (value.Equals("RequestToSendXOnXOff"))
            {
                return 3;
            }
            return null;
        }

        #endregion
    }
}
