/*
 * Lays out the editable settings of an ActionWriteToFile as a single output-settings group. The
 * group holds the file path, the overwrite flag and the message template, in that order. The path
 * gets file-save chooser settings and a check through FilePathValidatorWithEmptyCheck, reported at
 * Error severity. The template is marked for the template engine and shown at large text size.
 */
using System.Drawing;
using Jam.IO;
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionWriteToFileMetadata : ActionMetadata<ActionWriteToFile>
    {
        public ActionWriteToFileMetadata(ActionWriteToFile pAction)
            : base(pAction)
        {

            Group(ActionWriteToFileResources.Group_OutputSettings, group =>
            {
                group.Property(p => p.FilePath, path =>
                {
                    path.AdditionalSettings = new PathSettings
                    {
                        FileFilters = FileFilters.Defined | FileFilters.All,
                        Mode = PathMode.FileSave
                    };

                    path.AddValidation(Validators.FilePathValidatorWithEmptyCheck, ValidationSeverity.Error);
                });

                group.Property(p => p.OverwriteFile, null);
                group.Property(p => p.MessageTemplate, text =>
                {
                    text.AdditionalSettings = new TextSettings
                        {
                            UseTemplateEngine = true,
                            Size = TextSize.Large
                        };
                });
            });
        }
    }
}
