/*
 * Checks the calculator arithmetic and the byte tools against fixed inputs with known outputs: hex
 * text, checksums, DES, hashes, the ASCII table and Unicode escapes. The other tests use HexText
 * to build and compare byte arrays, so a fault in HexText shows up in several tests.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Calculator;
using Cysavik.Tools;
using Xunit;

namespace Cysavik.Tests
{
	public class ToolsTests
	{
		[Fact]
		public void CalculatorArithmeticAndItsErrors()
		{
			// Each Binary call applies one operator, and its result feeds the next call, so
			// (2+3)*4 gives 20.
			Assert.Equal(20m, CalculatorMath.Binary('*', CalculatorMath.Binary('+', 2, 3), 4));
			Assert.Equal("0.3333", CalculatorMath.Format(CalculatorMath.Binary('/', 1, 3), 4));
			Assert.Equal("2.5", CalculatorMath.Format(2.50m, 10));
			// After + or - the percent is of the left operand; otherwise of one.
			Assert.Equal(20m, CalculatorMath.Percent('+', 200, 10));
			// 200 + 10% gives 200*10/100 = 20, while 200 * 10% gives 10/100 = 0.1.
			Assert.Equal(0.1m, CalculatorMath.Percent('*', 200, 10));
			Assert.Equal(3m, CalculatorMath.Sqrt(9));
			Assert.Equal(0.25m, CalculatorMath.Reciprocal(4));
			Assert.Throws<DivideByZeroException>(() => CalculatorMath.Binary('/', 1, 0));
			Assert.Throws<DivideByZeroException>(() => CalculatorMath.Reciprocal(0));
			Assert.Throws<ArgumentOutOfRangeException>(() => CalculatorMath.Sqrt(-1));
		}

		[Fact]
		public void HexTextAndChecksumOfAFrame()
		{
			byte[] frame = HexText.Parse("01 02\tFE ff");
			Assert.Equal(new byte[] { 0x01, 0x02, 0xFE, 0xFF }, frame);
			Assert.Equal("01 02 FE FF", HexText.Format(frame));
			Assert.Throws<FormatException>(() => HexText.Parse("012"));
			Assert.Throws<FormatException>(() => HexText.Parse("0G"));

			var sums = Checksum.Compute(frame);
			// The bytes of 01 02 FE FF add up to 0x200. SUM16 keeps that sum and SUM8 keeps its
			// low byte 0x00. XOR8 is 01^02^FE^FF = 0x02. LRC, the two's complement of the low
			// byte, is 0x00.
			Assert.Equal(0x00u, sums["SUM8"]);
			Assert.Equal(0x200u, sums["SUM16"]);
			Assert.Equal(0x02u, sums["XOR8"]);
			Assert.Equal(0x00u, sums["LRC"]);
			Assert.Equal(0xFDu, Checksum.Compute(new byte[] { 0x03 })["LRC"]);
		}

		[Fact]
		public void DesRoundTripsTheKnownVector()
		{
			byte[] key = HexText.Parse("133457799BBCDFF1");
			byte[] plain = HexText.Parse("0123456789ABCDEF");
			byte[] cipher = DesCalculator.Encrypt(key, null, plain);
			Assert.Equal("85 E8 13 54 0F 0A B4 05", HexText.Format(cipher));
			Assert.Equal(plain, DesCalculator.Decrypt(key, null, cipher));
			// CBC chains the IV in; a short frame is padded to a block with zeros.
			byte[] iv = HexText.Parse("0011223344556677");
			Assert.NotEqual(cipher, DesCalculator.Encrypt(key, iv, plain));
			Assert.Equal(plain, DesCalculator.Decrypt(key, iv, DesCalculator.Encrypt(key, iv, plain)));
			// Two bytes come back as a full eight-byte block, because decryption keeps the zero
			// padding.
			Assert.Equal(HexText.Parse("01 02 00 00 00 00 00 00"), DesCalculator.Decrypt(key, null, DesCalculator.Encrypt(key, null, new byte[] { 1, 2 })));
			Assert.ThrowsAny<CryptographicException>(() => DesCalculator.Encrypt(new byte[7], null, plain));
		}

		[Fact]
		public void HashOfAKnownInput()
		{
			byte[] abc = Encoding.ASCII.GetBytes("abc");
			Assert.Equal("90 01 50 98 3C D2 4F B0 D6 96 3F 7D 28 E1 7F 72", HexText.Format(HashCalculator.Compute("MD5", abc)));
			Assert.StartsWith("BA 78 16 BF", HexText.Format(HashCalculator.Compute("SHA256", abc)));
			Assert.Equal(64, HashCalculator.Compute("SHA512", abc).Length);
			Assert.Throws<ArgumentException>(() => HashCalculator.Compute("CRC", abc));
		}

		[Fact]
		public void AsciiTableAndUnicodeEscapes()
		{
			var table = AsciiCode.Table();
			Assert.Equal(128, table.Count);
			Assert.Equal("LF", table[10].Character);
			Assert.Equal("41", table[65].Hex);
			Assert.Equal("A", table[65].Character);
			Assert.Equal("DEL", table[127].Character);

			string text = "A中\U0001F600";
			// A character above U+FFFF becomes two escapes, one for each UTF-16 surrogate.
			Assert.Equal("\\u0041\\u4E2D\\uD83D\\uDE00", UnicodeConverter.ToEscapes(text));
			Assert.Equal(text, UnicodeConverter.FromEscapes(UnicodeConverter.ToEscapes(text)));
			// An escape with a non-hex digit stays as plain text, while a valid escape is decoded
			// whatever the case of its letters.
			Assert.Equal("x\u00e9 \\u12G4", UnicodeConverter.FromEscapes("x\\u00E9 \\u12G4"));
		}
	}
}
