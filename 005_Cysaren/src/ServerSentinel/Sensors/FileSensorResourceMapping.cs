/*
 * Gives FileSensor its localized display name, its description and three icons, all read from
 * FileSensorResources when the mapping is constructed.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.Drawing;

    using Jam.ResourceUtils;

    public class FileSensorResourceMapping : ResourceMapping<FileSensor>
    {
        public FileSensorResourceMapping()
        {
            this.DisplayName = FileSensorResources.SensorDisplayName;
            this.Description = FileSensorResources.SensorDescription;
            // The Bitmap resources are cast to Image, the type AddIcon is called with.
            this.AddIcon((Image)FileSensorResources.SensorIcon1);
            this.AddIcon((Image)FileSensorResources.SensorIcon2);
            this.AddIcon((Image)FileSensorResources.SensorIcon3);
        }
    }
}
