/*
 * Describes one reflected property for the condition editors: its name, display name, description,
 * CLR type and the kind of value input it needs. The constructor reads everything from a
 * PropertyInfo once and keeps it in readonly fields. GetValueMode picks the ValueMode from the
 * unwrapped type first, then lets a TypeConverterAttribute override it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Converter;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    public class Property : DisplayNameValuePair<string>
    {
        private readonly string _description;
        private readonly Type   _type;
        private readonly ValueMode _valueMode;

        public string Description => _description;

        public Type Type => _type;
        public ValueMode ValueMode => _valueMode;

        internal Property(PropertyInfo info)
            : base(info.Name, info.GetDisplayName())
        {
            _description = info.GetDescription();
            _type        = info.PropertyType;
            _valueMode   = GetValueMode(info);
        }


        /// <summary>
        /// Checks run in sequence, and a later match overwrites an earlier one, so converter
        /// attributes win over the type. Example: a DateTime? property unwraps to DateTime and gets
        /// Time, and an attached ByteUnitConverter attribute would turn that into Byte.
        /// </summary>
        private static ValueMode GetValueMode(PropertyInfo info)
        {
            var type = Nullable.GetUnderlyingType(info.PropertyType);
            if (type == null)
            {
                type = info.PropertyType;
            }

            // A type that matches none of the checks below, bool or otherwise, ends up as Boolean.
            var valueMode = ValueMode.Boolean;
            if (type == typeof(DateTime))
            {
                valueMode = ValueMode.Time;
            }

            if (type.IsEnum)
            {
                valueMode = ValueMode.Enum;
            }

            if (type == typeof(String))
            {
                valueMode = ValueMode.String;
            }

            if (type.IsInteger())
            {
                valueMode = ValueMode.Integer;
            }

            if (type.IsDecimal())
            {
                valueMode = ValueMode.Decimal;
            }

            var typeConverter = info.GetCustomAttribute<TypeConverterAttribute>();

            if (typeConverter != null)
            {
                // Matches only when the attribute's stored type name equals the full
                // assembly-qualified name exactly.
                if (typeConverter.ConverterTypeName.Equals(typeof(TypeConverterPercentage).AssemblyQualifiedName))
                {
                    valueMode = ValueMode.Percentage;
                }

                if (typeConverter.ConverterTypeName.Equals(typeof(ByteUnitConverter).AssemblyQualifiedName))
                {
                    valueMode = ValueMode.Byte;
                }

                if (typeConverter.ConverterTypeName.Equals(typeof(TimeUnitConverter).AssemblyQualifiedName) ||
                    typeConverter.ConverterTypeName.Equals(typeof(FormattedPingTimeTypeConverter).AssemblyQualifiedName))
                {
                    valueMode = ValueMode.Time;
                }
            }

            return valueMode;
        }
    }
}
