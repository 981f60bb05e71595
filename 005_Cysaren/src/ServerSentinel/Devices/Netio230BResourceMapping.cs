/*
 * Supplies the resource texts and icons for Netio230B. This covers the type's display name,
 * description and three icons, plus a display name and description for each of the four edited
 * properties. The properties are connection mode, credential, host and port. Netio230BMetadata and
 * Netio230BDetailsViewMetadata show those same four properties.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Resource mapping Netio230B.
    /// </summary>
    public class Netio230BResourceMapping : ResourceMapping<Netio230B>
    {
        /// <summary>
        /// Create new resource mapping Netio230B.
        /// </summary>
        public Netio230BResourceMapping()
        {
            DisplayName = Netio230BResources.Type_DisplayName;
            Description = Netio230BResources.Type_Description;
            // Three icon resources are registered in turn, each with its own AddIcon call.
            AddIcon(Netio230BResources.Type_Icon_16x);
            AddIcon(Netio230BResources.Type_Icon_32x);
            AddIcon(Netio230BResources.Type_Icon_48x);
            // Each member's configurator sets a display name and a description from the matching
            // Property_ resources. A member edited elsewhere but missing here would get neither.
            Member(config => config.ConnectionMode, configurator =>
            {
                configurator.DisplayName = Netio230BResources.Property_ConnectionMode_DisplayName;
                configurator.Description = Netio230BResources.Property_ConnectionMode_Description;
            });
            Member(config => config.Credential, configurator =>
            {
                configurator.DisplayName = Netio230BResources.Property_Credential_DisplayName;
                configurator.Description = Netio230BResources.Property_Credential_Description;
            });
            Member(config => config.Host, configurator =>
            {
                configurator.DisplayName = Netio230BResources.Property_Host_DisplayName;
                configurator.Description = Netio230BResources.Property_Host_Description;
            });
            Member(config => config.Port, configurator =>
            {
                configurator.DisplayName = Netio230BResources.Property_Port_DisplayName;
                configurator.Description = Netio230BResources.Property_Port_Description;
            });
        }
    }
}
