namespace Cysaren.ServerSentinel.GUI {
    /// <summary>
    /// Each value is the power of 1024 for its unit, e.g. GigaByte = 3 gives 1024^3 = 1,073,741,824
    /// bytes. Automatic is -1, outside that scale.
    /// </summary>
    public enum ByteUnit {
        /// <summary>
        /// Automatically choose a unit fitting for size of the bytes being used
        /// </summary>
        Automatic = -1,
        /// <summary>
        /// 1 byte
        /// </summary>
        Byte = 0,
        /// <summary>
        /// 1024 bytes
        /// </summary>
        KiloByte = 1,
        /// <summary>
        /// 1024 ^ 2 bytes = 1024 kilobytes
        /// </summary>
        MegaByte = 2,
        /// <summary>
        /// 1024 ^ 3 bytes = 1024 ^ 2 kilobytes = 1024 megabytes
        /// </summary>
        GigaByte = 3,
        /// <summary>
        /// 1024 ^ 4 bytes = 1024 ^ 3 kilobytes = 1024 ^ 2 megabytes = 1024 gigabytes
        /// </summary>
        TeraByte = 4,

    }
}
