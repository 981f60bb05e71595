namespace Cysaren.ServerSentinel.Actions
{
  using System;
  using System.Globalization;

  using DataModel.Attributes;

  // ReSharper disable UseStringInterpolation

  /// <summary>
  /// What <see cref="WindowsServiceManagementAction"/> does with a service; stored by <see cref="OperationTypeType"/>.
  /// </summary>
  public enum ServiceOperation
  {
    Start,
    Stop,
    Pause,
    Resume,
    Restart
  }

  /// <summary>
  /// Extension methods for the enum type <see cref="ServiceOperation"/>.
  /// </summary>
  public static class ServiceOperationExtensions
  {
    private const string WmiMethodStartService  = "StartService";
    private const string WmiMethodStopService   = "StopService";
    private const string WmiMethodResumeService = "ResumeService";
    private const string WmiMethodPauseService  = "PauseService";
    private const string WmiStateRunning        = "Running";
    private const string WmiStateStopped        = "Stopped";
    private const string WmiStatePaused         = "Paused";

    /// <summary>
    /// Gets the corresponding WMI method name for the current service operation.
    /// </summary>
    /// <param name="pServiceOperation">Operation mode.</param>
    /// <returns>Corresponding WMI method.</returns>
    public static string ToWmiMethod( this ServiceOperation pServiceOperation )
    {
      // Restart has no WMI method of its own; it maps to StopService, and the start half is left
      // to the caller.
      switch ( pServiceOperation )
      {
        case ServiceOperation.Start:
          return WmiMethodStartService;
        // Stop and Restart share this case, so changing it changes both.
        case ServiceOperation.Stop:
        case ServiceOperation.Restart:
          return WmiMethodStopService;
        case ServiceOperation.Resume:
          return WmiMethodResumeService;
        case ServiceOperation.Pause:
          return WmiMethodPauseService;

        default:
          throw new ArgumentException( string.Format( CultureInfo.CurrentCulture, "Unknown value '{0}' for enum ServiceOperation.", pServiceOperation ),
                                       "pServiceOperation" );
      }
    }

    /// <summary>
    /// Gets the corresponding target wmi state for the current operation mode.
    /// </summary>
    /// <param name="pServiceOperation">Operation mode.</param>
    /// <returns>Expected target state.</returns>
    public static string ToTargetWmiState( this ServiceOperation pServiceOperation )
    {
      // Read with ToWmiMethod: for Restart the method only stops the service, yet the target state
      // is Running.
      switch ( pServiceOperation )
      {
        // Start, Resume and Restart all end in the same target state.
        case ServiceOperation.Start:
        case ServiceOperation.Resume:
        case ServiceOperation.Restart:
          return WmiStateRunning;
        case ServiceOperation.Stop:
          return WmiStateStopped;
        case ServiceOperation.Pause:
          return WmiStatePaused;

        // A new enum member needs a case in both switches here, or these methods throw
        // ArgumentException.
        default:
          throw new ArgumentException( string.Format( CultureInfo.CurrentCulture, "Unknown value '{0}' for enum ServiceOperation.", pServiceOperation ), "pServiceOperation" );
      }
    }
  }
}
