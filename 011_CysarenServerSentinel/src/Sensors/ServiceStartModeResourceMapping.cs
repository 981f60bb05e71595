/*
 * Gives each ServiceStartMode value a localized display name from ServiceStartModeResources,
 * registered one value at a time through the ResourceMapping base.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;

    public class ServiceStartModeResourceMapping
        : ResourceMapping<ServiceStartMode>
    {
        public ServiceStartModeResourceMapping()
        {
            // Every enum value needs its own Member call, and a value with no call here gets no
            // display name from this mapping.
            this.Member(ServiceStartMode.Auto, x => x.DisplayName = ServiceStartModeResources.Auto_DisplayName);
            this.Member(ServiceStartMode.AutoDelay, x => x.DisplayName = ServiceStartModeResources.AutoDelay_DisplayName);
            this.Member(ServiceStartMode.Disabled, x => x.DisplayName = ServiceStartModeResources.Disabled_DisplayName);
            this.Member(ServiceStartMode.Manual, x => x.DisplayName = ServiceStartModeResources.Manual_DisplayName);
            this.Member(ServiceStartMode.Unknown, x => x.DisplayName = ServiceStartModeResources.Unknown_DisplayName);
        }
    }
}
