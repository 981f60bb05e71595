/*
 * Describes the FileSensor settings and places them all in one group whose title comes from
 * FileSensorResources.SettingsGroup.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Cysaren.ServerSentinel.Metadata;
    using Jam.Validation;

    public class FileSensorMetadata : SensorMetadata<FileSensor>
    {
        public FileSensorMetadata(FileSensor pSensor) : base(pSensor)
        {
            this.Group(FileSensorResources.SettingsGroup, i =>
            {
                i.Property(p => p.ScanPath, p =>
                {
                    // FileOpen mode treats ScanPath as a single file to pick, and the added
                    // validator checks each value that is entered.
                    p.AdditionalSettings = new PathSettings { Mode = PathMode.FileOpen };
                    p.AddValidation(Validators.FilePathValidatorWithEmptyCheck);
                });

                i.Property(p => p.IsChecksumCalculationEnabled);
                i.Property(p => p.Credential);
                i.Property(p => p.PersistContent);
            });
        }
    }
}
