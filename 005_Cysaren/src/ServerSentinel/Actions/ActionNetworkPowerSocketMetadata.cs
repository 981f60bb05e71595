/*
 * Declares the editable fields of a network power socket action: the base constructor runs first
 * and adds the general group, then this adds a socket settings group that requires a device and
 * limits the interrupt delay.
 */
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
  public class ActionNetworkPowerSocketMetadata : ActionMetadata<ActionNetworkPowerSocket>
  {
    public ActionNetworkPowerSocketMetadata(ActionNetworkPowerSocket pAction) : base(pAction)
    {
      Group(ActionNetworkPowerSocketResources.Group_SocketSettings, i =>
      {
        // An action with no device selected fails validation with the device message.
        i.Property(_ => _.Device, j => j.AddValidation(o => o != null, ActionNetworkPowerSocketResources.Validation_Device_NotNull));
        i.Property(_ => _.PowerSocket1);
        i.Property(_ => _.PowerSocket2);
        i.Property(_ => _.PowerSocket3);
        i.Property(_ => _.PowerSocket4);
        i.Property(_ => _.InterruptDelay, j => j.AddValidation(new Jam.Validation.MinMaxValidator(0, null)));
      });
    }
  }
}
