/*
 * Feeds a handshake name to the view unchanged as text and turns the chosen name back into its
 * integer code, 0 to 3, using the same table as HandshakeConverter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Cysavik.Views
{
    /// <summary>
    /// Handshake设置转换器(Handshake转字符)
    /// </summary>
    internal class HandshakeSetConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike HandshakeConverter, no code lookup is done here, so an int 2 would show as
            // "2".
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Equals("None"))
            {
                return 0;
            }
            else if (value.Equals("XOnXOff"))
            {
                return 1;
            }
            else if (value.Equals("RequestToSend"))
            {
                return 2;
            }
            else if (value.Equals("RequestToSendXOnXOff"))
            {
                return 3;
            }
            // Any other text, including a different letter case, gives null.
            return null;
        }

        #endregion
    }
}
