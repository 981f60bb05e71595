/*
 * Builds editor metadata for FileSystemSensor. It makes one settings group, titled from
 * FileSystemSensorResources, which holds the Path property set up for directory selection and
 * checked by a validator.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class FileSystemSensorMetadata : SensorMetadata<FileSystemSensor>
    {
        public FileSystemSensorMetadata(FileSystemSensor pSensor)
            : base(pSensor)
        {
            Group(FileSystemSensorResources.Core_Sensors_FileSystemSettings, c =>
            {
                c.Property(x => x.Path, d =>
                {
                    // DirectoryOpen mode configures the path editor for opening a directory. The
                    // line after it registers FilePathValidatorWithEmptyCheck with Error severity.
                    d.AdditionalSettings = new PathSettings
                    {
                        Mode = PathMode.DirectoryOpen
                    };

                    ((IPropertyMetadata<FileSystemSensor>)d).AddValidation(Jam.Validation.Validators.FilePathValidatorWithEmptyCheck, ValidationSeverity.Error);
                });
            });
        }
    }
}
