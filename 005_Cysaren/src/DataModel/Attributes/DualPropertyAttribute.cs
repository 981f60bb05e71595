using System;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    ///   Use this attribute to specify the original original numeric property that will be handled by this class
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DualPropertyAttribute : Attribute
    {
        /// <summary>
        /// Names the numeric property and its string counterpart, and whether the string one is
        /// shown.
        /// </summary>
        public string NumericProperty { get; set; }
        public string StringProperty { get; set; }
        public bool StringVisible { get; set; }
    }
}
