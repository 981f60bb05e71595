// Stand-in for the maker's framework, Jam.Win32Wrapper.ServiceControlManager: the Windows service control
// manager of a computer (advapi32), opened to read how a service starts. It calls advapi32 and so works
// on Windows only; elsewhere Connect throws (there is no service control manager to ask).
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// Access rights to the service control manager (the SC_MANAGER_* rights).
	/// </summary>
	[Flags]
	public enum ServiceControlManagerAccess
	{
		/// <summary>Connect to the service control manager (SC_MANAGER_CONNECT).</summary>
		Connect = 0x0001,

		/// <summary>Enumerate the services (SC_MANAGER_ENUMERATE_SERVICE).</summary>
		EnumerateService = 0x0004,
	}

	/// <summary>
	/// Access rights to a service (the SERVICE_* rights).
	/// </summary>
	[Flags]
	public enum ServiceAccess
	{
		/// <summary>Read the configuration of the service (SERVICE_QUERY_CONFIG).</summary>
		QueryConfig = 0x0001,

		/// <summary>Read the status of the service (SERVICE_QUERY_STATUS).</summary>
		QueryStatus = 0x0004,
	}

	/// <summary>
	/// An open connection to the service control manager of a computer.
	/// </summary>
	public sealed class ServiceControlManager : IDisposable
	{
		#region Fields

		private IntPtr mHandle;

		#endregion

		#region Construction

		private ServiceControlManager(IntPtr pHandle)
		{
			mHandle = pHandle;
		}

		/// <summary>
		/// Opens the service control manager of <paramref name="pMachineName"/> (null or empty: this computer).
		/// </summary>
		/// <exception cref="Win32Exception">The service control manager cannot be opened.</exception>
		/// <exception cref="PlatformNotSupportedException">The system is not Windows.</exception>
		public static ServiceControlManager Connect(string pMachineName, ServiceControlManagerAccess pAccess)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				throw new PlatformNotSupportedException("The Windows service control manager is not available on this system.");
			IntPtr lHandle = ServiceControlNativeMethods.OpenSCManager(string.IsNullOrEmpty(pMachineName) ? null : pMachineName, null, (int)pAccess);
			if (lHandle == IntPtr.Zero)
				throw new Win32Exception(Marshal.GetLastWin32Error());
			return new ServiceControlManager(lHandle);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens the service <paramref name="pServiceName"/>; its configuration is read as well, so
		/// <see cref="ServiceAccess.QueryConfig"/> is always asked for.
		/// </summary>
		/// <exception cref="Win32Exception">The service cannot be opened (for example it does not exist).</exception>
		public ServiceHandle OpenService(string pServiceName, ServiceAccess pAccess)
		{
			if (mHandle == IntPtr.Zero)
				throw new ObjectDisposedException(nameof(ServiceControlManager));
			IntPtr lHandle = ServiceControlNativeMethods.OpenService(mHandle, pServiceName, (int)(pAccess | ServiceAccess.QueryConfig));
			if (lHandle == IntPtr.Zero)
				throw new Win32Exception(Marshal.GetLastWin32Error());
			return new ServiceHandle(lHandle);
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Dispose()
		{
			if (mHandle != IntPtr.Zero)
			{
				ServiceControlNativeMethods.CloseServiceHandle(mHandle);
				mHandle = IntPtr.Zero;
			}
		}

		#endregion
	}

	/// <summary>
	/// An open service of a <see cref="ServiceControlManager"/>.
	/// </summary>
	public sealed class ServiceHandle : IDisposable
	{
		#region Fields

		private IntPtr mHandle;

		#endregion

		#region Construction

		internal ServiceHandle(IntPtr pHandle)
		{
			mHandle = pHandle;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets how the service is started (the start type of its configuration).
		/// </summary>
		/// <exception cref="Win32Exception">The configuration cannot be read.</exception>
		public ServiceStartMode StartMode
		{
			get
			{
				if (mHandle == IntPtr.Zero)
					throw new ObjectDisposedException(nameof(ServiceHandle));
				int lNeeded;
				ServiceControlNativeMethods.QueryServiceConfig(mHandle, IntPtr.Zero, 0, out lNeeded);
				if (lNeeded <= 0)
					throw new Win32Exception(Marshal.GetLastWin32Error());
				IntPtr lBuffer = Marshal.AllocHGlobal(lNeeded);
				try
				{
					if (!ServiceControlNativeMethods.QueryServiceConfig(mHandle, lBuffer, lNeeded, out lNeeded))
						throw new Win32Exception(Marshal.GetLastWin32Error());
					// QUERY_SERVICE_CONFIG: dwServiceType, then dwStartType (SERVICE_BOOT_START 0 ... SERVICE_DISABLED 4,
					// the values of ServiceStartMode).
					return (ServiceStartMode)Marshal.ReadInt32(lBuffer, 4);
				}
				finally
				{
					Marshal.FreeHGlobal(lBuffer);
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Closes the service.
		/// </summary>
		public void Dispose()
		{
			if (mHandle != IntPtr.Zero)
			{
				ServiceControlNativeMethods.CloseServiceHandle(mHandle);
				mHandle = IntPtr.Zero;
			}
		}

		#endregion
	}

	internal static class ServiceControlNativeMethods
	{
		[DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, int dwDesiredAccess);

		[DllImport("advapi32.dll", EntryPoint = "OpenServiceW", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, int dwDesiredAccess);

		[DllImport("advapi32.dll", EntryPoint = "QueryServiceConfigW", CharSet = CharSet.Unicode, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool QueryServiceConfig(IntPtr hService, IntPtr lpServiceConfig, int cbBufSize, out int pcbBytesNeeded);

		[DllImport("advapi32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CloseServiceHandle(IntPtr hSCObject);
	}
}
