namespace Cysaren.ServerSentinel.Actions
{
  using Jam.ResourceUtils;

  /// <summary>
  /// Defines resource information for the <see cref="ServiceOperation"/>.
  /// </summary>
  public class ServiceOperationResourceMapping : ResourceMapping<ServiceOperation>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceOperationResourceMapping"/> class.
    /// </summary>
    public ServiceOperationResourceMapping()
    {
      // Each enum member is registered once; a member without an entry gets no localized display
      // name.
      Member( ServiceOperation.Pause, _ => _.DisplayName = ServiceOperationResources.Pause_DisplayName );
      Member( ServiceOperation.Restart, _ => _.DisplayName = ServiceOperationResources.Restart_DisplayName );
      Member( ServiceOperation.Resume, _ => _.DisplayName = ServiceOperationResources.Resume_DisplayName );
      Member( ServiceOperation.Start, _ => _.DisplayName = ServiceOperationResources.Start_DisplayName );
      Member( ServiceOperation.Stop, _ => _.DisplayName = ServiceOperationResources.Stop_DisplayName );
    }
  }
}
