/*
 * Maps the speech action type and its ShowBalloonTip and VoiceName properties to localized names,
 * descriptions and icons from the generated ActionSpeechSynthesisResources class.
 */
namespace Cysaren.ServerSentinel.Actions
{
    public class ActionSpeechSynthesisResourceMapping : Jam.ResourceUtils.ResourceMapping<ActionSpeechSynthesis>
	{
        public ActionSpeechSynthesisResourceMapping()
        {
            DisplayName = ActionSpeechSynthesisResources.Type_DisplayName;
            Description = ActionSpeechSynthesisResources.Type_Description;
            // The 16x, 32x and 48x bitmaps are added in that order, each loaded through the
            // resource manager for the current Culture.
            AddIcon(ActionSpeechSynthesisResources.Type_Icon_16x);
            AddIcon(ActionSpeechSynthesisResources.Type_Icon_32x);
            AddIcon(ActionSpeechSynthesisResources.Type_Icon_48x);

		    Member(x => x.ShowBalloonTip, y =>  { y.DisplayName = ActionSpeechSynthesisResources.Property_ShowBalloonTip_DisplayName;
                                           y.Description = ActionSpeechSynthesisResources.Property_ShowBalloonTip_Description; });
		    // VoiceName gets a label even though the action marks it Browsable(false).
		    Member(x => x.VoiceName, y =>  { y.DisplayName = ActionSpeechSynthesisResources.Property_VoiceName_DisplayName;
                                           y.Description = ActionSpeechSynthesisResources.Property_VoiceName_Description; });
        }
	}
}
