using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping of a persistent Cleware device type: a subclass in the table of
    /// <see cref="ClewareDeviceBaseMapping"/>, whose DeviceType column holds the class name.
    /// </summary>
    /// <typeparam name="TClewareDevice">The persistent Cleware device type.</typeparam>
    public abstract class ClewareSubClassMapping<TClewareDevice> : SubclassMapping<TClewareDevice>
        where TClewareDevice : ClewareDeviceBase
    {
        /// <summary>
        /// Create a new instance of the <see cref="ClewareSubClassMapping{TClewareDevice}"/>.
        /// </summary>
        protected ClewareSubClassMapping()
        {
            Lazy(false);
            DiscriminatorValue(typeof(TClewareDevice).Name);
        }
    }
}
