/*
 * Supplies localized display names and descriptions for HttpSensorData as a whole and for ten of
 * its properties. The constructor first sets the type-level name and description. It then
 * registers each property through Member, passing a selector expression and a callback that fills
 * in that member's DisplayName and Description from HttpSensorDataResources. All text comes from
 * resource entries rather than literals here, so mapping another property takes one more Member
 * call with matching resource keys.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.Linq.Expressions;
    using Jam.ResourceUtils;

    /// <summary>
    /// Defines how resources are mapped to the properties of instances of type <see cref="HttpSensorData"/>.
    /// </summary>
    /// 
    /// <seealso cref="IResourceConfigurator"/>
    public class HttpSensorDataResourceMapping : ResourceMapping<HttpSensorData>
    {
        /// <summary>
        /// Defines a new instance of the <see cref="HttpSensorDataResourceMapping"/> class.
        /// </summary>
        public HttpSensorDataResourceMapping()
        {
            // Type-level text, inherited from ResourceMapping, that describes HttpSensorData as a
            // whole rather than any single property.
            DisplayName = HttpSensorDataResources.TypeName;
            Description = HttpSensorDataResources.TypeName_Description;

            // Each selector casts to object so that properties of differing types, such as
            // ContentLength and ContentType, all fit one selector shape that returns object.
            this.Member(c => (object)c.ContentLength,
                    x =>
                    {
                        // The callback receives the settings object for the selected member, and
                        // only its DisplayName and Description are set here.
                        x.DisplayName = HttpSensorDataResources.ContentLength;
                        x.Description = HttpSensorDataResources.ContentLength_Description;
                    });
            this.Member(c => (object)c.ContentType,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.ContentType;
                        x.Description = HttpSensorDataResources.ContentType_Description;
                    });
            this.Member(c => (object)c.HttpStatusCode,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.HttpStatusCode;
                        x.Description = HttpSensorDataResources.HttpStatusCode_Description;
                    });
            this.Member(c => (object)c.HttpStatusDescription,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.HttpStatusDescription;
                        x.Description = HttpSensorDataResources.HttpStatusDescription_Description;
                    });
            this.Member(c => (object)c.LastModified,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.LastModified;
                        x.Description = HttpSensorDataResources.LastModified_Description;
                    });
            this.Member(c => (object)c.ReceivedBytes,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.ReceivedBytes;
                        x.Description = HttpSensorDataResources.ReceivedBytes_Description;
                    });
            this.Member(c => (object)c.ResponseCharacterSet,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.ResponseCharacterSet;
                        x.Description = HttpSensorDataResources.ResponseCharacterSet_Description;
                    });
            this.Member(c => (object)c.Result,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.Result;
                        x.Description = HttpSensorDataResources.Result_Description;
                    });
            // The checksum is mapped through its ChecksumAsString property, while its resource
            // entries use the plain Checksum keys.
            this.Member(c => (object)c.ChecksumAsString,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.Checksum;
                        x.Description = HttpSensorDataResources.Checksum_Description;
                    });
            // Content gets the same two fields as the other members, and no member in this mapping
            // sets anything beyond display name and description.
            this.Member(c => (object)c.Content,
                    x =>
                    {
                        x.DisplayName = HttpSensorDataResources.Content;
                        x.Description = HttpSensorDataResources.Content_Description;
                    });
        }
    }
}
