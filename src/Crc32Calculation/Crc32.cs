/*
 * Computes a 32-bit CRC the same way as the 16-bit version, with the register and all three
 * parameters widened to uint and the result returned as four bytes.
 */
namespace Crc32Calculation
{
	using Cysavik.Utils;
	using System;
	using System.IO;
	internal class Crc32 : CRC
	{
		public Crc32(uint polynomial, uint iv, uint xorV, bool reflection)
		{
			Polynomial = BitConverter.GetBytes(polynomial);
			IV = BitConverter.GetBytes(iv);
			XorV = BitConverter.GetBytes(xorV);
			Reflection = reflection;
		}

		public override byte[] ComputeHash(byte[] data)
		{
			uint polynomial = BitConverter.ToUInt32(Polynomial, 0);
			uint crc = BitConverter.ToUInt32(IV, 0);
			foreach (byte b in data)
			{
				byte value = Reflection ? (byte)Reflect(b, 8) : b;
				crc ^= (uint)value << 24;
				for (int bit = 0; bit < 8; bit++)
				{
					// The left shift drops the top bit, so the polynomial is XORed in only when
					// that bit was set.
					crc = (crc & 0x80000000u) != 0 ? (crc << 1) ^ polynomial : crc << 1;
				}
			}
			if (Reflection)
			{
				crc = Reflect(crc, 32);
			}
			crc ^= BitConverter.ToUInt32(XorV, 0);
			return BitConverter.GetBytes(crc);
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
