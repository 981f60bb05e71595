/*
 * Extends the device interface with a nullable serial number that can be read and assigned.
 */
namespace Cysaren.ServerSentinel.Device
{
    public interface IClewareDevice: Cysaren.ServerSentinel.Devices.IDevice 
    {
        #region Public Properties

        long? SerialNumber { get; set; }

        #endregion Public Properties
        
        
	}
}
