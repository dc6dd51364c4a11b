using System;
using System.Linq;
using System.Text;
using CrcModels;
using CrcTypes;
using Cysavik.Controls.CrcDiscover;
using Xunit;

namespace Cysavik.Tests
{
	public class CrcTests
	{
		private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

		[Fact]
		public void CatalogueAndCustomModelsGiveTheStandardCheckValues()
		{
			// Every family the chooser offers computes; the check values of the standard models are among them.
			Assert.Contains(0xF4u, CrcCalculator.Models("CRC8").Select(m => CrcCalculator.Compute(m, Check)));
			Assert.Contains(0xBB3Du, CrcCalculator.Models("CRC16").Select(m => CrcCalculator.Compute(m, Check)));
			Assert.Contains(0xCBF43926u, CrcCalculator.Models("CRC32").Select(m => CrcCalculator.Compute(m, Check)));
			Assert.Equal(CrcCatalog.AllModels.Count, CrcCalculator.Models("All Algorithms").Count);

			Assert.Equal(0x29B1u, CrcCalculator.Compute(CrcCalculator.Custom(DataType.Crc16, 0x1021, 0xFFFF, 0, false), Check));
			Assert.Equal(0xCBF43926u, CrcCalculator.Compute(CrcCalculator.Custom(DataType.Crc32, 0x04C11DB7, 0xFFFFFFFF, 0xFFFFFFFF, true), Check));
			Assert.Equal(0xA1u, CrcCalculator.Compute(CrcCalculator.Custom(DataType.Crc8, 0x31, 0, 0, true), Check));
			// A parameter wider than the model is refused rather than cut.
			Assert.Throws<ArgumentOutOfRangeException>(() => CrcCalculator.Custom(DataType.Crc8, 0x107, 0, 0, false));
		}

		[Fact]
		public void FindReturnsOnlyTheModelsGivingTheExpectedValue()
		{
			CrcAlgorithm arc = CrcCalculator.Find(CrcCatalog.AllModels, Check, 0xBB3D).Single();
			Assert.Equal(0x8005, BitConverter.ToUInt16(arc.Polynomial, 0));
			Assert.True(arc.Reflection);
			Assert.Empty(CrcCalculator.Find(CrcCalculator.Models("CRC8"), Check, 0xBB3D));
			// An empty frame gives IV ^ XorV: zero for the four 32-bit models whose IV and XorV are both all ones.
			Assert.Equal(4, CrcCalculator.Find(CrcCatalog.Crc32Models, new byte[0], 0).Count);
		}
	}
}
