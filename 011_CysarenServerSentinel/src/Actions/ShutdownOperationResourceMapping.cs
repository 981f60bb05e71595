namespace Cysaren.ServerSentinel.Actions
{
  using Jam.ResourceUtils;

  /// <summary>
  /// Defines resource information for the <see cref="ShutdownOperation"/>.
  /// </summary>
  public class ShutdownOperationResourceMapping : ResourceMapping<ShutdownOperation>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ShutdownOperationResourceMapping"/> class.
    /// </summary>
    public ShutdownOperationResourceMapping()
    {
      // Covers the four shutdown operations; a new one needs an entry here and a resource string.
      Member( ShutdownOperation.LogOff, _ => _.DisplayName = ShutdownOperationResources.LogOff_DisplayName );
      Member( ShutdownOperation.PowerOff, _ => _.DisplayName = ShutdownOperationResources.PowerOff_DisplayName );
      Member( ShutdownOperation.Reboot, _ => _.DisplayName = ShutdownOperationResources.Reboot_DisplayName );
      Member( ShutdownOperation.Shutdown, _ => _.DisplayName = ShutdownOperationResources.Shutdown_DisplayName );
    }
  }
}
