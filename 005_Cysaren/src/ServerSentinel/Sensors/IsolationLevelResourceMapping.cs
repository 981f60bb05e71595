/*
 * Gives each of the seven System.Data.IsolationLevel values a localized display name read from
 * IsolationLevelResources.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class IsolationLevelResourceMapping : ResourceMapping<IsolationLevel>
	{
		public IsolationLevelResourceMapping()
		{
			// Each lambda reads its string through the resource manager when it runs, using
			// whatever IsolationLevelResources.Culture holds at that moment.
			Member(IsolationLevel.Unspecified, i => i.DisplayName = IsolationLevelResources.UnspecifiedDisplayName);
			Member(IsolationLevel.Chaos, i => i.DisplayName = IsolationLevelResources.ChaosDisplayName);
			Member(IsolationLevel.ReadUncommitted, i => i.DisplayName = IsolationLevelResources.ReadUncommittedDisplayName);
			Member(IsolationLevel.ReadCommitted, i => i.DisplayName = IsolationLevelResources.ReadCommittedDisplayName);
			Member(IsolationLevel.RepeatableRead, i => i.DisplayName = IsolationLevelResources.RepeatableReadDisplayName);
			Member(IsolationLevel.Serializable, i => i.DisplayName = IsolationLevelResources.SerializableDisplayName);
			Member(IsolationLevel.Snapshot, i => i.DisplayName = IsolationLevelResources.SnapshotDisplayName);
		}
	}
}
