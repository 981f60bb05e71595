namespace Cysaren.DataModel.Utils
{
    using System;

    /// <summary>
    /// AutomaticFormatted size attribute. If the size is linked to SI units, the size
    ///                                    is reformatted from bytes to APPROPRIATE SI units. Another case could be
    ///                                    a size, reported from Firebird. A size of a database file, a size of a blob
    ///                                    in MB, etc.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AutomaticFormattedSizeAttribute : Attribute
    {
        /// <summary>
        /// Name of the property that holds the size.
        /// </summary>
        private string _sizeProperty;
        /// <summary>
        /// Stays 0 when not set; nothing here enforces the greater-than-zero rule stated below.
        /// </summary>
        private int _multiplier;

        /// <summary>
        /// Gets or sets the size property.
        /// </summary>
        /// <value>The size property.</value>
        public string SizeProperty
        {
            get { return _sizeProperty; }
            set { _sizeProperty = value; }
        }

        /// <summary>
        /// To which value must the size be threaded? The value must greater than 0.
        /// </summary>
        /// <value>The multiplier size in bytes.</value>
        public int Multiplier
        {
            // Read as the size of one unit in bytes, for example 1048576 for megabytes, so a value
            // of 3 stands for 3145728 bytes.
            get { return _multiplier; }
            set { _multiplier = value; }
        }

        /// <summary>
        /// Initializes a new instance
        /// of the <see cref="AutomaticFormattedSizeAttribute"/> class.
        /// </summary>
        public AutomaticFormattedSizeAttribute()
        {
        }
    }
}
