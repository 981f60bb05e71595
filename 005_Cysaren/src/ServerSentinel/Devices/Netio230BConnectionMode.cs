/*
 * Connection transport for the device: Tcp, Http or None; Tcp is 0 and so the default.
 */
namespace Cysaren.ServerSentinel.Devices
{
    public enum Netio230BConnectionMode
    {
        Tcp,
        Http,
        None
    }
}
