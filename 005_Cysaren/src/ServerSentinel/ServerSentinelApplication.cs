namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Names the program keeps about itself in the database.
    /// </summary>
    public static class ServerSentinelApplication
    {
        /// <summary>
        /// Name of the stored setting with the startup mode of the installation; it belongs to one
        /// installation, so a database migration leaves it out.
        /// </summary>
        public static readonly string s_StartupModeSettingName = "StartupMode";
    }
}
