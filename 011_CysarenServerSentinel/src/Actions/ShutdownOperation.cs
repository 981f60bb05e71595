namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// What <see cref="ShutdownAction"/> does. The values are the Win32Shutdown flags
	/// (<see cref="Cysaren.ServerSentinel.Management.CIMV2.ShutdownFlags"/>), which the action passes on as they are.
	/// </summary>
	public enum ShutdownOperation
	{
		LogOff = 0,
		Shutdown = 1,
		Reboot = 2,
		PowerOff = 8
	}
}
