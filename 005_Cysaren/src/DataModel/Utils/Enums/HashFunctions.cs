using System;
using System.Security.Cryptography;

namespace Cysaren.DataModel.Utils.Enums
{
    /// <summary>
    /// Creates the hash algorithm a <see cref="HashFunction"/> names.
    /// </summary>
    public static class HashFunctions
    {
        /// <summary>
        /// Returns a new instance of the algorithm <paramref name="pHashFunction"/>; the caller disposes it.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The value names no algorithm.</exception>
        public static HashAlgorithm Factory(HashFunction pHashFunction)
        {
            switch (pHashFunction)
            {
                case HashFunction.SHA256:
                    return SHA256.Create();
                case HashFunction.SHA384:
                    return SHA384.Create();
                case HashFunction.SHA512:
                    return SHA512.Create();
                default:
                    throw new ArgumentOutOfRangeException(nameof(pHashFunction), pHashFunction, null);
            }
        }
    }
}
