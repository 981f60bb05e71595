/*
 * Supplies the localized display name, description and 16, 32 and 48 pixel icons for
 * ShutdownAction, plus a display name and description for its Force and ShutdownOperation
 * properties, all read from ShutdownActionResources when the mapping is constructed.
 */
namespace Cysaren.ServerSentinel.Actions
{
  using Jam.ResourceUtils;

  /// <summary>
  /// Defines resource information for the <see cref="ShutdownAction"/>.
  /// </summary>
  public class ShutdownActionResourceMapping : ResourceMapping<ShutdownAction>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ShutdownActionResourceMapping"/> class.
    /// </summary>
    public ShutdownActionResourceMapping()
    {
      DisplayName   = ShutdownActionResources.Type_DisplayName;
      Description   = ShutdownActionResources.Type_Description;

      // One icon is registered for each of the three sizes.
      AddIcon( ShutdownActionResources.Type_Icon_16x );
      AddIcon( ShutdownActionResources.Type_Icon_32x );
      AddIcon( ShutdownActionResources.Type_Icon_48x );

      // These two members are the properties that ShutdownActionMetadata places in its shutdown
      // group.
      Member( x => x.Force, _ =>
                            {
                              _.DisplayName   = ShutdownActionResources.Property_Force_DisplayName;
                              _.Description   = ShutdownActionResources.Property_Force_Description;
                            } );

      Member( x => x.ShutdownOperation, _ =>
                                        {
                                          _.DisplayName   = ShutdownActionResources.Property_ShutdownOperation_DisplayName;
                                          _.Description   = ShutdownActionResources.Property_ShutdownOperation_Description;
                                        } );
    }
  }
}
