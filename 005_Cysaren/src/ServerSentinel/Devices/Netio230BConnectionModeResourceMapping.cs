/*
 * Gives each Netio230BConnectionMode value, Http and Tcp, a display name taken from
 * Netio230BConnectionModeResources, for use wherever the mode is shown.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Resource mapping Netio230BConnectionMode.
    /// </summary>
    public class Netio230BConnectionModeResourceMapping : ResourceMapping<Netio230BConnectionMode>
    {
        /// <summary>
        /// Create new resource mapping Netio230BConnectionMode.
        /// </summary>
        public Netio230BConnectionModeResourceMapping()
        {
            // Each enum member gets its own configurator callback, so a value added to the enum
            // shows no resource name until it is given a Member entry here.
            Member(Netio230BConnectionMode.Http, configurator =>
            {
                configurator.DisplayName = Netio230BConnectionModeResources.Http;
            });
            Member(Netio230BConnectionMode.Tcp, configurator =>
            {
                configurator.DisplayName = Netio230BConnectionModeResources.Tcp;
            });
        }
    }
}
