namespace Cysaren.ServerSentinel.Actions
{
  using Metadata;

  /// <summary>
  /// Definitions for editor and other presentations of the <see cref="ShutdownAction"/> type.
  /// </summary>
  public class ShutdownActionMetadata : ActionWmiMetadata<ShutdownAction>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ShutdownActionMetadata"/> class.
    /// </summary>
    /// <param name="pTargetObject">The target object.</param>
    public ShutdownActionMetadata( ShutdownAction pTargetObject ) : base( pTargetObject )
    {
      // Both properties are placed under one editor group, whose title comes from the resource
      // string.
      Group( ShutdownActionResources.Group_Shutdown,
             _ =>
             {
               // Properties show in the order they are listed here.
               _.Property( y => y.ShutdownOperation );
               _.Property( y => y.Force );
             } );
    }
  }
}
