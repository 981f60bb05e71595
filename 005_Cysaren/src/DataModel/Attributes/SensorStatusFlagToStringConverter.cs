/*
 * Converts SensorStatus values to and from localized status text taken from SensorStatusResources,
 * for a property grid editor. The standard values are exactly the error, warning and OK strings,
 * in that order. Because GetStandardValuesExclusive returns true, the editor offers them as a
 * fixed drop-down. ConvertTo maps a status to its text, and ConvertFrom matches the text back to a
 * status while ignoring case.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using Cysaren.Data;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Attributes
{
    public class SensorStatusFlagToStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new[] 
															{	SensorStatusResources.STATUS_ERROR,
																SensorStatusResources.STATUS_WARNING , 
																SensorStatusResources.STATUS_OK});
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(SensorStatus))
                return true;

            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(SensorStatus))
                return true;

            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(
                                            ITypeDescriptorContext context,
                                            CultureInfo culture,
                                            object value,
                                            Type destinationType
                                        )
        {
            // The exact-type test matches a boxed SensorStatus. Any other value type, or any
            // destination other than string, goes to the StringConverter base.
            if (destinationType == typeof(string) && value.GetType() == typeof(SensorStatus))
            {
                var status = (SensorStatus)value;

                switch (status)
                {
                    case SensorStatus.OK:
                        return SensorStatusResources.STATUS_OK;
                    case SensorStatus.WARNING:
                        return SensorStatusResources.STATUS_WARNING;
                    case SensorStatus.ERROR:
                    // ERROR shares the default branch, so an undefined SensorStatus value, such as
                    // one cast from an out-of-range integer, is shown as the error text.
                    default:
                        return SensorStatusResources.STATUS_ERROR;
                }
            }

            // Always call the base to see if it can perform the conversion.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var valueString = value as string;
            if (valueString != null)
            {
                var valueStr = (string)value;

                // The comparison is ordinal and ignores case, so text in any letter case maps back
                // as long as it otherwise matches a resource string character for character.
                if (valueStr.Equals(SensorStatusResources.STATUS_OK, StringComparison.OrdinalIgnoreCase))
                    return SensorStatus.OK;

                if (valueStr.Equals(SensorStatusResources.STATUS_WARNING, StringComparison.OrdinalIgnoreCase))
                    return SensorStatus.WARNING;

                if (valueStr.Equals(SensorStatusResources.STATUS_ERROR, StringComparison.OrdinalIgnoreCase))
                    return SensorStatus.ERROR;
            }

            // Unmatched text and non-string values go to StringConverter.ConvertFrom, which
            // returns string input unchanged, so unrecognized status text comes back as a string,
            // not a SensorStatus.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
