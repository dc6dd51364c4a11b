/*
 * Computes a 16-bit CRC one bit at a time, high bit first. With Reflection set, each input byte
 * and the final register are bit-reversed. The result is then XORed with XorV and returned as two
 * bytes in BitConverter's byte order.
 */
namespace Crc16Calculation
{
	using Cysavik.Utils;
	using System;
	using System.IO;
	internal class Crc16 : CRC
	{
		public Crc16(ushort polynomial, ushort iv, ushort xorV, bool reflection)
		{
			Polynomial = BitConverter.GetBytes(polynomial);
			IV = BitConverter.GetBytes(iv);
			XorV = BitConverter.GetBytes(xorV);
			Reflection = reflection;
		}

		public override byte[] ComputeHash(byte[] data)
		{
			ushort polynomial = BitConverter.ToUInt16(Polynomial, 0);
			ushort crc = BitConverter.ToUInt16(IV, 0);
			foreach (byte b in data)
			{
				byte value = Reflection ? (byte)Reflect(b, 8) : b;
				// The byte enters the register's high half, e.g. 0x12 becomes 0x1200.
				crc ^= (ushort)(value << 8);
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ polynomial) : (ushort)(crc << 1);
				}
			}
			if (Reflection)
			{
				crc = (ushort)Reflect(crc, 16);
			}
			crc ^= BitConverter.ToUInt16(XorV, 0);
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
