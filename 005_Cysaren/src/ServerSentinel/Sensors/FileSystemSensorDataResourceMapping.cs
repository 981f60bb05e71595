/*
 * Sets the localized display name and description of FileSystemSensorData and of its Event and
 * Path members. Each text is read from FileSystemSensorDataResources once, when the constructor
 * runs.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.ComponentModel;

    using Jam.ResourceUtils;


    public class FileSystemSensorDataResourceMapping : ResourceMapping<FileSystemSensorData>
    {
        public FileSystemSensorDataResourceMapping()
        {
            this.DisplayName = FileSystemSensorDataResources.jud;
            this.Description = FileSystemSensorDataResources.juc;
            // These texts label the WatcherChangeTypes value that FileSystemSensorDataMapping
            // stores as text.
            this.Member(m => m.Event, i =>
            {
                i.DisplayName = FileSystemSensorDataResources.jtz;
                i.Description = FileSystemSensorDataResources.jty;
            });
            this.Member(m => m.Path, i =>
            {
                i.DisplayName = FileSystemSensorDataResources.jub;
                i.Description = FileSystemSensorDataResources.jua;
            });
        }
    }
}
