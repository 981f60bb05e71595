/*
 * Sets the display name and description for FileSystemSensor from FileSystemSensorResources, and
 * registers three icons: one each for the normal, validation-error and validation-warning states.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class FileSystemSensorResourceMapping : ResourceMapping<FileSystemSensor>
    {
        public FileSystemSensorResourceMapping()
        {
            DisplayName = FileSystemSensorResources.FileSystemSensorName;

            Description = FileSystemSensorResources.FileSystemSensorDescription;

            AddIcon(FileSystemSensorResources.FileSystemSensorNormal);
            AddIcon(FileSystemSensorResources.FileSystemSensorValidationError);
            AddIcon(FileSystemSensorResources.FileSystemSensorValidationWarning);
        }
    }
}
