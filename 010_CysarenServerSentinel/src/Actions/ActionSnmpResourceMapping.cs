/*
 * Supplies the user-facing text and icons for the SNMP action type and its six properties. Every
 * string and bitmap comes from the ActionSnmpResources getters, which look up their values in the
 * resource manager using the Culture set on that class. These are the same properties that
 * ActionSnmpMetadata groups and validates.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionSnmpResourceMapping : ResourceMapping<ActionSnmp>
    {
        public ActionSnmpResourceMapping()
        {
            DisplayName = ActionSnmpResources.Type_DisplayName;
            Description = ActionSnmpResources.Type_Description;
            // Three icon sizes (16, 32 and 48) are registered. Each one is read as a Bitmap from
            // the resources when its property getter is called.
            AddIcon(ActionSnmpResources.Type_Icon_16x);
            AddIcon(ActionSnmpResources.Type_Icon_32x);
            AddIcon(ActionSnmpResources.Type_Icon_48x);

            // Each Member call takes a property selector and a configuration callback. The
            // callback sets a display name and a description for that property.
            Member(x => x.Community, cfg =>
            {
                cfg.DisplayName = ActionSnmpResources.Property_Community_DisplayName;
                cfg.Description = ActionSnmpResources.Property_Community_Description;
            });

            Member(x => x.Credential, cfg =>
            {
                cfg.DisplayName = ActionSnmpResources.Property_Credential_DisplayName;
                cfg.Description = ActionSnmpResources.Property_Credential_Description;
            });

            Member(x => x.IP, cfg =>
            {
                cfg.DisplayName = ActionSnmpResources.Property_IP_DisplayName;
                cfg.Description = ActionSnmpResources.Property_IP_Description;
            });

            Member(x => x.Port, cfg =>
            {
                cfg.DisplayName = ActionSnmpResources.Property_Port_DisplayName;
                cfg.Description = ActionSnmpResources.Property_Port_Description;
            });

            Member(x => x.SnmpVersion, cfg =>
            {
                cfg.DisplayName = ActionSnmpResources.Property_SnmpVersion_DisplayName;
                cfg.Description = ActionSnmpResources.Property_SnmpVersion_Description;
            });

            // The Oids property label and description come from resource keys that are separate
            // from the Group_OidSettings heading used by the metadata.
            Member(x => x.Oids, cfg =>
            {
                cfg.DisplayName = ActionSnmpResources.Property_Oids_DisplayName;
                cfg.Description = ActionSnmpResources.Property_Oids_Description;
            });
        }
    }
}
