/*
 * Attaches localized display names and descriptions to FileSensorData and to four of its members.
 * Each text is read from FileSensorDataResources when the constructor runs, so a later change of
 * culture does not alter an existing mapping.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.ComponentModel;

    using Jam.ResourceUtils;

    public class FileSensorDataResourceMapping : ResourceMapping<FileSensorData>
    {
        public FileSensorDataResourceMapping()
        {
            this.DisplayName = FileSensorDataResources.jtv;
            this.Description = FileSensorDataResources.jtu;
            this.Member(m => m.Checksum, i =>
            {
                i.DisplayName = FileSensorDataResources.jtl;
                i.Description = FileSensorDataResources.jtk;
            });
            // Content gets display text here even though FileSensorDataMapping persists
            // ContentBytes and ContentNumeric rather than Content.
            this.Member(m => m.Content, i =>
            {
                i.DisplayName = FileSensorDataResources.jtn;
                i.Description = FileSensorDataResources.jtm;
            });
            this.Member(m => m.Extension, i =>
            {
                i.DisplayName = FileSensorDataResources.jtr;
                i.Description = FileSensorDataResources.jtq;
            });
            this.Member(m => m.ContentBytes, i =>
            {
                i.DisplayName = FileSensorDataResources.jtp;
                i.Description = FileSensorDataResources.jto;
            });
        }
    }
}
