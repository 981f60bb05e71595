/*
 * Attaches a display name, taken from AccessResources, to five Access values by calling the
 * inherited Member method once per value in the constructor.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.SNMP.MIB {
	/// <summary>
	/// Resource mapping for <see cref="Access" />.
	/// </summary>
	public class AccessResourceMapping : ResourceMapping<Access> {
		/// <inheritdoc />
		public AccessResourceMapping() {
			// Each lambda sets the DisplayName on the object that Member passes in for that value.
			Member(Access.AccessibleForNotify, r => r.DisplayName = AccessResources.AccessibleForNotifyLabel);

			Member(Access.NotAccessible, r => r.DisplayName = AccessResources.NotAccessibleLabel);

			Member(Access.ReadCreate, r => r.DisplayName = AccessResources.ReadCreateLabel);

			Member(Access.ReadOnly, r => r.DisplayName = AccessResources.ReadOnlyLabel);

			Member(Access.ReadWrite, r => r.DisplayName = AccessResources.ReadWriteDisplayLabel);
		}
	}
}
