using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.SNMP.MIB
{
    /// <summary>
    /// Implements the mapping for the MibModule class
    /// </summary>
    public class MibModuleMapping : ClassMapping<MibModule>
    {
        /// <summary>
        /// Creates a new instance of the MibModuleMapping class
        /// </summary>
        public MibModuleMapping()
        {
            // GuidComb generates sequential-style GUIDs on save; NoSetter writes the backing field
            // directly because the properties have no public setter.
            this.Id(x => x.Guid, x => { x.Generator(Generators.GuidComb); x.Access(Accessor.NoSetter); });
            // Whole MIB text is stored as a CLOB and must be present; a null Content fails the
            // insert.
            this.Property(x => x.Content, x => { x.Access(Accessor.NoSetter); x.NotNullable(true); x.Type(NHibernate.NHibernateUtil.StringClob); x.Length(16777215); });
            this.Property(x => x.FilePath, x => { x.Access(Accessor.NoSetter); x.NotNullable(true); });
        }
    }
}
