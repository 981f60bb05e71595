using Cysaren.DataModel.Sensors;
using System;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Some extensions to objects
    /// </summary>
    internal sealed class ObjectExtensions
    {
        /// <summary>
        /// 32-bit FNV-1a hash
        /// </summary>
        /// <param name="pArg"></param>
        /// <returns></returns>
        internal static UInt32 GetFnv1aHashCode(string pArg)
        {
            if (pArg == null)
            {
                // Null maps to 0. An empty string instead returns the offset basis, 2166136261.
                return 0;
            }

            /* start with 32 bit offset basis */
            uint aHash = 2166136261;

            /* for each octet of the input
            octets */
            for (int i = 0; i < pArg.Length; i++)
            {
                // Each UTF-16 char is XORed in whole, not byte by byte. Unchecked uint arithmetic
                // wraps the product modulo 2^32.
                aHash = (aHash ^ pArg[i]) * 16777619;
                // 32-bit multiply with truncation = 32bit modulus
            }
            return aHash;
        }
    }
}
