/*
 * Maps Netio230B to its database table through NHibernate. It adds the columns for host, port,
 * connection mode and credential to the DeviceBaseMapping configuration, and all four are marked
 * not nullable.
 */
using System;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Type;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// The Mapping Configuration of Netio230B
    /// </summary>
    public class Netio230BMapping : DeviceBaseMapping<Netio230B>
    {
        /// <summary>
        /// Create new mapping configuration Netio230BMapping.
        /// </summary>
        public Netio230BMapping()
        {
            // Lazy(false) stops NHibernate from proxying Netio230B, so loading a device gives the
            // real object.
            Lazy(false);
            Table(global::pg.ihs(38995));
            Property(pObject => pObject.Host, pMapper => { pMapper.NotNullable(true); });
            Property(pObject => pObject.Port, pMapper => { pMapper.NotNullable(true); });
            Property(pObject => pObject.ConnectionMode, pMapper =>
            {
                // EnumStringType stores the mode as the enum member's name, not its number, so
                // renaming a member breaks rows already saved.
                pMapper.Type<EnumStringType<Netio230BConnectionMode>>();
                pMapper.NotNullable(true);
            });
            ManyToOne(pObject => pObject.Credential, pMapper =>
            {
                // NoLazy loads the credential together with the device instead of on first access.
                pMapper.Lazy(LazyRelation.NoLazy);
                pMapper.NotNullable(true);
            });
        }
    }
}
