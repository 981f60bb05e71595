/*
 * Exposes a held delegate; the out parameter makes the interface covariant in the delegate type.
 */
using System;

namespace Cysaren.ServerSentinel.Events
{
    public interface IDelegateReference<out TDelegate>
    {
        TDelegate Delegate { get; }
    }
}
