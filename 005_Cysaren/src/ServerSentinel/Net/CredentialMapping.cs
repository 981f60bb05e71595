/*
 * NHibernate mapping for Credential that stores PasswordEncrypted in the Password column, maps
 * Username, and keeps LastChangedUtc with a UTC date-time type.
 */
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Net
{
    public class CredentialMapping : CredentialBaseMapping<Credential>
    {
        public CredentialMapping()
        {
            Table("CredentialBase"); //otherwise the DeleteIsolation doesn't work
            Property(x => x.PasswordEncrypted, x => x.Column("Password"));
            Property(x => x.Username);
            Property(x => x.LastChangedUtc, x => x.Type<UtcDateTimeType>());            
        }
    }
}
