/*
 * Declares a cipher plugin contract identified by Id and Name, where Calculate and CalculateBack
 * share one signature taking a byte buffer, offsets, a parameter and endianness and returning an
 * int plus an output buffer and its length.
 */
using System.Security.Cryptography;

namespace CipherPlugins
{
    internal interface CipherBase
    {
        int Id { get; }
        string Name { get; }

        int Calculate(
            byte[] data, int dataIndex, int dataUnitIndex, byte[] unitData, int unitLen, uint parameter, bool littleEndian,
            out byte[] res, out int resLen);
        int CalculateBack(
            byte[] data, int dataIndex, int dataUnitIndex, byte[] unitData, int unitLen, uint parameter, bool littleEndian,
            out byte[] res, out int resLen);
    }
}
