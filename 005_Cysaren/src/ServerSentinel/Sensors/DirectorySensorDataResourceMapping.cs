/*
 * Attaches display names and descriptions from DirectorySensorDataResources to directory sensor
 * data, first to the type as a whole and then to three of its members, each picked by a selector
 * lambda and given both texts in a callback.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;

    /// <summary>
    /// Defines the resource mapping for directory sensor data.
    /// </summary>
    public class DirectorySensorDataResourceMapping : ResourceMapping<DirectorySensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectorySensorDataResourceMapping"/> class.
        /// </summary>
        public DirectorySensorDataResourceMapping()
            : base()
        {
            this.DisplayName = DirectorySensorDataResources.DisplayNameDirSensData;
            this.Description = DirectorySensorDataResources.DescriptionDirSensData;

            // Only AllocatedSize, DirectoryCount and FileCount get texts here; Size, CreationTime,
            // LastAccess and LastWrite, which the persistence mapping stores, are given none.
            this.Member(
                i => i.AllocatedSize,
                i =>
                {
                    i.DisplayName = DirectorySensorDataResources.DisplayNameAllocatedSize;
                    i.Description = DirectorySensorDataResources.DescriptionAllocatedSize;
                });

            this.Member(
                i => i.DirectoryCount,
                i =>
                {
                    i.DisplayName = DirectorySensorDataResources.DisplayNameDirectoryCount;
                    i.Description = DirectorySensorDataResources.DescriptionDirectoryCount;
                });

            // In each callback, i is a new parameter, separate from the i in the selector lambda.
            this.Member(
                i => i.FileCount,
                i =>
                {
                    i.DisplayName = DirectorySensorDataResources.DisplayNameFileCount;
                    i.Description = DirectorySensorDataResources.DescriptionFileCount;
                });
        }

        #endregion
    }
}
