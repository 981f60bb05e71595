using Cysaren.ServerSentinel.Devices;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// Maps the SMS devices as one hierarchy: <see cref="SmsDeviceBase"/> is abstract, each device type is a union
    /// subclass in its own table (<see cref="GsmDeviceMapping"/>, <see cref="AndroidNetworkDeviceMapping"/>). Union
    /// subclasses cannot use identity keys, so the key comes from a hi/lo table.
    /// </summary>
    public class SmsDeviceBaseMapping : DeviceBaseMapping<SmsDeviceBase>
    {
        public SmsDeviceBaseMapping()
        {
            Abstract(true);
            Id(x => x.Id, x => x.Generator(Generators.HighLow));
            Property(x => x.Credit);
        }
    }

    /// <summary>
    /// Stores the networked phones in their own Device_Android table.
    /// </summary>
    public class AndroidNetworkDeviceMapping : UnionSubclassMapping<AndroidNetworkDevice>
    {
        public AndroidNetworkDeviceMapping()
        {
            Lazy(false);
            Table("Device_Android");
            Property(x => x.Host, o => o.NotNullable(true));
            Property(x => x.Port, o => o.NotNullable(true));
        }
    }
}
