/*
 * Holds items by Id under a lock on the dictionary and compares them with an incoming map of Id to
 * version. Each held item is sorted into removed, unchanged or changed, and incoming Ids that are
 * not held are listed as new.
 */
namespace Cysaren.ServerSentinel.Service {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using DataModel.Interfaces;

	public class ObjectPool<T> where T : IIdentifiable, IVersioned {
		private readonly Dictionary<long, T> m_Dictionary = new Dictionary<long, T>();

		public List<T> Values {
			get {
				lock (m_Dictionary) {
					return new List<T>(m_Dictionary.Values);
				}
			}
		}

		public void IdentifyChanges(Dictionary<long, long> pIdAndVersion, List<T> pListOfRemoved, List<T> pListOfUnchanged, List<T> pListOfChanged, List<long> pListOfNew) {
			lock (m_Dictionary) {
				foreach (T lItem in m_Dictionary.Values) {
					if (pIdAndVersion.ContainsKey(lItem.Id)) {
						// Only a strictly newer incoming version counts as changed: with a held
						// version of 3, an incoming 4 is changed, while 3 or 2 is unchanged.
						if (pIdAndVersion[lItem.Id] > lItem.Version)
							pListOfChanged.Add(lItem);
						else
							pListOfUnchanged.Add(lItem);
					} else {
						pListOfRemoved.Add(lItem);
					}
				}
				pListOfNew.AddRange(pIdAndVersion.Keys.Where(id => !m_Dictionary.ContainsKey(id)));
			}
		}

		public void Add(T pItem) {
			lock (m_Dictionary) {
				// Dictionary.Add throws if an item with the same Id is already held.
				m_Dictionary.Add(pItem.Id, pItem);
			}
		}

		public void Remove(T pItem) {
			lock (m_Dictionary) {
				m_Dictionary.Remove(pItem.Id);
			}
		}

		public void Clear() {
			lock (m_Dictionary) {
				m_Dictionary.Clear();
			}
		}
	}
}
