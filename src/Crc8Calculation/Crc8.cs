/*
 * Computes an 8-bit CRC over a byte array or over the rest of a stream, storing each parameter as
 * a one-byte array and returning a one-byte result.
 */
namespace Crc8Calculation
{
	using Cysavik.Utils;
	using System.IO;
	internal class Crc8 : CRC
	{
		public Crc8(byte polynomial, byte iv, byte xorV, bool reflection)
		{
			Polynomial = new byte[] { polynomial };
			IV = new byte[] { iv };
			XorV = new byte[] { xorV };
			Reflection = reflection;
		}

		public override byte[] ComputeHash(byte[] data)
		{
			byte polynomial = Polynomial[0];
			byte crc = IV[0];
			foreach (byte b in data)
			{
				crc ^= Reflection ? (byte)Reflect(b, 8) : b;
				for (int bit = 0; bit < 8; bit++)
				{
					// The cast to byte discards the bit shifted out, e.g. 0x80 shifts to 0x100 and
					// the cast leaves 0x00 XOR polynomial.
					crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ polynomial) : (byte)(crc << 1);
				}
			}
			if (Reflection)
			{
				crc = (byte)Reflect(crc, 8);
			}
			crc ^= XorV[0];
			return new byte[] { crc };
		}

		public override byte[] ComputeHash(Stream stream)
		{
			using (MemoryStream memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				return ComputeHash(memory.ToArray());
			}
		}
	}
}
