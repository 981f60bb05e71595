namespace Cysaren.ServerSentinel.Group
{
    /// <summary>
    /// Represents a group of sensors monitoring the same host
    /// </summary>
    public class HostGroup : SensorGroup
    {
        /// <summary>
        /// Holds the one host that this group's sensors monitor.
        /// </summary>
        private string host;
        public virtual string Host { get{ return host; } set { host = value; } }
    }
}
