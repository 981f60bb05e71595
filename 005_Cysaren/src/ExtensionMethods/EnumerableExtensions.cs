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

        /// <summary>
        /// Calls the action with each element and its index.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> pSource, Action<T, int> pAction)
        {
            int lIndex = 0;
            foreach (var lItem in pSource)
                pAction(lItem, lIndex++);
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
        /// Removes every item the predicate matches.
        /// </summary>
        public static void RemoveAll<T>(this ICollection<T> pSource, Func<T, bool> pPredicate)
        {
            pSource.Remove(pPredicate);
        }

        /// <summary>
        /// Removes the items from the collection.
        /// </summary>
        public static void RemoveRange<T>(this ICollection<T> pSource, IEnumerable<T> pItems)
        {
            if (pSource == null) throw new ArgumentNullException(nameof(pSource));
            if (pItems == null) return;

            foreach (var lItem in pItems.ToList())
                pSource.Remove(lItem);
        }

        /// <summary>
        /// The index of the first item the predicate matches, or -1.
        /// </summary>
        public static int FindIndex<T>(this IList<T> pSource, Func<T, bool> pPredicate)
        {
            for (int i = 0; i < pSource.Count; i++)
            {
                if (pPredicate(pSource[i])) return i;
            }
            return -1;
        }

        /// <summary>
        /// Moves the item at pOldIndex to pNewIndex.
        /// </summary>
        public static void Move<T>(this IList<T> pSource, int pOldIndex, int pNewIndex)
        {
            T lItem = pSource[pOldIndex];
            pSource.RemoveAt(pOldIndex);
            pSource.Insert(pNewIndex, lItem);
        }

        /// <summary>
        /// The items and, recursively, the children pChildSelector gives for each of them.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> pSource, Func<T, IEnumerable<T>> pChildSelector)
        {
            foreach (var lItem in pSource)
            {
                yield return lItem;
                foreach (var lChild in pChildSelector(lItem).Flatten(pChildSelector))
                    yield return lChild;
            }
        }

        /// <summary>
        /// The first item of each key, in the order of the sequence.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> pSource, Func<T, TKey> pKeySelector)
        {
            var lKeys = new HashSet<TKey>();
            return pSource.Where(i => lKeys.Add(pKeySelector(i)));
        }

        /// <summary>
        /// True when the sequence has an element.
        /// </summary>
        public static bool IsNotEmpty(this IEnumerable pSource)
        {
            return !pSource.IsEmpty();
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

        public static TValue GetOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> pSource, TKey pKey, TValue pDefault = default(TValue))
        {
            TValue lValue;
            return pSource != null && pKey != null && pSource.TryGetValue(pKey, out lValue) ? lValue : pDefault;
        }

        /// <summary>
        /// For a Dictionary, which is both an IDictionary and an IReadOnlyDictionary.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> pSource, TKey pKey, TValue pDefault = default(TValue))
        {
            return ((IDictionary<TKey, TValue>)pSource).GetOrDefault(pKey, pDefault);
        }

        /// <summary>
        /// The element at the index, or the default when the index is outside the list.
        /// </summary>
        public static T GetOrDefault<T>(this IList<T> pSource, int pIndex)
        {
            return pIndex >= 0 && pIndex < pSource.Count ? pSource[pIndex] : default(T);
        }

        /// <summary>
        /// The value of the key; a value made by pFactory is added first when the key is missing.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> pSource, TKey pKey, Func<TKey, TValue> pFactory)
        {
            TValue lValue;
            if (!pSource.TryGetValue(pKey, out lValue))
            {
                lValue = pFactory(pKey);
                pSource.Add(pKey, lValue);
            }
            return lValue;
        }

        /// <summary>
        /// Sets the value of the key, adding the key when it is missing.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> pSource, TKey pKey, TValue pValue)
        {
            pSource[pKey] = pValue;
        }

        /// <summary>
        /// Adds the values under the keys pKeySelector gives.
        /// </summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> pTarget, IEnumerable<TValue> pValues, Func<TValue, TKey> pKeySelector)
        {
            foreach (var lValue in pValues)
                pTarget.Add(pKeySelector(lValue), lValue);
        }

        /// <summary>
        /// A queue of the elements, in their order.
        /// </summary>
        public static Queue<T> ToQueue<T>(this IEnumerable<T> pSource)
        {
            return new Queue<T>(pSource);
        }

        /// <summary>
        /// Joins the elements' texts with the separator.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> pSource, string pSeparator)
        {
            return pSource == null ? string.Empty : string.Join(pSeparator, pSource);
        }

        /// <summary>
        /// Joins the elements' texts made by pFormatter with the separator.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> pSource, Func<T, string> pFormatter, string pSeparator)
        {
            return pSource.ToString(pFormatter, string.Empty, pSeparator);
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

        /// <summary>
        /// Reports a progress value to the handler of the Progress object.
        /// </summary>
        public static void Report<T>(this Progress<T> pProgress, T pValue)
        {
            ((IProgress<T>)pProgress).Report(pValue);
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
