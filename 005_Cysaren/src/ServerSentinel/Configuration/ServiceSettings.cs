namespace Cysaren.ServerSentinel.Configuration
{
    /// <summary>
    /// Represents a collection of application configurations.
    /// </summary>
    public class ServiceSettings
    {
        /// <summary>
        /// Represents a single instance of ServiceSettings.
        /// </summary>
        internal static ServiceSettings Instance { get; } = new ServiceSettings();

        /// <summary>
        /// Gets the general settings.
        /// </summary>
        public ServiceGeneralSettings General { get; } = ServiceGeneralSettings.Default;

        /// <summary>
        /// Gets the log settings.
        /// </summary>
        public ServiceLogSettings Log { get; } = ServiceLogSettings.Default;

        /// <summary>
        /// Gets the formatting settings for values.
        /// </summary>
        public ServiceFormattingSettings ValueFormatting { get; } = ServiceFormattingSettings.Default;

        /// <summary>
        /// Gets the WCF settings.
        /// </summary>
        public ServiceWcfSettings WcfSettings { get; } = ServiceWcfSettings.Default;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceSettings"/> class.
        /// </summary>
        public ServiceSettings() { }

        /// <summary>
        /// Re-reads the stored configuration for all settings.
        /// </summary>
        public void Reload()
        {
            // Each group re-reads its stored values, in this order.
            // WcfSettings is neither reloaded here nor saved by Save.
            General.Reload();
            Log.Reload();
            ValueFormatting.Reload();
        }

        /// <summary>
        /// Saves the changes to all settings.
        /// </summary>
        public void Save()
        {
            // Each group is saved separately, so if one Save throws, the groups before it stay
            // written and the ones after it are not.
            General.Save();
            Log.Save();
            ValueFormatting.Save();
        }
    }
}
