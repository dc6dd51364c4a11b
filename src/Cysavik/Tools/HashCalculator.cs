using System;
using System.Security.Cryptography;

namespace Cysavik.Tools
{
    /// <summary>
    /// Digest of a frame with one of the framework's hash algorithms, named as CryptoConfig names them.
    /// </summary>
    internal static class HashCalculator
    {
        public static readonly string[] Algorithms = { "MD5", "SHA1", "SHA256", "SHA384", "SHA512" };

        public static byte[] Compute(string algorithm, byte[] data)
        {
            if (Array.IndexOf(Algorithms, algorithm) < 0)
            {
                throw new ArgumentException("Unknown hash algorithm: " + algorithm, nameof(algorithm));
            }
            using (HashAlgorithm hash = HashAlgorithm.Create(algorithm))
            {
                return hash.ComputeHash(data);
            }
        }
    }
}
