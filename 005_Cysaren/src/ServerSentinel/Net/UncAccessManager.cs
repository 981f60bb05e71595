/*
 * Keeps one process-wide, reference-counted table of UNC connections keyed by path and network
 * credential. The first add for a pair connects, later adds only raise its count, and the remove
 * that brings the count to zero drops the entry and disposes the access. Every call builds a fresh
 * key, so lookups find stored counts only through that key type's equality. All table changes run
 * under one static lock.
 */
using Jam.Diagnostics.Logging;
using System;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Net
{
    public class UncAccessManager
    {
        private static readonly ILog m_Logger = LogManager.GetLogger(typeof(UncAccessManager));
        /// <summary>
        /// PublicationOnly may run the empty constructor on several racing threads but publishes a
        /// single instance.
        /// </summary>
        private static readonly Lazy<UncAccessManager> m_Instance = new Lazy<UncAccessManager>(() => new UncAccessManager(), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        private static readonly object m_SyncLock = new object();
        private readonly Dictionary<UncAccessWithCredentials, int> m_UncAccesses = new Dictionary<UncAccessWithCredentials, int>();

        public static UncAccessManager Instance
        {
            get { return m_Instance.Value; }
        }

        private UncAccessManager()
        {
        }

        public void AddUncPath(string pPath, Credential pCredential)
        {
            lock (m_SyncLock)
            {
                var uncAccess = new UncAccessWithCredentials(pPath, pCredential.ToNetworkCredential());
                if (m_UncAccesses.ContainsKey(uncAccess))
                {
                    m_UncAccesses[uncAccess]++;
                    return;
                }

                m_UncAccesses.Add(uncAccess, 1);
                uncAccess.Connect();
            }
        }

        public void RemoveUncPath(string pPath, Credential pCredential)
        {
            UncAccessWithCredentials uncAccess = null;
            lock (m_SyncLock)
            {
                uncAccess = new UncAccessWithCredentials(pPath, pCredential.ToNetworkCredential());
                m_UncAccesses[uncAccess]--;
                // Other holders remain, e.g. a count of 2 falls to 1 and the connection stays
                // open.
                if (m_UncAccesses[uncAccess] != 0)
                    return;

                try
                {
                    m_UncAccesses.Remove(uncAccess);
                    uncAccess.Dispose();
                }
                catch (UncAccessException e)
                {
                    m_Logger.Error(e);
                }
            }
        }

    }
}
