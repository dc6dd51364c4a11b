using System.Security.Cryptography;

namespace Cysavik.Tools
{
    /// <summary>
    /// DES of a frame with an 8-byte key (ECB, or CBC with an 8-byte IV). Data that is not a whole
    /// number of blocks is padded with zeros, and decryption leaves those zeros in place.
    /// </summary>
    internal static class DesCalculator
    {
        public static byte[] Encrypt(byte[] key, byte[] iv, byte[] data)
        {
            using (DES des = Create(iv))
            {
                return des.CreateEncryptor(key, iv ?? new byte[8]).TransformFinalBlock(data, 0, data.Length);
            }
        }

        public static byte[] Decrypt(byte[] key, byte[] iv, byte[] data)
        {
            using (DES des = Create(iv))
            {
                return des.CreateDecryptor(key, iv ?? new byte[8]).TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static DES Create(byte[] iv)
        {
            DES des = DES.Create();
            des.Mode = iv == null ? CipherMode.ECB : CipherMode.CBC;
            des.Padding = PaddingMode.Zeros;
            return des;
        }
    }
}
