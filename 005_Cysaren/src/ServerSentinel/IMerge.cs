/*
 * Lets an object prepare itself against a given NHibernate session.
 */
using NHibernate.Event;

namespace Cysaren.ServerSentinel
{
    public interface IMerge
    {
        void Prepare(NHibernate.ISession pSession);
    }
}
