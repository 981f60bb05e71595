/*
 * Registers a localized display name, description and three icon sizes for the play-wav action
 * type, plus the label and description for its SoundToPlay property, all read from
 * ActionPlayWavResources.
 */
namespace Cysaren.ServerSentinel.Actions
{
    public class ActionPlayWavResourceMapping : Jam.ResourceUtils.ResourceMapping<ActionPlayWav>
	{
        public ActionPlayWavResourceMapping()
        {
            DisplayName = ActionPlayWavResources.Type_DisplayName;
            Description = ActionPlayWavResources.Type_Description;
            AddIcon(ActionPlayWavResources.Type_Icon_16x);
            AddIcon(ActionPlayWavResources.Type_Icon_32x);
            AddIcon(ActionPlayWavResources.Type_Icon_48x);

		    Member(x => x.SoundToPlay, y =>  { y.DisplayName = ActionPlayWavResources.Property_SoundToPlay_DisplayName;
                                           y.Description = ActionPlayWavResources.Property_SoundToPlay_Description; });
        }
	}
}
