using System;
using System.Linq;
using System.Text;
using Crc16Calculation;
using Crc32Calculation;
using Crc8Calculation;
using Cysavik.Controls.CrcDiscover;
using CrcModels;
using Xunit;

namespace Cysavik.Tests
{
	public class CrcTests
	{
		private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

		// The catalogue stores each parameter in machine byte order; the engines read them back the same way.
		private static CrcAlgorithm Model(System.Collections.Generic.List<CrcAlgorithm> list, int width, uint poly, uint iv, uint xorV, bool reflection)
		{
			return list.Single(m => ToUInt(m.Polynomial) == poly && ToUInt(m.IV) == iv && ToUInt(m.XorV) == xorV && m.Reflection == reflection && m.Polynomial.Length * 8 == width);
		}

		private static uint ToUInt(byte[] b)
		{
			return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToUInt16(b, 0) : BitConverter.ToUInt32(b, 0);
		}

		[Fact]
		public void CatalogueModelsGiveTheStandardCheckValues()
		{
			CrcAlgorithm m8 = Model(CrcCatalog.Crc8Models, 8, 0x07, 0, 0, false);
			Assert.Equal(new byte[] { 0xF4 }, new Crc8(m8.Polynomial[0], m8.IV[0], m8.XorV[0], m8.Reflection).ComputeHash(Check));

			CrcAlgorithm arc = Model(CrcCatalog.Crc16Models, 16, 0x8005, 0, 0, true);
			byte[] crc16 = new Crc16((ushort)ToUInt(arc.Polynomial), (ushort)ToUInt(arc.IV), (ushort)ToUInt(arc.XorV), arc.Reflection).ComputeHash(Check);
			Assert.Equal(0xBB3D, BitConverter.ToUInt16(crc16, 0));

			CrcAlgorithm ccitt = Model(CrcCatalog.Crc16Models, 16, 0x1021, 0xFFFF, 0, false);
			byte[] false16 = new Crc16((ushort)ToUInt(ccitt.Polynomial), (ushort)ToUInt(ccitt.IV), (ushort)ToUInt(ccitt.XorV), ccitt.Reflection).ComputeHash(Check);
			Assert.Equal(0x29B1, BitConverter.ToUInt16(false16, 0));

			CrcAlgorithm m32 = Model(CrcCatalog.Crc32Models, 32, 0x04C11DB7, 0xFFFFFFFF, 0xFFFFFFFF, true);
			byte[] crc32 = new Crc32(ToUInt(m32.Polynomial), ToUInt(m32.IV), ToUInt(m32.XorV), m32.Reflection).ComputeHash(Check);
			Assert.Equal(0xCBF43926u, BitConverter.ToUInt32(crc32, 0));
		}
	}
}
