using System;
using System.Collections.Generic;
using System.Linq;
using Crc16Calculation;
using Crc32Calculation;
using Crc8Calculation;
using CrcModels;
using CrcTypes;
using Cysavik.Utils;

namespace Cysavik.Controls.CrcDiscover
{
	/// <summary>
	/// Computes the CRC of a byte array with a catalogued or custom model, and finds the models of a
	/// family that give an expected value.
	/// </summary>
	internal static class CrcCalculator
	{
		/// <summary>
		/// The catalogue list for a family named as in CrcAlgorithmWindow; "All Algorithms" (and any
		/// other name) gives every model.
		/// </summary>
		public static List<CrcAlgorithm> Models(string family)
		{
			switch (family)
			{
				case "CRC8": return CrcCatalog.Crc8Models;
				case "CRC16": return CrcCatalog.Crc16Models;
				case "CRC32": return CrcCatalog.Crc32Models;
				default: return CrcCatalog.AllModels;
			}
		}

		/// <summary>
		/// A user-entered model, stored like the catalogue's in machine byte order. A value wider
		/// than the model is refused.
		/// </summary>
		public static CrcAlgorithm Custom(DataType dataType, uint polynomial, uint iv, uint xorV, bool reflection)
		{
			uint max = dataType == DataType.Crc8 ? byte.MaxValue : dataType == DataType.Crc16 ? ushort.MaxValue : uint.MaxValue;
			if (polynomial > max || iv > max || xorV > max)
			{
				throw new ArgumentOutOfRangeException(nameof(dataType), "A parameter is wider than " + dataType + ".");
			}
			return new CrcAlgorithm { Name = "Custom", DataType = dataType, Polynomial = ToBytes(dataType, polynomial), IV = ToBytes(dataType, iv), XorV = ToBytes(dataType, xorV), Reflection = reflection };
		}

		public static uint Compute(CrcAlgorithm model, byte[] data)
		{
			byte[] crc = Create(model).ComputeHash(data);
			return model.DataType == DataType.Crc8 ? crc[0] : model.DataType == DataType.Crc16 ? BitConverter.ToUInt16(crc, 0) : BitConverter.ToUInt32(crc, 0);
		}

		public static List<CrcAlgorithm> Find(IEnumerable<CrcAlgorithm> models, byte[] data, uint expected)
		{
			return models.Where(m => Compute(m, data) == expected).ToList();
		}

		private static CRC Create(CrcAlgorithm model)
		{
			switch (model.DataType)
			{
				case DataType.Crc8: return new Crc8(model.Polynomial[0], model.IV[0], model.XorV[0], model.Reflection);
				case DataType.Crc16: return new Crc16(BitConverter.ToUInt16(model.Polynomial, 0), BitConverter.ToUInt16(model.IV, 0), BitConverter.ToUInt16(model.XorV, 0), model.Reflection);
				default: return new Crc32(BitConverter.ToUInt32(model.Polynomial, 0), BitConverter.ToUInt32(model.IV, 0), BitConverter.ToUInt32(model.XorV, 0), model.Reflection);
			}
		}

		private static byte[] ToBytes(DataType dataType, uint value)
		{
			return dataType == DataType.Crc8 ? new[] { (byte)value } : dataType == DataType.Crc16 ? BitConverter.GetBytes((ushort)value) : BitConverter.GetBytes(value);
		}
	}
}
