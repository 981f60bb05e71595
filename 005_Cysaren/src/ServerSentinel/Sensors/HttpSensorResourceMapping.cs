/*
 * Registers the HTTP sensor type's localized display name, description and icons, plus labels for
 * its editable properties, with the ResourceMapping base for HttpSensor. Each Member call selects
 * a property by lambda and fills that entry's DisplayName and Description from
 * HttpSensorResources. All text and bitmaps are read once, when this constructor runs, through the
 * resource class's shared ResourceManager and its Culture setting.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class HttpSensorResourceMapping : ResourceMapping<HttpSensor>
    {
        public HttpSensorResourceMapping()
        {
            DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Type_DisplayName;
            Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Type_Description;
            // Adds the 16, 32 and 48 pixel bitmaps in that order; each getter casts the stored
            // resource object to Bitmap.
            AddIcon(global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Type_Icon_16x);
            AddIcon(global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Type_Icon_32x);
            AddIcon(global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Type_Icon_48x);

            // The first lambda only names the property to configure; the second receives that
            // property's entry and sets its texts.
            Member(p => p.DownloadBytes, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_DownloadBytes_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_DownloadBytes_Description;
            });

            Member(p => p.DownloadRange, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_DownloadRange_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_DownloadRange_Description;
            });

            // HashFunction gets only a description here; no DisplayName is set for it in this
            // mapping.
            Member(p => p.HashFunction, i =>
            {
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_HashFunction_Description;
            });

            Member(p => p.PersistContent, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_PersistContent_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_PersistContent_Description;
            });

            Member(p => p.Timeout, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_Timeout_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_Timeout_Description;
            });

            Member(p => p.URL, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_URL_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_URL_Description;
            });

            // Credential and RegularExpressions follow the same pattern; the property lambdas are
            // checked by the compiler, so a renamed HttpSensor member breaks the build rather than
            // the mapping.
            Member(p => p.Credential, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_Credential_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_Credential_Description;
            });

            Member(p => p.RegularExpressions, i =>
            {
                i.DisplayName = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_RegularExpressions_DisplayName;
                i.Description = global::Cysaren.ServerSentinel.Sensors.HttpSensorResources.Property_RegularExpressions_Description;
            });
        }
    }
}
