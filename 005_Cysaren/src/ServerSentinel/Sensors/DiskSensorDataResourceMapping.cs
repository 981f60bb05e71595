/*
 * Attaches display names and descriptions from DiskSensorDataResources to disk sensor data, first
 * for the type itself and then for six of its members, each picked by a selector lambda and given
 * both texts in a callback.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;

    /// <summary>
    /// Defines the resource mapping for disk sensor data.
    /// </summary>
    public class DiskSensorDataResourceMapping : ResourceMapping<DiskSensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSensorDataResourceMapping"/> class.
        /// </summary>
        public DiskSensorDataResourceMapping()
            : base()
        {
            // Type-level texts come first; the Member calls below add per-member texts only for
            // the members they list.
            this.DisplayName = DiskSensorDataResources.DisplayNameDiskSensData;
            this.Description = DiskSensorDataResources.DescriptionDiskSensData;

            // Each Member call pairs a selector lambda, which the compiler checks against
            // DiskSensorData, with a callback that sets that member's two texts.
            this.Member(
                i => i.AvailableBytes,
                i =>
                {
                    i.DisplayName = DiskSensorDataResources.DisplayNameAvailableBytes;
                    i.Description = DiskSensorDataResources.DescriptionAvailableBytes;
                });

            this.Member(
                i => i.FreeBytes,
                i =>
                {
                    i.DisplayName = DiskSensorDataResources.DisplayNameFreeBytes;
                    i.Description = DiskSensorDataResources.DescriptionFreeBytes;
                });

            this.Member(
                i => i.TotalBytes,
                i =>
                {
                    i.DisplayName = DiskSensorDataResources.DisplayNameTotalBytes;
                    i.Description = DiskSensorDataResources.DescriptionTotalBytes;
                });

            this.Member(
                i => i.UsedBytes,
                i =>
                {
                    i.DisplayName = DiskSensorDataResources.DisplayNameUsedBytes;
                    i.Description = DiskSensorDataResources.DescriptionUsedBytes;
                });

            // FreePercentage and PercentageUsed get texts here even though the disk data
            // persistence mapping lists only the four byte counts, so a member can be described
            // without being stored.
            this.Member(
                i => i.FreePercentage,
                i =>
                {
                    i.DisplayName = DiskSensorDataResources.DisplayNameFreePercentage;
                    i.Description = DiskSensorDataResources.DescriptionFreePercentage;
                });

            this.Member(
                i => i.PercentageUsed,
                i =>
                {
                    i.DisplayName = DiskSensorDataResources.DisplayNamePercentageUsed;
                    i.Description = DiskSensorDataResources.DescriptionPercentageUsed;
                });
        }

        #endregion
    }
}
