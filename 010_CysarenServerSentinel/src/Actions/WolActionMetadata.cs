/*
 * Puts the MAC address and port of a WolAction into one Wake-on-LAN editing group. The MAC address
 * gets its own editor settings and a validator with an empty check, and the port is validated as a
 * port.
 */
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions
{
	public class WolActionMetadata : ActionMetadata<WolAction>
	{
		public WolActionMetadata(WolAction pTargetObject)
			: base(pTargetObject)
		{
			Group(WolActionResources.Group_WakeOnLan,
				pAdd =>
				{
					pAdd.Property(pAction => pAction.MacAddress,
						pProperty =>
						{
							pProperty.AdditionalSettings = new MacAddressSettings();
							pProperty.AddValidation(Validators.MacAddressValidatorWithEmptyCheck);
						});
					pAdd.Property(pAction => pAction.Port,
						pProperty => pProperty.AddValidation(Validators.PortValidator));
				});
		}
	}
}
