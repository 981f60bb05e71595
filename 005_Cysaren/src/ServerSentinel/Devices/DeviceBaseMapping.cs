using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Maps the members every device has; the mapping of a device type adds its own.
    /// </summary>
    public class DeviceBaseMapping<TDevice> : ClassMapping<TDevice> where TDevice : DeviceBase
    {
        public DeviceBaseMapping()
        {
            Id(x => x.Id, x =>
            {
                x.Generator(NHibernate.Mapping.ByCode.Generators.Native);
                // -1 marks a device that is not saved yet.
                x.UnsavedValue(-1);
            });
            Version(x => x.Version, x => x.Column("Version"));
            Property(x => x.Guid);
            Property(x => x.Name);
            Property(x => x.Description);
        }
    }
}
