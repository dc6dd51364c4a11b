namespace CrcTypes
{
	/// <summary>
	/// Width of a CRC model.
	/// </summary>
	internal enum DataType
	{
		Crc8,
		Crc16,
		Crc32
	}
}
