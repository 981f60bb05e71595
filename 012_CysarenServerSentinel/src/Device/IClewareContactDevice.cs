namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A Cleware device with contacts that a contact sensor can read.
    /// </summary>
    public interface IClewareContactDevice : IClewareDevice
    {
    }
}
