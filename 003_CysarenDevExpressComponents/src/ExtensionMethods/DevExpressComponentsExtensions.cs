using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// The extension methods this library uses, kept internal: the core (Cysaren.dll) has public
    /// extensions of some of the same names in this namespace, and the GUI references both.
    /// </summary>
    internal static class DevExpressComponentsExtensions
    {
        #region Strings

        /// <summary>
        /// string.Format with the current culture.
        /// </summary>
        public static string FormatString(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.CurrentCulture, pFormat, pArgs);
        }

        /// <summary>
        /// The time as an ISO 8601 sortable text (yyyy-MM-ddTHH:mm:ss), which orders like the time.
        /// </summary>
        public static string ToSortableString(this DateTime pValue)
        {
            return pValue.ToString("s", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Collections

        public static void ForEach<T>(this IEnumerable<T> pSource, Action<T> pAction)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));
            if (pAction == null) throw new ArgumentNullException(nameof(pAction));

            // A copy first, so the action may change the collection it walks.
            foreach (T lItem in pSource.ToList())
                pAction(lItem);
        }

        /// <summary>
        /// Whether a non-generic sequence has at least one item.
        /// </summary>
        public static bool Any(this IEnumerable pSource)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));

            IEnumerator lEnumerator = pSource.GetEnumerator();
            try
            {
                return lEnumerator.MoveNext();
            }
            finally
            {
                (lEnumerator as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// The items as text, joined by <paramref name="pSeparator"/>.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> pSource, string pSeparator)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));

            return string.Join(pSeparator, pSource);
        }

        #endregion

        #region Enums

        /// <summary>
        /// The single flags of <typeparamref name="T"/> that are set in <paramref name="pFlags"/>,
        /// in the order of their values; a value of one flag gives a list of one.
        /// </summary>
        public static List<T> ToList<T>(this Enum pFlags) where T : struct
        {
            if (pFlags == null) throw new ArgumentNullException(nameof(pFlags));

            ulong lValue = Convert.ToUInt64(pFlags, CultureInfo.InvariantCulture);
            var lResult = new List<T>();
            foreach (object lMember in Enum.GetValues(typeof(T)))
            {
                ulong lBits = Convert.ToUInt64(lMember, CultureInfo.InvariantCulture);
                if (lBits != 0 && (lValue & lBits) == lBits)
                    lResult.Add((T)lMember);
            }
            return lResult;
        }

        #endregion
    }
}
