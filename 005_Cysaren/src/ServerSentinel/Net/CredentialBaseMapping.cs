/*
 * NHibernate by-code mapping shared by every credential type. It maps a natively generated Id,
 * optimistic versioning through the m_Version field, and DisplayName and Guid as plain columns.
 */
#region Using Directives

using NHibernate.Mapping.ByCode.Conformist;

#endregion

namespace Cysaren.ServerSentinel.Net
{
    public class CredentialBaseMapping<TCredential> : ClassMapping<TCredential> where TCredential : CredentialBase
    {
        #region Construction

        public CredentialBaseMapping()
        {
            Id(x => x.Id, x =>
            {
                x.Generator(NHibernate.Mapping.ByCode.Generators.Native);
                // An Id of -1 marks an entity as unsaved, so a new credential must carry -1 to be
                // inserted rather than updated.
                x.UnsavedValue(-1);
            });
            // NHibernate compares this version on update and raises a stale-state error when
            // another session changed the row first.
            Version("m_Version", x => x.Column("Version"));
            Property(x => x.DisplayName);
            Property(x => x.Guid);
        }

        #endregion
    }
}
