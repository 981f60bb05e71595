namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Constants several parts of the core share.
    /// </summary>
    public static class KnownConstants
    {
        /// <summary>
        /// A regular expression that matches a whole IPv4 address or host name.
        /// </summary>
        public const string RegExIpHostname = @"^(((25[0-5]|2[0-4]\d|[01]?\d?\d)\.){3}(25[0-5]|2[0-4]\d|[01]?\d?\d)|[a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?(\.[a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?)*)$";
    }
}
