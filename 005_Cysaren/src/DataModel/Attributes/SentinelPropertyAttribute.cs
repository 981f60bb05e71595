/*
 * Finds the assembly that holds translations for a property by scanning its
 * SentinelPropertyAttribute instances. The first one with a non-null TranslationContainer wins,
 * and that type's Assembly is returned.
 */
using System;
using System.Reflection;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    ///   Use this attribute to specify a custom translation container for a given property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SentinelPropertyAttribute : Attribute
    {
        public Type TranslationContainer { get; set; }

        public static Assembly GetTranslationContainer(ICustomAttributeProvider pCustomAttributeProvider)
        {
            // The short overload always asks for inherited attributes as well.
            return GetTranslationContainer(pCustomAttributeProvider, true);
        }

        public static Assembly GetTranslationContainer(ICustomAttributeProvider pCustomAttributeProvider, bool pInherit)
        {
            object[] customAttributes = pCustomAttributeProvider.GetCustomAttributes(typeof (SentinelPropertyAttribute), pInherit);
            int index = 0;
            // Attributes with a null TranslationContainer are skipped. If none qualifies, or the
            // array is empty, the method returns null, so callers must handle a missing container.
            while (index < customAttributes.Length)
            {
                object obj = customAttributes[index];
                var attribute = obj as SentinelPropertyAttribute;
                if (attribute != null)
                {
                    if (attribute.TranslationContainer != null)
                        return attribute.TranslationContainer.Assembly;
                }
                ++index;
            }
            return null;
        }
    }
}
