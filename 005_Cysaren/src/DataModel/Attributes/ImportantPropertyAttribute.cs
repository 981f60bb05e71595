using System;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    ///   Use this attribute to specify an important property (in order to show it at the top of the property list)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ImportantPropertyAttribute : Attribute
    {
    }
}
