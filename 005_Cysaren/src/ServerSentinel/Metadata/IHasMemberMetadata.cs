/*
 * Exposes a mutable collection of member metadata entries.
 */
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IHasMemberMetadata
    {
        ICollection<IMemberMetadata> MemberMetadata { get; }
    }
}
