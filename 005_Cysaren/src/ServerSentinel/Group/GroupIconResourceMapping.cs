/*
 * Registers three bitmaps for each of four GroupIcon values with the inherited ResourceMapping
 * base, reading them from GroupIconResources when the constructor runs. Unlike the action-category
 * mapping, it sets no display name, only icons.
 */
namespace Cysaren.ServerSentinel.Group
{
    public class GroupIconResourceMapping : Jam.ResourceUtils.ResourceMapping<GroupIcon>
    {
        public GroupIconResourceMapping()
        {
            Member(GroupIcon.Client, configurator => {
                // Sizes go 16, 32, 48 for every member, the same order used for action categories.
                configurator.AddIcon(GroupIconResources.Image16_CLIENT);
                configurator.AddIcon(GroupIconResources.Image32_CLIENT);
                configurator.AddIcon(GroupIconResources.Image48_CLIENT);
            });
            Member(GroupIcon.Printer, configurator => {
                configurator.AddIcon(GroupIconResources.Image16_PRINTER);
                configurator.AddIcon(GroupIconResources.Image32_PRINTER);
                configurator.AddIcon(GroupIconResources.Image48_PRINTER);
            });
            Member(GroupIcon.Root, configurator => {
                configurator.AddIcon(GroupIconResources.Image16_ROOT);
                configurator.AddIcon(GroupIconResources.Image32_ROOT);
                configurator.AddIcon(GroupIconResources.Image48_ROOT);
            });
            Member(GroupIcon.Server, configurator => {
                configurator.AddIcon(GroupIconResources.Image16_SERVER);
                configurator.AddIcon(GroupIconResources.Image32_SERVER);
                configurator.AddIcon(GroupIconResources.Image48_SERVER);
            });
        }
    }
}
