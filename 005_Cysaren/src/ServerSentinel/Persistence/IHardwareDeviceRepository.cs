#region Using Directives

using System;

using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;

#endregion

namespace Cysaren.ServerSentinel.Persistence {
    /// <summary>   Interface for hardware device repository. </summary>
    public interface IHardwareDeviceRepository : IRepository< IDevice >, IRepositoryChanged< HardwareDeviceRepositoryChangedEventArgs >, IReferencingObjectsProvider< IDevice, CredentialBase > {
        /// <summary>   Gets a device of type and GUID. </summary>
        ///
        /// <param name="pDeviceType">  Type of the device. </param>
        /// <param name="pGuid">        The device's GUID. </param>
        ///
        /// <returns>   The device instance or null. </returns>
        IDevice Get( Type pDeviceType, Guid pGuid );

        /// <summary>   Initializes this instance. </summary>
        void Initialize();

        /// <summary>   Replicates the given device. </summary>
        ///
        /// <param name="pDevice">  The device to replicate. </param>
        void Replicate( IDevice pDevice );
    }
}
