/*
 * Base for the CRC calculators, holding their parameters as byte arrays and a bit-reversal helper
 * they share.
 */
namespace Cysavik.Utils
{
	using System.IO;
	internal abstract class CRC
	{
		protected CRC()
		{
		}

		public abstract byte[] ComputeHash(byte[] data);

		public abstract byte[] ComputeHash(Stream stream);

		/// <summary>
		/// Reverses the low bitCount bits and drops any higher ones, e.g. Reflect(0x06, 8) gives
		/// 0x60.
		/// </summary>
		protected uint Reflect(uint value, int bitCount)
		{
			uint result = 0;
			for (int i = 0; i < bitCount; i++)
			{
				if ((value & 1) != 0)
				{
					result |= 1u << (bitCount - 1 - i);
				}
				value >>= 1;
			}
			return result;
		}

		public byte[] Polynomial
		{
			get;
			set;
		}

		public byte[] IV
		{
			get;
			set;
		}

		public byte[] XorV
		{
			get;
			set;
		}

		public bool Reflection
		{
			get;
			set;
		}
	}
}
