/*
 * Registers the localized display name, description and icons for the service-management action
 * type, plus display names and descriptions for its three editable members: ServiceName,
 * TypeOfOperation and HandleDependencies. All text and icons come from
 * WindowsServiceManagementActionResources, and all registration happens once in the constructor.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    public class WindowsServiceManagementActionResourceMapping : ResourceMapping<WindowsServiceManagementAction>
    {
        public WindowsServiceManagementActionResourceMapping()
        {
            this.DisplayName = WindowsServiceManagementActionResources.Type_DisplayName;
            // Icons are added in the order 32, 16, then 48 pixels, with the description set
            // between them.
            this.AddIcon(WindowsServiceManagementActionResources.Type_Icon_32x);
            this.AddIcon(WindowsServiceManagementActionResources.Type_Icon_16x);
            this.Description = WindowsServiceManagementActionResources.Type_Description;
            this.AddIcon(WindowsServiceManagementActionResources.Type_Icon_48x);
            this.Member(x => x.ServiceName, 
                       (x) =>
                                  {
                                      x.DisplayName = WindowsServiceManagementActionResources.Property_ServiceName_DisplayName;
                                      x.Description = WindowsServiceManagementActionResources.Property_ServiceName_Description;
                                  });
            this.Member(x => x.TypeOfOperation,
                       (x) =>
                                  {
                                      x.DisplayName = WindowsServiceManagementActionResources.Property_TypeOfOperation_DisplayName;
                                      x.Description = WindowsServiceManagementActionResources.Property_TypeOfOperation_Description;
                                  });

            // HandleDependencies is mapped here as its own member, even though the metadata nests
            // it under TypeOfOperation.
            this.Member(x => x.HandleDependencies,
                       (x) =>
                       {
                           x.DisplayName = WindowsServiceManagementActionResources.Property_HandleDependencies_DisplayName;
                           x.Description = WindowsServiceManagementActionResources.Property_HandleDependencies_Description;
                       });
        }
   }
}
