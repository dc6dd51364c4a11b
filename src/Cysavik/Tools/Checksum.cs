using System.Collections.Generic;
using System.Linq;

namespace Cysavik.Tools
{
    /// <summary>
    /// The simple checksums of a frame: byte sums of 8 and 16 bits, XOR of all bytes, and the
    /// two's complement of the 8-bit sum (LRC).
    /// </summary>
    internal static class Checksum
    {
        public static Dictionary<string, uint> Compute(byte[] data)
        {
            uint sum = (uint)data.Sum(b => b);
            byte xor = 0;
            foreach (byte b in data)
            {
                xor ^= b;
            }
            return new Dictionary<string, uint>
            {
                { "SUM8", sum & 0xFF },
                { "SUM16", sum & 0xFFFF },
                { "XOR8", xor },
                { "LRC", (uint)(byte)-sum }
            };
        }
    }
}
