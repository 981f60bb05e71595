/*
 * A metadata entry with a display name, a settable tooltip and a reference to its owning
 * container.
 */
using Cysaren.DataModel.Interfaces;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IMemberMetadata
    {
        string DisplayName { get; }
        IHasMemberMetadata Parent { get; }

        string ToolTip { get; set; }
    }
}
