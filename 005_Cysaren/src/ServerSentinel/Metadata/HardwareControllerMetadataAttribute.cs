using System;

namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// Marks the metadata class of a device's control view (values and actions), as opposed to the
  /// metadata of its editor; the GUI's metadata selectors tell them apart by this attribute.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public sealed class HardwareControllerMetadataAttribute : Attribute
  {
  }
}
