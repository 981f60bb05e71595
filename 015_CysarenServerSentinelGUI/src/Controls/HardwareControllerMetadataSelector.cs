/*
 * Overrides Filter to accept only types that carry HardwareControllerMetadataAttribute directly,
 * not through inheritance.
 */
using System;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class HardwareControllerMetadataSelector : DefaultMetadataSelector
    {
        protected override bool Filter(Type pType)
        {
            return pType.IsDefined(typeof(HardwareControllerMetadataAttribute), false);
        }
    }
}
