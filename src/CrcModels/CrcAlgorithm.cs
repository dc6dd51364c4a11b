/*
 * Holds one named CRC choice with a data type and its parameters as raw byte arrays, the same
 * shape as the CRC base class properties.
 */
namespace CrcModels
{
	using CrcTypes;

	internal class CrcAlgorithm
	{
		public string Name
		{
			get;
			set;
		}

		public DataType DataType
		{
			get;
			set;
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
