using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;
using NHibernate.Mapping.ByCode.Conformist;
using System;

namespace Cysaren.ServerSentinel.Sensors
{
    // The class VDSSensorData itself is in VDSSensorData.cs (the fuller copy); its mapping is here.
    public class VdsSensorDataMapping : UnionSubclassMapping<VDSSensorData>
    {
        public VdsSensorDataMapping()
        {
            // Stored as the enum member name, so renaming a Health member breaks reading existing
            // rows.
            Property(x => x.Health, m => m.Type<NHibernate.Type.EnumStringType<Health>>());
        }
    }
}
