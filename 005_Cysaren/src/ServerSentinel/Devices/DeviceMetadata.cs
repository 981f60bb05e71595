using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Editor metadata of a device: the name and description every device has, followed by what
    /// the device type adds.
    /// </summary>
    public class DeviceMetadata<TDevice> : ClassMetadata<TDevice> where TDevice : DeviceBase
    {
        public DeviceMetadata(TDevice pEditObject) : base(pEditObject)
        {
            Property(edit => edit.Name, null);
            Property(edit => edit.Description, null);
        }
    }
}
