/*
 * Builds a fixed table of CRC parameter sets the first time the class is used, and exposes them as
 * static lists grouped by width plus one combined list. The static constructor creates the four
 * lists and fills the three width lists through Create. It then copies their entries into the
 * combined list. Each entry's name comes from ResourceDecryptor.DecryptString with an integer key.
 * Its polynomial, initial value and final XOR value are byte arrays whose length matches the
 * width.
 */
using System;
using System.Collections.Generic;
using Bootstrap2;
using CrcModels;

namespace Cysavik.Controls.CrcDiscover
{
	/// <summary>
	/// Being abstract with only static members, it is never instantiated; callers read the lists
	/// directly.
	/// </summary>
	internal abstract class CrcCatalog
	{
		/// <summary>
		/// Holds the 24 entries of the three width lists, with the 8-bit entries first, then the
		/// 16-bit entries, then the 32-bit entries.
		/// </summary>
		private static List<CrcAlgorithm> allModels;

		private static List<CrcAlgorithm> crc8Models;

		private static List<CrcAlgorithm> crc16Models;

		private static List<CrcAlgorithm> crc32Models;

		/// <summary>
		/// Runs once before any static member is first read, so callers always see filled lists. If
		/// a DecryptString call throws, the exception surfaces as a TypeInitializationException and
		/// the class stays unusable for the rest of the process.
		/// </summary>
		static CrcCatalog()
		{
			// The lists must exist before the Add calls below; the setters are private, so only
			// this constructor assigns them.
			AllModels = new List<CrcAlgorithm>();
			Crc8Models = new List<CrcAlgorithm>();
			Crc16Models = new List<CrcAlgorithm>();
			Crc32Models = new List<CrcAlgorithm>();

			// Each 8-bit entry uses one-byte arrays; new byte[1] is a single zero byte, so this
			// entry has an IV of 0 and a XorV of 0.
			Crc8Models.Add(Create(ResourceDecryptor.DecryptString(55888), CrcTypes.DataType.Crc8, new byte[] { 7 }, new byte[1], new byte[1], false));
			Crc8Models.Add(Create(ResourceDecryptor.DecryptString(55902), CrcTypes.DataType.Crc8, new byte[] { 57 }, new byte[1], new byte[1], true));
			Crc8Models.Add(Create(ResourceDecryptor.DecryptString(55926), CrcTypes.DataType.Crc8, new byte[] { 7 }, new byte[1], new byte[] { 85 }, false));
			Crc8Models.Add(Create(ResourceDecryptor.DecryptString(55948), CrcTypes.DataType.Crc8, new byte[] { 49 }, new byte[1], new byte[1], true));
			Crc8Models.Add(Create(ResourceDecryptor.DecryptString(55974), CrcTypes.DataType.Crc8, new byte[] { 7 }, new byte[] { 255 }, new byte[1], true));

			// BitConverter.GetBytes follows the machine's byte order, so on a little-endian
			// machine (ushort)4129, which is 0x1021, becomes {0x21, 0x10}. All 13 entries here use
			// two-byte arrays.
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(55998), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)32773), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)0), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56014), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)4129), BitConverter.GetBytes((ushort)50886), BitConverter.GetBytes((ushort)0), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56034), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)4129), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)0), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56062), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)4129), BitConverter.GetBytes((ushort)65535), BitConverter.GetBytes((ushort)0), false));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56102), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)1417), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)1), false));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56132), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)1417), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)0), false));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56162), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)15717), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)65535), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56186), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)4129), BitConverter.GetBytes((ushort)65535), BitConverter.GetBytes((ushort)65535), false));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56218), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)32773), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)65535), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56246), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)32773), BitConverter.GetBytes((ushort)65535), BitConverter.GetBytes((ushort)0), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56276), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)32773), BitConverter.GetBytes((ushort)65535), BitConverter.GetBytes((ushort)65535), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56300), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)4129), BitConverter.GetBytes((ushort)65535), BitConverter.GetBytes((ushort)65535), true));
			Crc16Models.Add(Create(ResourceDecryptor.DecryptString(56324), CrcTypes.DataType.Crc16, BitConverter.GetBytes((ushort)4129), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes((ushort)0), false));

			// Each uint value gives a four-byte array: uint.MaxValue becomes four 0xFF bytes and
			// 0u becomes four zero bytes, and other values follow the machine's byte order.
			Crc32Models.Add(Create(ResourceDecryptor.DecryptString(56354), CrcTypes.DataType.Crc32, BitConverter.GetBytes(79764919u), BitConverter.GetBytes(uint.MaxValue), BitConverter.GetBytes(uint.MaxValue), true));
			Crc32Models.Add(Create(ResourceDecryptor.DecryptString(56370), CrcTypes.DataType.Crc32, BitConverter.GetBytes(79764919u), BitConverter.GetBytes(uint.MaxValue), BitConverter.GetBytes(uint.MaxValue), false));
			Crc32Models.Add(Create(ResourceDecryptor.DecryptString(56390), CrcTypes.DataType.Crc32, BitConverter.GetBytes(517762881u), BitConverter.GetBytes(uint.MaxValue), BitConverter.GetBytes(uint.MaxValue), true));
			Crc32Models.Add(Create(ResourceDecryptor.DecryptString(56410), CrcTypes.DataType.Crc32, BitConverter.GetBytes(2821953579u), BitConverter.GetBytes(uint.MaxValue), BitConverter.GetBytes(uint.MaxValue), true));
			Crc32Models.Add(Create(ResourceDecryptor.DecryptString(56430), CrcTypes.DataType.Crc32, BitConverter.GetBytes(79764919u), BitConverter.GetBytes(uint.MaxValue), BitConverter.GetBytes(0u), false));
			Crc32Models.Add(Create(ResourceDecryptor.DecryptString(56460), CrcTypes.DataType.Crc32, BitConverter.GetBytes(79764919u), BitConverter.GetBytes(0u), BitConverter.GetBytes(uint.MaxValue), false));

			// AddRange copies the entries present at that moment, so these calls must follow every
			// Add call; an entry added to a width list later would not appear in AllModels.
			AllModels.AddRange(Crc8Models);
			AllModels.AddRange(Crc16Models);
			AllModels.AddRange(Crc32Models);
		}

		/// <summary>
		/// The getter returns the stored list itself, so a caller that adds or removes items
		/// changes the catalog for every other caller.
		/// </summary>
		public static List<CrcAlgorithm> AllModels
		{
			get { return allModels; }
			private set { allModels = value; }
		}

		public static List<CrcAlgorithm> Crc8Models
		{
			get { return crc8Models; }
			private set { crc8Models = value; }
		}

		public static List<CrcAlgorithm> Crc16Models
		{
			get { return crc16Models; }
			private set { crc16Models = value; }
		}

		public static List<CrcAlgorithm> Crc32Models
		{
			get { return crc32Models; }
			private set { crc32Models = value; }
		}

		/// <summary>
		/// The arrays are stored as given and not copied. Their lengths should match the width set
		/// by DataType.
		/// </summary>
		private static CrcAlgorithm Create(string name, CrcTypes.DataType dataType, byte[] polynomial, byte[] iv, byte[] xorV, bool reflection)
		{
			// Each property is set straight from its argument with no checks, so a null name or
			// array reaches the model unchanged.
			CrcAlgorithm model = new CrcAlgorithm();
			model.Name = name;
			model.DataType = dataType;
			model.Polynomial = polynomial;
			model.IV = iv;
			model.XorV = xorV;
			model.Reflection = reflection;
			return model;
		}
	}
}
