/*
 * A device carries a description and a Guid identity, and exposes a read-only integer version.
 */
using System;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.ServerSentinel.Devices
{
    public interface IDevice : IDescriptive, IGuid
    {
        int Version { get; }
    }
}
