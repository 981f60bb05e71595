using System;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    ///   Use this attribute to specify that a sentinel is supported only from the specified version on
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SentinelSinceAttribute : Attribute
    {
        /// <summary>
        /// The version is held as free text and is not parsed here.
        /// </summary>
        public string Version { get; set; }
    }
}
