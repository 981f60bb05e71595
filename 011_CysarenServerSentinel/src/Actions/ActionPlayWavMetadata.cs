/*
 * Sets up the editor metadata for a sound-playing action, placing its sound file path in a "sound
 * settings" group with a file-open picker and an error-level check on the chosen file.
 */
using System;
using System.IO;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionPlayWavMetadata : ActionMetadata<ActionPlayWav>
    {
        public ActionPlayWavMetadata(ActionPlayWav pTargetObject)
            : base(pTargetObject)
        {
            this.Group(ActionPlayWavResources.Group_SoundSettings,
               metadata =>
               {
                   metadata.Property(y => y.SoundToPlay, prop =>
                   {
                       prop.AdditionalSettings = new PathSettings { Mode = PathMode.FileOpen, FileFilters = Jam.IO.FileFilters.All };
                       // File.Exists returns false for null, so EndsWith never runs on null. The
                       // ordinal comparison is case-sensitive: "alarm.wav" passes, but "ALARM.WAV"
                       // is reported as an error.
                       prop.AddValidation(y => File.Exists(y) && y.EndsWith(".wav", StringComparison.Ordinal), "The file does not exist or is unaccessible on this system.", Jam.Observables.ValidationSeverity.Error);
                   });
               }
           );
        }
    }
}
