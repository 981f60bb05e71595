/*
 * Supplies the localized display name, description and three icon sizes for ActionTCP, then gives
 * each of its five configurable members a display name and description. Every string and image is
 * read through the ActionTCPResources accessors while the constructor runs, so they come from
 * whatever culture is set on that class at that moment.
 */
using System.Drawing;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionTCPResourceMapping : ResourceMapping<ActionTCP>
    {
        public ActionTCPResourceMapping()
        {
            DisplayName = ActionTCPResources.Type_DisplayName;
            Description = ActionTCPResources.Type_Description;
            // Icons are added from smallest to largest: 16, 32, then 48. Each accessor returns a
            // Bitmap, which is cast to Image for AddIcon.
            base.AddIcon((Image)ActionTCPResources.Type_Icon_16x);
            base.AddIcon((Image)ActionTCPResources.Type_Icon_32x);
            base.AddIcon((Image)ActionTCPResources.Type_Icon_48x);
            base.Member(p => p.Commands, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionTCPResources.Property_Commands_DisplayName);
                i.Description = (ActionTCPResources.Property_Commands_Description);
            });
            // The selector casts Delay to object so its result type matches the other member
            // selectors; Port and WaitForInput below do the same.
            base.Member(p => (object)p.Delay, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionTCPResources.Property_Delay_DisplayName);
                i.Description = (ActionTCPResources.Property_Delay_Description);
            });
            base.Member(p => p.Host, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionTCPResources.Property_Host_DisplayName);
                i.Description = (ActionTCPResources.Property_Host_Description);
            });
            base.Member(p => (object)p.Port, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionTCPResources.Property_Port_DisplayName);
                i.Description = (ActionTCPResources.Property_Port_Description);
            });
            base.Member(p => (object)p.WaitForInput, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionTCPResources.Property_WaitForInput_DisplayName);
                i.Description = (ActionTCPResources.Property_WaitForInput_Description);
            });
        }
    }
}
