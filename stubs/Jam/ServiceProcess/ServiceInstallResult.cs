// Stand-in for the maker's framework, Jam.ServiceProcess.ServiceInstallResult.

namespace Jam.ServiceProcess
{
	/// <summary>
	/// The outcome of <see cref="Service.HandleServiceExeParams"/>.
	/// </summary>
	public enum ServiceInstallResult
	{
		/// <summary>
		/// No switch was given: the exe runs the service.
		/// </summary>
		StartService,

		/// <summary>
		/// A switch was handled; the exe ends without running the service.
		/// </summary>
		DoNotStart,

		/// <summary>
		/// The service could not be started.
		/// </summary>
		ErrorStart,

		/// <summary>
		/// The service could not be installed or uninstalled.
		/// </summary>
		ErrorInstallService
	}
}
