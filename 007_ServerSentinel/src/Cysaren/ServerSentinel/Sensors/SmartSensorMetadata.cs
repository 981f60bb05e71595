/*
 * Declares the editable property metadata for a SmartSensor: one disk-settings group holding the
 * host, the disk name and the credential, in that order. Only the host carries extra settings and
 * a validation rule; the other two properties are registered plainly.
 */
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class SmartSensorMetadata : SensorMetadata<SmartSensor>
    {
        #region Constructor
        /// <summary>
        /// <see cref="IPropertyMetadata"/> for an <see cref="SmartSensor"/>.
        /// </summary>
        /// <param name="pSensor"></param>
        public SmartSensorMetadata(SmartSensor pSensor)
            : base(pSensor)
        {
            // The group caption comes from SmartSensorResources.GroupDiskSettings, and every
            // property added inside the lambda belongs to that group.
            Group(
                SmartSensorResources.GroupDiskSettings,
                g =>
                {
                    g.Property(y => y.Host,
                        pm =>
                        {
                            pm.AdditionalSettings = new HostSettings();
                            pm.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                        }
                    );

                    g.Property<string>(y => y.DiskName);

                    g.Property<Credential>(y => y.Credential);
                }
                );
        }
        #endregion
    }
}
