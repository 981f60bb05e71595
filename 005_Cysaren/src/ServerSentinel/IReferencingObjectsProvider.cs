/*
 * Finds the objects that reference a given object; the in and out variance lets one implementation
 * serve wider types.
 */
using System.Collections.Generic;

namespace Cysaren.ServerSentinel
{
    public interface IReferencingObjectsProvider<out TReferencing, in TReferenced>
    {
        IEnumerable<TReferencing> GetReferencingObjects(TReferenced pReferencedObject);
    }
}
