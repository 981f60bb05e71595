/*
 * Builds the signal light action's settings group, requiring a device and offering a list of
 * status choices.
 */
using System;
using System.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionSignalLightMetadata : ActionMetadata<ActionSignalLight>
	{
		public ActionSignalLightMetadata(ActionSignalLight pAction) : base(pAction)
		{
			Group(ActionSignalLightResources.Group_SignallightSettings, o =>
			{
				o.Property(y => y.Device, p => p.AddValidation(v => v != null,
					ActionSignalLightResources.Validation_Device_NotNull));
			    // Lists every declared AmpelStates value except None, each paired with its display
			    // name; combined states appear only where the enum names them.
			    o.Property(y => y.SetStatus, p => p.ItemsSource = Enum.GetValues(typeof(AmpelStates)).Cast<AmpelStates>().Except(new [] {AmpelStates.None}).Select(s => new DisplayNameValuePair<AmpelStates>(s, s.GetDisplayName())));
			});
		}
	}
}
