using NHibernate;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.SNMP.MIB
{
    /// <summary>
    /// Implements the mapping for the MibDefinition class
    /// </summary>
    public class MibDefinitionMapping : ClassMapping<MibDefinition>
    {
        /// <summary>
        /// Creates a new instance of the MibDefinitionMapping class
        /// </summary>
        public MibDefinitionMapping()
        {
            // Loaded eagerly so definitions stay usable after the session in Initialize or Update
            // is closed.
            this.Lazy(false);

            // The OID string is the primary key, matching the key used by the in-memory
            // dictionary.
            this.Id(x => x.OID);
            this.Property(x => x.Name);
            this.Property(x => x.Description, x => x.Type(NHibernateUtil.StringClob));
            // Enums are stored by name rather than number, so renaming an Access or Status member
            // breaks existing rows.
            this.Property(x => x.Access, x => x.Type<EnumStringType<Access>>());
            this.Property(x => x.DataType, x => x.Type(NHibernateUtil.StringClob));
            this.Property(x => x.Status, x => x.Type<EnumStringType<Status>>());
            this.Property(x => x.DataType);
        }
    }
}
