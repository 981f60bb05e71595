/*
 * Keeps a count of Increment calls per Id of an IIdentifiable. An Id that was never incremented,
 * or that was dropped with RemoveId, reads back as 0 from GetCountId.
 */
namespace Cysaren.ServerSentinel.Service {
	using System;
	using System.Collections.Generic;

	using DataModel.Interfaces;

	public class InitializationCount {
		private readonly Dictionary<long, int> m_InitializationCount;

		public InitializationCount() {
			m_InitializationCount = new Dictionary<long, int>();
		}

		public void Increment(IIdentifiable pIdentifiable) {
			if (pIdentifiable == null)
				throw new ArgumentNullException("pIdentifiable");
			// The first call for an Id stores 1 and each later call adds 1, so three calls give 3.
			if (m_InitializationCount.ContainsKey(pIdentifiable.Id))
				m_InitializationCount[pIdentifiable.Id] = m_InitializationCount[pIdentifiable.Id] + 1;
			else
				m_InitializationCount.Add(pIdentifiable.Id, 1);
		}

		public void RemoveId(long pSensorId) {
			m_InitializationCount.Remove(pSensorId);
		}

		public int GetCountId(long pId) {
			if (!m_InitializationCount.ContainsKey(pId))
				return 0;
			else
				return m_InitializationCount[pId];
		}
	}
}
