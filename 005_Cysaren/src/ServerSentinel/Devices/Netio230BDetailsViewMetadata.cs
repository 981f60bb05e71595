/*
 * Builds the details view for one Netio230B. It lists the connection properties, four socket
 * values and a Refresh action. The four values are filled by asking the device for the status of
 * ports 1 to 4. The first read starts in the background from the constructor, and later reads come
 * from the Refresh action.
 */
using Cysaren.ServerSentinel.Metadata;
using System;
using Cysaren.ServerSentinel.Net;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Type Netio230BDetailsViewMetadata
    /// </summary>
    [HardwareControllerMetadata]
    public class Netio230BDetailsViewMetadata : ControlClassMetadata<Netio230B>
    {
        /// <summary>
        /// Value handles returned by Value() in the constructor. UpdateValues writes each socket's
        /// port status into them by passing them to ReadValue.
        /// </summary>
        private readonly IValueMetadata socket1;
        private readonly IValueMetadata socket2;
        private readonly IValueMetadata socket3;
        private readonly IValueMetadata socket4;

        /// <summary>
        /// Create Metadata Netio230BDetailsViewMetadata
        /// </summary>
        /// <param name="pDisplayedDevice">Option object to access a current Controller. Can be NULL</param>
        public Netio230BDetailsViewMetadata(Netio230B pDisplayedDevice) : base(pDisplayedDevice)
        {
            Property(edit => edit.Host, null);
            Property(edit => edit.Port, null);
            Property(edit => edit.Credential, null);
            Property(edit => edit.ConnectionMode, null);
            socket1 = Value(Netio230BResources.Value_Socket1_DisplayName);
            socket2 = Value(Netio230BResources.Value_Socket2_DisplayName);
            socket3 = Value(Netio230BResources.Value_Socket3_DisplayName);
            socket4 = Value(Netio230BResources.Value_Socket4_DisplayName);
            Action(Netio230BResources.Action_Refresh_DisplayName, UpdateCommand);
            // Task.Run sends the first four port reads to the thread pool, so the constructor
            // returns without waiting on the device; this first read passes false for
            // pWithLoopback.
            Task.Run(() => UpdateValues(false));
        }

        /// <summary>
        /// Socket N reads GetPortStatus(N), so socket1 maps to port 1 and socket4 to port 4. The
        /// same pWithLoopback flag goes to all four reads.
        /// </summary>
        private void UpdateValues(bool pWithLoopback = true)
        {
            ReadValue(socket1, () => EditObject.GetPortStatus(1), pWithLoopback);
            ReadValue(socket2, () => EditObject.GetPortStatus(2), pWithLoopback);
            ReadValue(socket3, () => EditObject.GetPortStatus(3), pWithLoopback);
            ReadValue(socket4, () => EditObject.GetPortStatus(4), pWithLoopback);
        }

        /// <summary>
        /// The Refresh action calls UpdateValues with its default, so manual refreshes pass true
        /// for pWithLoopback, unlike the first read.
        /// </summary>
        private void UpdateCommand()
        {
            UpdateValues();
        }
    }
}
