namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;

    /// <summary>
    /// Defines the resource mapping for directory sensors.
    /// </summary>
    public class DirectorySensorResourceMapping : ResourceMapping<DirectorySensor>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectorySensorResourceMapping"/> class.
        /// </summary>
        public DirectorySensorResourceMapping()
            : base()
        {
            // The sensor's name and description are looked up in the current resource culture when
            // this mapping is built.
            this.DisplayName = DirectorySensorResources.DisplayName;
            this.Description = DirectorySensorResources.Description;
            // The three icons are added in this order. Any code that picks an icon by position
            // depends on that order.
            this.AddIcon(DirectorySensorResources.NotSelectedSmall);
            this.AddIcon(DirectorySensorResources.WarningSmall);
            this.AddIcon(DirectorySensorResources.WrenchSmall);
        }

        #endregion
    }
}
