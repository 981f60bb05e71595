/*
 * Builds the editable metadata for an HttpSensor by splitting its properties into an HTTP settings
 * group and a parsing settings group, each filled by its own callback. A few properties get extra
 * setup. DownloadRange offers every DownloadRange enum value as a choice. DownloadBytes and
 * RegularExpressions both watch DownloadRange through OnPropertyChanged and switch their enabled
 * state when it changes.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System;
    using System.Linq;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Metadata;
    using Cysaren.ServerSentinel.Net;

    /// <summary>
    /// Handles the building up of the metadata describing an instance of the <see cref="HttpSensor"/> class.
    /// </summary>
    public class HttpSensorMetadata : SensorMetadata<HttpSensor>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpSensorMetadata"/> class.
        /// </summary>
        /// <param name="pSensor">The sensor whose metadata this class represents.</param>
        public HttpSensorMetadata(HttpSensor pSensor)
            : base(pSensor)
        {
            Group(HttpSensorResources.Group_HttpSettings, AddHttpSettings);
            Group(HttpSensorResources.Group_ParsingSettings, AddParsingSettings);
        }

        private void AddHttpSettings(IAddMetadata<HttpSensor> metadata)
        {
            metadata.Property(pv => pv.URL);
            metadata.Property(pv => pv.Credential);
            metadata.Property(pv => pv.Timeout);
            metadata.Property(pv => pv.DownloadRange,
                md =>
                {
                    // Select is deferred, so the pairs are built only when ItemsSource is
                    // enumerated, one pair for each defined DownloadRange value.
                    md.ItemsSource = Enum.GetValues(typeof(DownloadRange))
                                        .Cast<DownloadRange>()
                                        .Select(i => new DisplayNameValuePair<DownloadRange>(i, i.GetDisplayName()));
                });
            metadata.Property(pv => pv.DownloadBytes,
                md =>
                {
                    // Enabled only while DownloadRange equals Partial; any other value, such as
                    // Nothing, disables the byte count.
                    OnPropertyChanged(pv => pv.DownloadRange, v => { md.IsEnabled = DownloadRange.Partial == v; });
                });
            metadata.Property(pv => pv.PersistContent);
        }

        private void AddParsingSettings(IAddMetadata<HttpSensor> metadata)
        {
            metadata.Property(pv => pv.RegularExpressions,
                md =>
                {
                    md.AdditionalSettings = new HttpSettings();
                    // Disabled only when DownloadRange is Nothing; every other value, including
                    // Partial, leaves the expressions editable.
                    OnPropertyChanged(pv => pv.DownloadRange, v => { md.IsEnabled = DownloadRange.Nothing != v; });
                });
        }
    }
}
