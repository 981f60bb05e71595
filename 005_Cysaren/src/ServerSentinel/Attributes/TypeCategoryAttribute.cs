/*
 * Marks a class with a category taken from any enum, so code that reads the attribute through
 * reflection can group types by that value without knowing the enum type in advance.
 */
using System;

namespace Cysaren.ServerSentinel.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TypeCategoryAttribute : Attribute
    {
        #region "Fields"
            private readonly Enum _category;
        #endregion

        #region "Properties"
            public Enum Category
            {
                get {return this._category; }
            }
        #endregion

        #region "Construct"
            public TypeCategoryAttribute(object pCategory)
            {            
                // A non-enum argument throws InvalidCastException when the attribute is
                // constructed, and a null argument leaves Category null.
                this._category = (Enum)pCategory;
            }
        #endregion
    }
}
