/*
 * Applies database updates for the System.Version passed in.
 */
using System;

namespace Cysaren.ServerSentinel
{
    public interface IDatabaseUpdater
    {
        void PerformUpdates(Version pVersion);
    }
}
