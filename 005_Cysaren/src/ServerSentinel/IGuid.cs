/*
 * A Guid identity with both getter and setter.
 */
using System;

namespace Cysaren.ServerSentinel
{
    public interface IGuid
    {
        Guid Guid { get; set; }
    }
}
