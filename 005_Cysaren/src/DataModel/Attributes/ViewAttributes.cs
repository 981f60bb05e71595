/*
 * Defines property attributes for validation bounds and view visibility. ValidationAttribute only
 * stores Minimum and Maximum as strings and does no parsing. VisibilityAttribute carries one
 * Visibility value, and its static helpers read it from a type or property to decide whether that
 * member matches a requested Visibility.
 */
using System;
using System.Reflection;
using Cysaren.Data;
using Cysaren.ExtensionMethods;
using Jam.Utils;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Validation own Attributes
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidationAttribute : Attribute
    {
        private string _maximum;
        private string _minimum;

        public ValidationAttribute()
        {
        }
        
        /// <summary>
        /// Nothing is parsed or range-checked here; the string is stored as given and stays null
        /// when not set.
        /// </summary>
        public string Maximum
        {
            get { return _maximum; }
            set
            {
                this._maximum = value;
            }
        }

        public string Minimum
        {
            get { return _minimum; }
            set
            {
                this._minimum = value;
            }
        }
    }

    [AttributeUsage(
                        AttributeTargets.Class | AttributeTargets.Property,
                        Inherited = false
                   )]
    public sealed class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute(Visibility pVisibility)
        {
            Visibility = pVisibility;
        }

        public Visibility Visibility { get; private set; } = Visibility.Always;

        /// <summary>
        /// Looks only at attributes declared directly on the provider, since inherit is false, and
        /// returns the first match or null. AttributeUsage allows one instance per target by
        /// default.
        /// </summary>
        public static VisibilityAttribute FindAttribute(ICustomAttributeProvider pCustomAttributeProvider)
        {
            var attributes = pCustomAttributeProvider.GetCustomAttributes(typeof(VisibilityAttribute), false);

            for (int i = 0; i < attributes.Length; i++)
            {
                var attribute = attributes[i] as VisibilityAttribute;
                if (attribute != null)
                {
                    return attribute;
                }
            }
            return null;
        }

        public static bool CheckForVisibility(
                                                ICustomAttributeProvider pCustomAttributeProvider,
                                                Visibility pJamVisibility
                                             )
        {
            if (pCustomAttributeProvider == null)
            {
                throw new ArgumentNullException(nameof(pCustomAttributeProvider));
            }

            var visibilityAttribute = FindAttribute(pCustomAttributeProvider);

            if (visibilityAttribute != null)
            {
                return visibilityAttribute.Visibility == pJamVisibility;
            }

            // Without the attribute, a member counts as Visibility.Always: asking about Always
            // returns true and asking about any other value returns false. With the attribute,
            // only an exact match returns true.
            return pJamVisibility == Visibility.Always;
        }
    }
}
