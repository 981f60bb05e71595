/*
 * Supplies the localized display name, description and icons for the switchable socket action and
 * for five of its properties. All values are taken from ActionSwitchableSocketResources when the
 * mapping is constructed.
 */
using System.Drawing;
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Actions;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// <para>Maps resources to the model <see cref="ActionSwitchableSocket"/>.</para>
    /// </summary>
    public class ActionSwitchableSocketResourceMapping : ResourceMapping<ActionSwitchableSocket>
    {
        /// <inheritdoc />
        public ActionSwitchableSocketResourceMapping()
        {
            DisplayName = ActionSwitchableSocketResources.Type_DisplayName;
            Description = ActionSwitchableSocketResources.Type_Description;

            // Icons are added in the 16x, 32x and 48x variants. Each resource is converted with
            // as, so a value that is not an Image is passed to AddIcon as null.
            this.AddIcon(ActionSwitchableSocketResources.Type_Icon_16x as Image);
            this.AddIcon(ActionSwitchableSocketResources.Type_Icon_32x as Image);
            this.AddIcon(ActionSwitchableSocketResources.Type_Icon_48x as Image);

            // Each Member call binds one property, chosen by an expression, to its resource-based
            // display name and description.
            this.Member(m => m.Device, r =>
            {
                r.DisplayName = ActionSwitchableSocketResources.Property_Device_DisplayName;
                r.Description = ActionSwitchableSocketResources.Property_Device_Description;
            });

            this.Member(m => m.InterruptDelay, r =>
            {
                r.DisplayName = ActionSwitchableSocketResources.Property_InterruptDelay_DisplayName;
                r.Description = ActionSwitchableSocketResources.Property_InterruptDelay_Description;
            });
            
            // The three power sockets get separate texts, matching the metadata that enables
            // sockets 1 and 2 only for devices other than ClewareSwitchDevice.
            this.Member(m => m.PowerSocket0, r =>
            {
                r.DisplayName = ActionSwitchableSocketResources.Property_PowerSocket0_DisplayName;
                r.Description = ActionSwitchableSocketResources.Property_PowerSocket0_Description;
            });

            this.Member(m => m.PowerSocket1, r =>
            {
                r.DisplayName = ActionSwitchableSocketResources.Property_PowerSocket1_DisplayName;
                r.Description = ActionSwitchableSocketResources.Property_PowerSocket1_Description;
            });

            this.Member(m => m.PowerSocket2, r =>
            {
                r.DisplayName = ActionSwitchableSocketResources.Property_PowerSocket2_DisplayName;
                r.Description = ActionSwitchableSocketResources.Property_PowerSocket2_Description;
            });
        }
    }
}
