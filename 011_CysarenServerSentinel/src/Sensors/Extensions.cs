/*
 * Provides string extension helpers that attach a prefix, a suffix or both to a string. Each one
 * throws ArgumentNullException when any argument is null, and each returns an input that
 * IsNullOrEmpty reports as empty unchanged, so decorations never appear around nothing.
 */
using System;
using Jam;
using Cysaren.ExtensionMethods;
namespace Cysaren.ServerSentinel.Sensors
{
    public static class Extensions
    {
        #region Prefix
        public static string Prefix(this string pString, string pPrefix)
        {
            #region eXamine
            if (pString == null) { throw new ArgumentNullException("pString"); }
            if (pPrefix == null) { throw new ArgumentNullException("pPrefix"); }
            #endregion eXamine
            // When IsNullOrEmpty reports true the input comes back as is; for example "" with
            // prefix "[" stays "" rather than becoming "[".
            if (pString.IsNullOrEmpty())
            {
                return pString;
            }
            // The prefix goes in front by plain concatenation: "abc" with "x-" gives "x-abc".
            return pPrefix + pString;
        }
        #endregion Prefix

        #region Suffix
        public static string Suffix(this string pString, string pSuffix)
        {
            #region eXamine
            if (pString == null) { throw new ArgumentNullException("pString"); }
            if (pSuffix == null) { throw new ArgumentNullException("pSuffix"); }
            #endregion eXamine
            if (pString.IsNullOrEmpty())
            {
                return pString;
            }
            // The suffix is appended: "abc" with ".log" gives "abc.log".
            return pString + pSuffix;
        }
        #endregion Suffix

        #region SurroundWith
        public static string SurroundWith(this string pString, string pPrefix, string pSuffix)
        {
            #region eXamine
            if (pString == null) { throw new ArgumentNullException("pString"); }
            if (pPrefix == null) { throw new ArgumentNullException("pPrefix"); }
            if (pSuffix == null) { throw new ArgumentNullException("pSuffix"); }
            #endregion eXamine
            if (pString.IsNullOrEmpty())
            {
                return pString;
            }
            // Both parts are added in one concatenation: "id" with "(" and ")" gives "(id)".
            return pPrefix + pString + pSuffix;
        }
        #endregion SurroundWith
    }
}
