namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.Forms;
    using Jam.Observables;
    using Cysaren.ServerSentinel.Metadata;
    using Jam.Validation;

    /// <summary>
    /// Represents the metadata for the directory sensor.
    /// </summary>
    public class DirectorySensorMetadata : SensorMetadata<DirectorySensor>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectorySensorMetadata"/> class.
        /// </summary>
        /// <param name="pSensor">The sensor being described.</param>
        public DirectorySensorMetadata(DirectorySensor pSensor)
            : base(pSensor)
        {
            // The scan path appears under the file-access group heading. The heading text comes
            // from the localized resources.
            this.Group(
                DirectorySensorResources.GroupFileAccess,
                i =>
                {
                    i.Property(
                        j => j.ScanPath,
                        k =>
                        {
                            // The path editor opens a directory picker rather than a file picker.
                            // An empty or malformed path raises an error-level validation, so it
                            // is rejected instead of only warned about.
                            k.AdditionalSettings = new PathSettings() { Mode = PathMode.DirectoryOpen };
                            ((IPropertyMetadata<DirectorySensor>)k).AddValidation(Validators.FilePathValidatorWithEmptyCheck, ValidationSeverity.Error);
                        });
                });
        }

        #endregion
    }
}
