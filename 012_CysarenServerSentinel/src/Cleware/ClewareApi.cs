/*
 * Wraps the native Cleware USB library behind one process-wide object that finds the attached
 * devices, builds a typed object for each, and serves readings and switch commands for them. The
 * constructor opens the library, scans the devices into two maps keyed by serial number, and then
 * starts a WMI watcher whose events rescan the devices. The typed device objects call back into
 * the internal read and write methods. Each of those methods translates the serial number to the
 * library's current device index and holds a per-device lock around the native call. Dispose stops
 * the watcher before closing and releasing the native handle.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Properties;
using Microsoft.Win32.SafeHandles;
using static System.String;

namespace Cysaren.ServerSentinel.Cleware
{
    /// <summary>
    /// Singleton owning the native handle; all device access goes through the
    /// serial-number-to-index map, because a device's index can change after a rescan.
    /// </summary>
    public sealed class ClewareApi : IDisposable
    {
        #region Static

        private static readonly ILog log = LogManager.GetLogger(typeof(ClewareApi));

        /// <summary>
        /// With PublicationOnly, several threads racing on first access may each run the
        /// constructor, but only one instance is published. A constructor that throws is not
        /// cached, so the next access tries again.
        /// </summary>
        private static readonly Lazy<ClewareApi> instance = new Lazy<ClewareApi>(() => new ClewareApi(), LazyThreadSafetyMode.PublicationOnly);

        /// <summary>
        /// The first access does the full device scan and WMI setup, so it can block or throw
        /// ClewareException.
        /// </summary>
        public static ClewareApi Instance => instance.Value;

        #endregion

        #region Instance

        /// <summary>
        /// Holds the pointer returned by FCWInitObject. Zero and -1 count as invalid, so the
        /// runtime never calls ReleaseHandle for them.
        /// </summary>
        private class SafeApiHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// The parameterless constructor lets the interop marshaller create the wrapper when
            /// FCWInitObject returns.
            /// </summary>
            private SafeApiHandle() : base(true)
            {
            }

            /// <summary>
            /// Runs once when the handle is disposed or finalized, after Cleanup has already called
            /// FCWCloseCleware.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                // A zero pointer returns false, which the runtime treats as a failed release.
                if (handle != IntPtr.Zero)
                {
                    NativeMethods.FCWUnInitObject(handle);
                    handle = IntPtr.Zero;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// P/Invoke signatures for the native library, all stdcall. Most calls take the handle plus
        /// the zero-based device index from FCWOpenCleware.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// A relative path, resolved against the process's DLL search locations.
            /// </summary>
            private const string usbDllLibrary = @"libraries\usbaccess.dll";

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWCloseCleware(SafeApiHandle pHandle);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetDLLVersion();

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetSerialNumber(SafeApiHandle pHandle, int pDevice);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern DeviceType FCWGetUSBType(SafeApiHandle pHandle, int pDevice);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetVersion(SafeApiHandle pHandle, int pDevice);

            /// <summary>
            /// Passing SafeApiHandle instead of IntPtr on the other calls keeps the handle alive
            /// and referenced for the duration of each native call.
            /// </summary>
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern SafeApiHandle FCWInitObject();

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWIsAmpel(SafeApiHandle pHandle, int pDevice);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWIsAlarm(SafeApiHandle pHandle, int pDevice);

            /// <summary>
            /// Returns the number of devices found. The scan loop treats this value as the upper
            /// bound of the indices.
            /// </summary>
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWOpenCleware(SafeApiHandle pHandle);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWResetDevice(SafeApiHandle pHandle, int pDevice);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWRecover(SafeApiHandle pHandle, int pDevice);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWStartDevice(SafeApiHandle pHandle, int pDevice);

            /// <summary>
            /// Takes a raw IntPtr because it is only called from ReleaseHandle, where the
            /// SafeHandle is already being released.
            /// </summary>
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern void FCWUnInitObject(IntPtr pHandle);

            #region Device Specific

            // HumidityDevice
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern float FCWDGetHumidity(SafeApiHandle pHandle, int pDevice);

            /// <summary>
            /// Also declared here: variants with out parameters. The code below reads humidity and
            /// temperature through the float-returning FCWD calls instead.
            /// </summary>
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetHumidity(SafeApiHandle pHandle, int pDevice, out double pHumidityValue, out int pTime);

            // MultiSwitchDevice
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetMultiSwitch(SafeApiHandle pHandle, int pDevice, out int pState, out int pTime, int pChangeState);

            // SwitchDevice
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetSwitch(SafeApiHandle pHandle, int pDevice, int pSwitch);

            /// <summary>
            /// pSwitches receives the configuration value that the scan switches on; pChipType is
            /// read but not used.
            /// </summary>
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetSwitchConfig(SafeApiHandle pHandle, int pDevice, out int pSwitches, out int pChipType);

            // SwitchDevice / MultiSwitchDevice
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetSeqSwitch(SafeApiHandle pHandle, int pDevice, int pSwitch, int pSetting);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWSetSwitch(SafeApiHandle pHandle, int pDevice, int pSwitch, int pValue);

            // TemperatureDevice
            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern float FCWDGetTemperature(SafeApiHandle pHandle, int pDevice);

            [DllImport(usbDllLibrary, CallingConvention = CallingConvention.StdCall)]
            internal static extern int FCWGetTemperature(SafeApiHandle pHandle, int pDevice, out double pTemperature, out int pTime);

            #endregion
        }


        #region Cleware Implementation

        /// <summary>
        /// Created once in the constructor. Cleanup closes and disposes it, after which no other
        /// member checks it.
        /// </summary>
        private readonly SafeApiHandle handle;
        /// <summary>
        /// One lock object per serial number, kept for the life of the instance, so calls to the
        /// same device are serialized across threads.
        /// </summary>
        private readonly ConcurrentDictionary<long, object> deviceLocks = new ConcurrentDictionary<long, object>();
        /// <summary>
        /// Typed device objects by serial number. Unsupported device types are stored with a null
        /// value.
        /// </summary>
        private readonly IDictionary<long, ClewareDevice> devices;
        /// <summary>
        /// Serial number to the library's zero-based index from the latest scan. This includes
        /// unsupported devices and is refilled on every rescan.
        /// </summary>
        private readonly IDictionary<long, int> deviceIds = new Dictionary<long, int>();
        /// <summary>
        /// Stays -1 until the first scan; afterwards it holds the value returned by FCWOpenCleware.
        /// </summary>
        private int deviceCount = -1;
        private ManagementEventWatcher usbWatcher;

        /// <summary>
        /// The order matters: the handle must exist before the scan, and devices must be filled
        /// before the watcher can raise rescans against it.
        /// </summary>
        private ClewareApi()
        {
            handle = NativeMethods.FCWInitObject();

            devices = InitializeDevices();
            try
            {
                // Only NotImplementedException and PlatformNotSupportedException are handled; any
                // other WMI failure escapes the constructor.
                SetupUsbMonitoring();
            }
            catch (Exception pException) when (pException is NotImplementedException || pException is PlatformNotSupportedException)
            {
                // No WMI here (Mono): the devices found above stay, and devices plugged in later are
                // only seen after a restart.
                log.Warn("USB device monitoring (WMI) is not available; Cleware devices are scanned only at start.", pException);
            }
        }

        /// <summary>
        /// Opens the library, rebuilds deviceIds, and returns a fresh dictionary of new device
        /// objects. A duplicate serial number makes the Add calls throw ArgumentException.
        /// </summary>
        private IDictionary<long, ClewareDevice> InitializeDevices()
        {
            // A count of zero or less skips the loop and yields an empty dictionary.
            deviceCount = NativeMethods.FCWOpenCleware(handle);
            // Cleared here so that stale indices from a previous scan never survive a rescan.
            deviceIds.Clear();

            int result;
            int state;
            int chipType;

            var deviceDictionary = new Dictionary<long, ClewareDevice>();
            for (var device = 0; device < deviceCount; ++device)
            {
                // The serial number is an int widened to long for the dictionary keys.
                int serialNumber = NativeMethods.FCWGetSerialNumber(handle, device);
                int version = NativeMethods.FCWGetVersion(handle, device);
                var deviceType = NativeMethods.FCWGetUSBType(handle, device);

                ClewareDevice deviceInstance = null;
                // Recorded before type detection, so even unsupported devices pass
                // ThrowIfMissingDevice.
                deviceIds.Add(serialNumber, device);

                #region Create instances of USB devices

                // Chooses the wrapper class from the reported USB type. Switch and contact types
                // need extra queries to pick the subtype.
                if (deviceType == DeviceType.TemperatureDevice)
                {
                    deviceInstance = new TemperatureDevice(serialNumber, version);
                }
                else if (deviceType == DeviceType.HumidityDevice1)
                {
                    deviceInstance = new HumidityDevice(serialNumber, version);
                }
                else if (deviceType == DeviceType.SwitchDevice1)
                {
                    // A positive answer from FCWIsAmpel wins over FCWIsAlarm, which in turn wins
                    // over the switch configuration.
                    if (NativeMethods.FCWIsAmpel(handle, device) > 0)
                    {
                        deviceInstance = new SignalLightDevice(serialNumber, version);
                    }
                    else if (NativeMethods.FCWIsAlarm(handle, device) > 0)
                    {
                        deviceInstance = new AlarmDevice(serialNumber, version);
                    }
                    else
                    {
                        // A result of 0 aborts the whole scan with an exception, not just this
                        // device.
                        result = NativeMethods.FCWGetSwitchConfig(handle, device, out state, out chipType);

                        if (result == 0)
                        {
                            throw new ClewareException(Format(CultureInfo.InvariantCulture, "Error getting switch configuration from device. (result code = {0})", result));
                        }

                        // Configuration 1 becomes SwitchDevice and 3 becomes MultiSwitchDevice.
                        // Any other value leaves deviceInstance null.
                        switch (state)
                        {
                            case 1:
                                deviceInstance = new SwitchDevice(serialNumber, version);

                                break;

                            case 3:
                                deviceInstance = new MultiSwitchDevice(serialNumber, version);

                                break;
                        }
                    }
                }
                else if (deviceType == DeviceType.ContactDevice00)
                {
                    // Contact devices report a single base type, so the configuration value
                    // selects the actual variant.
                    result = NativeMethods.FCWGetSwitchConfig(handle, device, out state, out chipType);

                    if (result == 0)
                    {
                        throw new ClewareException(Format(CultureInfo.InvariantCulture, "Error getting switch configuration from device. (result code = {0})", result));
                    }

                    // Shifts the enum by the configuration value minus one. For example, state 1
                    // leaves ContactDevice00, while state n moves n-1 values along the enum.
                    deviceType = deviceType + (state - 1);

                    // Only the two mapped results create an object; any other shifted value is
                    // logged and stored as null.
                    switch (deviceType)
                    {
                        case DeviceType.ContactDevice00:
                            deviceInstance = new ContactDevice(serialNumber, version);
                            break;
                        case DeviceType.ContactDevice15:
                            deviceInstance = new IO16Device(serialNumber, version);
                            break;
                        default:
                            log.WarnFormat("Ignored not supported device type '{0}'.", deviceType);
                            break;
                    }
                }

                else
                {
                    log.WarnFormat("Ignored not supported device type '{0}'.", deviceType);
                }

                #endregion

                // Added even when deviceInstance is null, so the serial number stays known.
                deviceDictionary.Add(serialNumber, deviceInstance);
            }

            return deviceDictionary;
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Set once by Cleanup and never reset.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// There is no finalizer, so only this call closes the library. The handle's own finalizer
        /// still runs ReleaseHandle.
        /// </summary>
        public void Dispose()
        {
            Cleanup(true);
        }

        #endregion

        /// <summary>
        /// Looks up the object by serial number. It throws when the serial number is unknown or
        /// when the stored object is not a T; a subclass of T is accepted.
        /// </summary>
        public T GetDevice<T>(long pSerialNumber) where T : ClewareDevice
        {
            ClewareDevice existingDevice;
            if (!devices.TryGetValue(pSerialNumber, out existingDevice))
            {
                throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_DEVICE_NOT_FOUND.FormatString(pSerialNumber));
            }

            // The as cast returns null for a wrong type, which selects the mismatch exception
            // below.
            var device = existingDevice as T;

            if (device == null)
            {
                throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_DEVICE_TYPES_MISMATCH.FormatString(pSerialNumber, existingDevice.GetType().Name, typeof(T).Name));
            }

            return device;
        }

        /// <summary>
        /// Deferred query over the live dictionary, so results reflect changes made by a rescan
        /// during enumeration. OfType also skips the null entries.
        /// </summary>
        public IEnumerable<T> GetDevices<T>() where T : ClewareDevice
        {
            return devices.Values.OfType<T>();
        }

        #region Device Specific

        #region Private Helpers

        /// <summary>
        /// Checks deviceIds rather than devices, so it reflects the latest scan even for devices
        /// without an object.
        /// </summary>
        private void ThrowIfMissingDevice(long deviceSerialNumber)
        {
            if (!deviceIds.ContainsKey(deviceSerialNumber))
            {
                throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_DEVICE_NOT_FOUND.FormatString(deviceSerialNumber));
            }
        }

        /// <summary>
        /// Returns the same lock object for a serial number on every call. Under a race, GetOrAdd
        /// may run the factory twice, but only one object is stored and returned.
        /// </summary>
        private object GetDeviceStateLock(long deviceSerialNumber)
        {
            return deviceLocks.GetOrAdd(deviceSerialNumber, serialNumber => new object());
        }

        #endregion

        /// <summary>
        /// Reads the float humidity, widens it to double, and throws on the library's error range.
        /// </summary>
        internal double GetHumidityValue(HumidityDevice device)
        {
            ThrowIfMissingDevice(device.SerialNumber);

            int deviceId = deviceIds[device.SerialNumber];

            var deviceStateLock = GetDeviceStateLock(device.SerialNumber);
            var lockAcquired = false;

            double result;
            try
            {
                // The ref overload sets lockAcquired only once the lock is held, so the finally
                // block never exits a lock it did not take.
                Monitor.Enter(deviceStateLock, ref lockAcquired);
                var temperature = NativeMethods.FCWDGetHumidity(handle, deviceId);
                // Any reading of -200 or below is treated as no value, for example -200.0.
                if (temperature <= -200)
                {
                    throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_TEMPERATURE_UNAVAILABLE);
                }
                result = temperature;
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(deviceStateLock);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one channel; -1 means failure, and every other return is cast directly to
        /// SwitchState without a range check.
        /// </summary>
        internal SwitchState GetSwitchState(SwitchDeviceBase device, SwitchId switchId)
        {
            ThrowIfMissingDevice(device.SerialNumber);

            int deviceId = deviceIds[device.SerialNumber];

            var deviceStateLock = GetDeviceStateLock(device.SerialNumber);
            var lockAcquired = false;

            SwitchState result;
            try
            {
                Monitor.Enter(deviceStateLock, ref lockAcquired);
                var state = NativeMethods.FCWGetSwitch(handle, deviceId, (int)switchId);

                // Only -1 is treated as an error; for example, 0 or 1 are passed through as
                // SwitchState values.
                switch (state)
                {
                    case -1:
                        throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_TEMPERATURE_UNAVAILABLE);
                    default:
                        result = (SwitchState)state;
                        break;
                }
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(deviceStateLock);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes one channel under the device lock; the native call returns 0 on failure.
        /// </summary>
        internal void SetSwitchState(SwitchDeviceBase device, SwitchId switchId, SwitchState state)
        {
            ThrowIfMissingDevice(device.SerialNumber);

            int deviceId = deviceIds[device.SerialNumber];

            var deviceStateLock = GetDeviceStateLock(device.SerialNumber);
            var lockAcquired = false;

            try
            {
                Monitor.Enter(deviceStateLock, ref lockAcquired);
                var result = NativeMethods.FCWSetSwitch(handle, deviceId, (int)switchId, (int)state);

                // A zero result throws while the lock is still held; the finally block then
                // releases it.
                if (result == 0)
                {
                    throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_COMMAND_FAILED);
                }
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(deviceStateLock);
                }
            }
        }

        /// <summary>
        /// Returns a 16-bit map of the channel states read in one native call.
        /// </summary>
        internal BitArray GetSwitchStates(SwitchDeviceBase device)
        {
            ThrowIfMissingDevice(device.SerialNumber);

            int deviceId = deviceIds[device.SerialNumber];

            var deviceStateLock = GetDeviceStateLock(device.SerialNumber);
            var lockAcquired = false;

            BitArray bits;
            try
            {
                Monitor.Enter(deviceStateLock, ref lockAcquired);
                int t;
                int sw;
                // Passing 0 as pChangeState asks only for a read. The second out argument, sw, is
                // the value turned into bits below.
                var state = NativeMethods.FCWGetMultiSwitch(handle, deviceId, out t, out sw, 0);

                switch (state)
                {
                    case -1:
                        throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_TEMPERATURE_UNAVAILABLE);
                    default:
                        // Only the two low-order bytes are kept. On a little-endian machine, sw
                        // 0x0105 gives bytes 0x05 and 0x01, which set bits 0, 2 and 8.
                        var bytes = BitConverter.GetBytes(sw);
                        // BitArray takes the least significant bit of each byte first, so bit i
                        // corresponds to channel i.
                        bits = new BitArray(new[] { bytes[0], bytes[1] });
                        break;
                }
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(deviceStateLock);
                }
            }

            return bits;
        }

        /// <summary>
        /// Same pattern as the humidity read: lock, read the float, reject -200 or below, and widen
        /// to double.
        /// </summary>
        internal double GetTemperatureValue(TemperatureDevice device)
        {
            ThrowIfMissingDevice(device.SerialNumber);

            int deviceId = deviceIds[device.SerialNumber];

            var deviceStateLock = GetDeviceStateLock(device.SerialNumber);
            var lockAcquired = false;

            double result;
            try
            {
                Monitor.Enter(deviceStateLock, ref lockAcquired);
                var temperature = NativeMethods.FCWDGetTemperature(handle, deviceId);
                if (temperature <= -200)
                {
                    throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_TEMPERATURE_UNAVAILABLE);
                }
                result = temperature;
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(deviceStateLock);
                }
            }

            return result;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Idempotent through IsDisposed. With disposing false, it only sets the flag.
        /// </summary>
        private void Cleanup(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                // The watcher is stopped first, so a USB event cannot trigger a rescan against a
                // handle that is being closed.
                if (usbWatcher != null)
                {
                    usbWatcher.Dispose();
                    usbWatcher = null;
                }
                // FCWCloseCleware must run before Dispose, because Dispose ends in
                // FCWUnInitObject, after which the handle is unusable.
                if ((handle != null) && !handle.IsInvalid)
                {
                    NativeMethods.FCWCloseCleware(handle);
                    handle.Dispose();
                }
            }

            IsDisposed = true;
        }

        #endregion

        #region USB Detection

        /// <summary>
        /// Raised on a WMI thread for any matching plug, unplug or change event, and rescans
        /// everything.
        /// </summary>
        private void OnUsbActivityDetected(object pSender, EventArrivedEventArgs pEventArgs)
        {
            RescanDevices();
        }

        /// <summary>
        /// Merges a fresh scan into the long-lived devices dictionary, so existing references stay
        /// valid for serial numbers that are still present.
        /// </summary>
        private void RescanDevices()
        {
            // Retrieve changes.
            IDictionary<long, ClewareDevice> changedDevices = InitializeDevices();

            // Prune old devices.
            devices.Remove(e => !changedDevices.ContainsKey(e.Key));

            // Add new devices.
            foreach (var device in changedDevices.Except(devices))
            {
                // Adds the scanned pairs that Except, comparing whole key-value pairs with default
                // equality, did not find in devices.
                devices.Add(device);
            }
        }

        /// <summary>
        /// Subscribes to WMI Plug and Play events for HID devices whose ID matches the vendor
        /// pattern in the query. It is called once from the constructor.
        /// </summary>
        private void SetupUsbMonitoring()
        {
            const string scope = @"root\CIMV2";

            // Unrestricted permission production.
            var options = new ConnectionOptions { EnablePrivileges = true };
            // EnablePrivileges turns on the caller's privileges for this WMI connection.
            var managementScope = new ManagementScope(scope, options);

            // The value is used as the WITHIN polling period, so changes are noticed up to about
            // three seconds late. __InstanceOperationEvent covers creation, deletion and
            // modification alike.
            const int interval = 3; // interval in seconds.

            // Constructing the query.
            var query = new WqlEventQuery
            {
                EventClassName = @"__InstanceOperationEvent",
                Condition = @"TargetInstance ISA 'Win32_PnPEntity' AND TargetInstance.PNPDeviceID LIKE 'HID\\VID_0D50%'",         // Check for Vender ID
                WithinInterval = new TimeSpan(0, 0, interval),
            };

            // Subscribing to event.
            usbWatcher = new ManagementEventWatcher(managementScope, query);
            // The handler is attached before Start, so no event can be missed between the two
            // calls.
            usbWatcher.EventArrived += OnUsbActivityDetected;
            // Start begins the asynchronous subscription; a failure here propagates to the
            // constructor's catch.
            usbWatcher.Start();
        }

        #endregion

        #endregion

        #endregion
    }
}
