using Cysaren.ServerSentinel.Cleware;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping of <see cref="ClewareDeviceBase{TDevice}"/> for one USB device type: an abstract
    /// subclass in the table of <see cref="ClewareDeviceBaseMapping"/>.
    /// </summary>
    /// <typeparam name="TDevice">The USB device type.</typeparam>
    public abstract class ClewareDeviceBaseOfTDeviceMapping<TDevice> : SubclassMapping<ClewareDeviceBase<TDevice>>
        where TDevice : ClewareDevice
    {
        /// <summary>
        /// Create a new instance of the <see cref="ClewareDeviceBaseOfTDeviceMapping{TDevice}"/>.
        /// </summary>
        protected ClewareDeviceBaseOfTDeviceMapping()
        {
            Lazy(false);
            Abstract(true);
            DiscriminatorValue("ClewareDeviceBase" + typeof(TDevice).Name);
        }
    }
}
