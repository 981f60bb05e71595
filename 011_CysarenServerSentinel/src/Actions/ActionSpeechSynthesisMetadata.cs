/*
 * Builds the editing metadata for a speech action, placing its message template in a
 * message-settings group as large text that uses the template engine.
 */
namespace Cysaren.ServerSentinel.Actions
{
    public class ActionSpeechSynthesisMetadata : ActionMetadata<ActionSpeechSynthesis>
    {
        public ActionSpeechSynthesisMetadata(ActionSpeechSynthesis pAction) : base(pAction)
        {
            Group(ActionSpeechSynthesisResources.Group_MessageSettings, x => x.Property(y => y.MessageTemplate, y => y.AdditionalSettings = new Cysaren.ServerSentinel.Metadata.TextSettings() { UseTemplateEngine = true, Size = Cysaren.ServerSentinel.Metadata.TextSize.Large }));
        }
    }
}
