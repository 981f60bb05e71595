using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to any object
    /// </summary>
    public static class TExtensions
    {
        public static bool IsNotNull<T>(this T pObject) where T : class
        {
            return pObject != null;
        }

        /// <summary>
        /// True when the object is not a T (e.g. a sensor that is not event-based).
        /// </summary>
        public static bool IsNotInstanceOf<T>(this object pObject)
        {
            return !(pObject is T);
        }

        /// <summary>
        /// The object converted to T through Convert.ChangeType (e.g. an enum value to long).
        /// </summary>
        public static T CastTo<T>(this object pObject)
        {
            return (T)Convert.ChangeType(pObject, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Name of the property the selector reads, e.g. this.GetPropertyName(_ => _.Name) gives
        /// "Name". The object itself is only used to infer the type and may be null.
        /// </summary>
        public static string GetPropertyName<T, TProperty>(this T pObject, Expression<Func<T, TProperty>> pSelectorExpression)
        {
            return pSelectorExpression.GetPropertyName();
        }

        /// <summary>
        /// The property the selector reads.
        /// </summary>
        public static PropertyInfo GetPropertyInfo<T, TProperty>(this T pObject, Expression<Func<T, TProperty>> pSelectorExpression)
        {
            return pSelectorExpression.GetPropertyInfo();
        }
    }
}
