/*
 * Overrides Filter to accept only types that lack HardwareControllerMetadataAttribute directly;
 * inherited attributes are not considered.
 */
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class HardwareEditorMetadataSelector : DefaultMetadataSelector
    {
        protected override bool Filter(System.Type pType)
        {
            return !pType.IsDefined(typeof(HardwareControllerMetadataAttribute), false);
        }
    }
}
