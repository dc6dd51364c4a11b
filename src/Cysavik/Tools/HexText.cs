using System;
using System.Linq;

namespace Cysavik.Tools
{
    /// <summary>
    /// Bytes written as hex pairs, e.g. "01 A2 ff"; white space between the digits is ignored.
    /// </summary>
    internal static class HexText
    {
        public static byte[] Parse(string text)
        {
            string hex = new string((text ?? "").Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (hex.Length % 2 != 0)
            {
                throw new FormatException("Hex text needs two digits per byte.");
            }
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }

        public static string Format(byte[] data)
        {
            return BitConverter.ToString(data).Replace('-', ' ');
        }
    }
}
