using System.Collections.Generic;

namespace Cysavik.Tools
{
    /// <summary>
    /// One row of the ASCII table: the code in decimal and hex, and its character or, for a control
    /// code, its abbreviation.
    /// </summary>
    internal class AsciiCode
    {
        private static readonly string[] ControlNames =
        {
            "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
            "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"
        };

        public int Decimal { get; private set; }

        public string Hex { get; private set; }

        public string Character { get; private set; }

        /// <summary>
        /// Codes 0 to 127 in order.
        /// </summary>
        public static List<AsciiCode> Table()
        {
            List<AsciiCode> rows = new List<AsciiCode>();
            for (int code = 0; code < 128; code++)
            {
                string character = code < 32 ? ControlNames[code] : code == 32 ? "SP" : code == 127 ? "DEL" : ((char)code).ToString();
                rows.Add(new AsciiCode { Decimal = code, Hex = code.ToString("X2"), Character = character });
            }
            return rows;
        }
    }
}
