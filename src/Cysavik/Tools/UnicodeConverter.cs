using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Cysavik.Tools
{
    /// <summary>
    /// Text to \uXXXX escapes (one per UTF-16 unit, so a character outside the BMP gives two) and back.
    /// </summary>
    internal static class UnicodeConverter
    {
        public static string ToEscapes(string text)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in text)
            {
                builder.Append("\\u").Append(((int)c).ToString("X4"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Replaces every \uXXXX with its character; other text, including a broken escape, stays as it is.
        /// </summary>
        public static string FromEscapes(string text)
        {
            return Regex.Replace(text, @"\\u([0-9A-Fa-f]{4})", m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
        }
    }
}
