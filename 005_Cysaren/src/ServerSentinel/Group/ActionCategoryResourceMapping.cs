/*
 * Registers, for five ActionCategory values, a display name and three bitmaps with the inherited
 * ResourceMapping base, taking each value from the ActionCategoryResources properties. All
 * registration happens in the constructor, so every resource is read once for each mapping
 * instance, at the moment it is built.
 */
namespace Cysaren.ServerSentinel.Group
{
    public class ActionCategoryResourceMapping : Jam.ResourceUtils.ResourceMapping<ActionCategory>
    {
        /// <summary>
        /// Each resource property looks up ActionCategoryResources' ResourceManager when it is
        /// accessed, passing that class's static Culture. The display names handed over here are
        /// therefore the ones resolved for whatever Culture is set before this constructor runs.
        /// </summary>
        public ActionCategoryResourceMapping()
        {
            Member(ActionCategory.Hardware, configurator => {
                // Icons are added smallest first: 16, then 32, then 48. Every category below keeps
                // that same order.
                configurator.DisplayName = ActionCategoryResources.DisplayName_Hardware;
                configurator.AddIcon(ActionCategoryResources.Image16_Hardware);
                configurator.AddIcon(ActionCategoryResources.Image32_Hardware);
                configurator.AddIcon(ActionCategoryResources.Image48_Hardware);
            });
            Member(ActionCategory.Internal, configurator => {
                configurator.DisplayName = ActionCategoryResources.DisplayName_Internal;
                configurator.AddIcon(ActionCategoryResources.Image16_Internal);
                configurator.AddIcon(ActionCategoryResources.Image32_Internal);
                configurator.AddIcon(ActionCategoryResources.Image48_Internal);
            });
            Member(ActionCategory.Network, configurator => {
                configurator.DisplayName = ActionCategoryResources.DisplayName_Network;
                configurator.AddIcon(ActionCategoryResources.Image16_Network);
                configurator.AddIcon(ActionCategoryResources.Image32_Network);
                configurator.AddIcon(ActionCategoryResources.Image48_Network);
            });
            Member(ActionCategory.Notification, configurator => {
                configurator.DisplayName = ActionCategoryResources.DisplayName_Notification;
                configurator.AddIcon(ActionCategoryResources.Image16_Notification);
                configurator.AddIcon(ActionCategoryResources.Image32_Notification);
                configurator.AddIcon(ActionCategoryResources.Image48_Notification);
            });
            Member(ActionCategory.OperatingSystem, configurator => {
                configurator.DisplayName = ActionCategoryResources.DisplayName_OperatingSystem;
                configurator.AddIcon(ActionCategoryResources.Image16_OperatingSystem);
                configurator.AddIcon(ActionCategoryResources.Image32_OperatingSystem);
                configurator.AddIcon(ActionCategoryResources.Image48_OperatingSystem);
            });
        }
    }
}
