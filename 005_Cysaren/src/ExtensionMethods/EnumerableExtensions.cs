using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Text.PatternMatching;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to sequences, collections and dictionaries
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> pSource, Action<T> pAction)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));
            if (pAction == null) throw new ArgumentNullException(nameof(pAction));

            foreach (var lItem in pSource)
                pAction(lItem);
        }

        public static void AddRange<T>(this ICollection<T> pTarget, IEnumerable<T> pItems)
        {
            if (pTarget == null) throw new ArgumentNullException(nameof(pTarget));
            if (pItems == null) return;

            foreach (var lItem in pItems)
                pTarget.Add(lItem);
        }

        /// <summary>
        /// Removes every item the predicate matches and returns how many were removed.
        /// </summary>
        public static int Remove<T>(this ICollection<T> pSource, Func<T, bool> pPredicate)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));
            if (pPredicate == null) throw new ArgumentNullException(nameof(pPredicate));

            var lItems = pSource.Where(pPredicate).ToList();
            foreach (var lItem in lItems)
                pSource.Remove(lItem);
            return lItems.Count;
        }

        /// <summary>
        /// True when the sequence has no element (or is null).
        /// </summary>
        public static bool IsEmpty(this IEnumerable pSource)
        {
            if (pSource == null) return true;

            var lCollection = pSource as ICollection;
            if (lCollection != null) return lCollection.Count == 0;

            var lEnumerator = pSource.GetEnumerator();
            try
            {
                return !lEnumerator.MoveNext();
            }
            finally
            {
                (lEnumerator as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// The first element of an untyped sequence (e.g. the items of a combo box).
        /// </summary>
        public static object First(this IEnumerable pSource)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));

            foreach (var lItem in pSource)
                return lItem;

            throw new InvalidOperationException("The sequence contains no elements.");
        }

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> pSource, TKey pKey, TValue pDefault = default(TValue))
        {
            TValue lValue;
            return pSource != null && pKey != null && pSource.TryGetValue(pKey, out lValue) ? lValue : pDefault;
        }

        /// <summary>
        /// Joins the elements' texts with the separator.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> pSource, string pSeparator)
        {
            return pSource == null ? string.Empty : string.Join(pSeparator, pSource);
        }

        /// <summary>
        /// Joins the elements' texts made by pFormatter with the separator; pEmptyText when there
        /// is no element.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> pSource, Func<T, string> pFormatter, string pEmptyText, string pSeparator)
        {
            var lTexts = (pSource ?? Enumerable.Empty<T>()).Select(pFormatter).ToList();

            return lTexts.Count == 0 ? pEmptyText : string.Join(pSeparator, lTexts);
        }

        /// <summary>
        /// Joins the dictionary's entries as key, assignment, value, with the separator between
        /// entries.
        /// </summary>
        public static string ToString<TKey, TValue>(this IDictionary<TKey, TValue> pSource, Func<TKey, string> pKeyFormat, Func<TValue, string> pValueFormat, string pSeparator, string pAssignment)
        {
            if (pSource == null) return string.Empty;

            return string.Join(pSeparator, pSource.Select(i => pKeyFormat(i.Key) + pAssignment + pValueFormat(i.Value)));
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> pSource)
        {
            return new ObservableCollection<T>(pSource ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// The elements of the first sequence whose key no element of the second has.
        /// </summary>
        public static IEnumerable<T> ExceptBy<T, TKey>(this IEnumerable<T> pFirst, IEnumerable<T> pSecond, Func<T, TKey> pKeySelector, IEqualityComparer<TKey> pComparer)
        {
            if (pFirst == null) throw new ArgumentNullException(nameof(pFirst));
            if (pKeySelector == null) throw new ArgumentNullException(nameof(pKeySelector));

            var lKeys = new HashSet<TKey>((pSecond ?? Enumerable.Empty<T>()).Select(pKeySelector), pComparer ?? EqualityComparer<TKey>.Default);
            return pFirst.Where(i => !lKeys.Contains(pKeySelector(i)));
        }

        /// <summary>
        /// Orders groups or sensors so that every group comes after the groups it is nested in
        /// (parents first).
        /// </summary>
        public static IEnumerable<T> OrderHierarchical<T>(this IEnumerable<T> pSource) where T : IHasParentGroup<SensorGroup>
        {
            return pSource.OrderBy(GetDepth);
        }

        /// <summary>
        /// Orders groups or sensors so that nested ones come first (children before parents).
        /// </summary>
        public static IEnumerable<T> OrderHierarchicalDescending<T>(this IEnumerable<T> pSource) where T : IHasParentGroup<SensorGroup>
        {
            return pSource.OrderByDescending(GetDepth);
        }

        /// <summary>
        /// Orders the elements so that an element whose key derives (through pParentSelector) from
        /// the key of another element comes after it.
        /// </summary>
        public static IEnumerable<T> OrderHierarchical<T, TKey>(this IEnumerable<T> pSource, Func<TKey, TKey> pParentSelector, Func<T, TKey> pKeySelector) where TKey : class
        {
            var lItems = pSource.ToList();
            var lKeys = new HashSet<TKey>(lItems.Select(pKeySelector));

            return lItems.OrderBy(i =>
            {
                int lDepth = 0;
                for (var lParent = pParentSelector(pKeySelector(i)); lParent != null; lParent = pParentSelector(lParent))
                {
                    if (lKeys.Contains(lParent)) lDepth++;
                }
                return lDepth;
            });
        }

        /// <summary>
        /// True when the input matches one of the active patterns; without active patterns every
        /// input matches.
        /// </summary>
        public static bool IsMatch(this IEnumerable<PatternBase> pPatterns, string pInput)
        {
            var lActive = (pPatterns ?? Enumerable.Empty<PatternBase>()).Where(i => i.Active).ToList();
            return lActive.Count == 0 || lActive.Any(i => i.IsMatch(pInput));
        }

        private static int GetDepth<T>(T pItem) where T : IHasParentGroup<SensorGroup>
        {
            int lDepth = 0;
            for (var lGroup = pItem.ParentGroup; lGroup != null; lGroup = lGroup.ParentGroup)
                lDepth++;
            return lDepth;
        }
    }
}
