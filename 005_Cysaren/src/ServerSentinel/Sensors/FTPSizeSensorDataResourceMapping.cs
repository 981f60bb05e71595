/*
 * Gives FTPSizeSensorData a display name and description, and gives seven of its members their own
 * pair, all taken from FTPSizeSensorDataResources through the ResourceMapping base class.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class FTPSizeSensorDataResourceMapping : ResourceMapping<FTPSizeSensorData>
    {
        /// <summary>
        /// All settings are made in the constructor, so the mapping is complete as soon as an
        /// instance exists.
        /// </summary>
        public FTPSizeSensorDataResourceMapping()
        {
            // These two lines name the sensor data type itself, separate from the per-member names
            // set below.
            DisplayName = FTPSizeSensorDataResources.jvk;
            Description = FTPSizeSensorDataResources.jvj;

            // Each Member call pairs a lambda that selects the property with a callback that sets
            // DisplayName and Description on that property's entry. The calls below follow the
            // same shape.
            Member(x => x.Content, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.juw;
                x.Description = FTPSizeSensorDataResources.juv;
            });

            Member(x => x.ContentBytes, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.juy;
                x.Description = FTPSizeSensorDataResources.jux;
            });

            Member(x => x.DirectoryCount, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.jva;
                x.Description = FTPSizeSensorDataResources.juz;
            });

            Member(x => x.Extension, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.jvc;
                x.Description = FTPSizeSensorDataResources.jvb;
            });

            Member(x => x.FileCount, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.jve;
                x.Description = FTPSizeSensorDataResources.jvd;
            });

            Member(x => x.LastModification, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.jvg;
                x.Description = FTPSizeSensorDataResources.jvf;
            });

            Member(x => x.Size, x =>
            {
                x.DisplayName = FTPSizeSensorDataResources.jvi;
                x.Description = FTPSizeSensorDataResources.jvh;
            });
        }
    }
}
