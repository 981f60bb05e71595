/*
 * Turns sensor readings, enums and exceptions into display text for property grids and WPF
 * bindings. Six converters derive from BaseFormattedTypeConverter. Its ConvertTo sends each value
 * through the subclass's FormatObject and returns that FormattedObject's ToString, ignoring the
 * requested destination type. The converters that also implement IValueConverter return the
 * FormattedObject itself from Convert rather than a string. Their ConvertBack throws
 * NotImplementedException, so they suit only one-way bindings. The exception and sensor data
 * converters derive from ExpandableObjectConverter instead and override only the string
 * conversion, so other targets keep the expandable base behaviour.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using Cysaren.Data;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Converter;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Jam.Utils;
using Settings = Cysaren.ServerSentinel.Configuration.Settings;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Shows an enum value as the text GetDisplayName returns for it. Any other value, or an enum
    /// whose lookup throws, falls back to its ToString.
    /// </summary>
    public class EnumLocalizationConverter : BaseFormattedTypeConverter
    {
        /// <summary>
        /// Used only to record a failed display-name lookup in ConvertTo.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(EnumLocalizationConverter));

        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            // ToString is taken first, so the result already holds usable text if the lookup below
            // throws; pObject is dereferenced here, so it must not be null.
            var result = new FormattedObject { Value = pObject.ToString() };

            // Exceptions from the lookup are swallowed and the ToString text is kept, so an enum
            // whose display name cannot be resolved shows its member name.
            try
            {
                if (pObject.GetType().IsEnum)
                {
                    result.Value = ((Enum)pObject).GetDisplayName();
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        public override object ConvertTo(
                                            ITypeDescriptorContext pContext,
                                            CultureInfo pCulture,
                                            object pValue,
                                            Type pDestinationType
                                        )
        {
            // With a context whose property is writable, the raw value is returned unconverted;
            // only read-only properties get the display-name text.
            if (pContext != null && !pContext.PropertyDescriptor.IsReadOnly)
            {
                return pValue;
            }

            try
            {
                if (pValue.GetType().IsEnum)
                {
                    return ((Enum)pValue).GetDisplayName();
                }
            }
            catch (Exception ex)
            {
                Log.ErrorFormat(
                                    "ConvertTo failed for property <{0}> due to <{1}>",
                                    pContext.PropertyDescriptor.Name, ex
                                );
            }

            // Non-enum values and failed lookups go through BaseFormattedTypeConverter.ConvertTo,
            // which calls FormatObject above and so yields the value's ToString.
            return base.ConvertTo(
                                    pContext, pCulture, pValue, pDestinationType
                                );
        }

        public override object ConvertFrom(
                                            ITypeDescriptorContext pContext,
                                            CultureInfo pCulture,
                                            object pValue
                                        )
        {
            // Conversion from text is left entirely to TypeConverter, so display names are not
            // mapped back to enum members here.
            return base.ConvertFrom(
                                        pContext, pCulture, pValue
                                    );
        }
    }

    /// <summary>
    /// Gives exception details a one-line summary in a property grid while the
    /// ExpandableObjectConverter base keeps them expandable.
    /// </summary>
    public class SensorCheckExceptionUIConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(
                                            ITypeDescriptorContext pContext,
                                            CultureInfo pCulture,
                                            object pValue,
                                            Type pDestinationType
                                        )
        {
            if (pDestinationType == typeof(string))
            {
                // A SensorCheckExceptionMessage is tested before plain exceptions. Its own Message
                // is used when present; only when that is null or empty does the inner exception's
                // message, or the DEBUG_NO_EXCEPTION_CALL resource text, take its place.
                var message = pValue as SensorCheckExceptionMessage;
                if (message != null)
                {
                    if (string.IsNullOrEmpty(message.Message))
                    {
                        return message.InnerException == null
                            ? Resources.DEBUG_NO_EXCEPTION_CALL
                            : message.InnerException.Message;
                    }

                    return message.Message;
                }

                var exception = pValue as Exception;
                if (exception != null)
                {
                    // An exception with an inner one shows just the inner message; otherwise
                    // Exception.ToString gives the type, message and stack trace.
                    return exception.InnerException == null
                        ? exception.ToString()
                        : exception.InnerException.Message;
                }

                // Anything else uses its ToString, and null becomes an empty string.
                return pValue != null ? pValue.ToString() : string.Empty;
            }

            return base.ConvertTo(
                                    pContext, pCulture, pValue, pDestinationType
                                );
        }
    }

    /// <summary>
    /// Summarises sensor data in a property grid by runtime type name and status, keeping the
    /// object expandable.
    /// </summary>
    public class SensorDataUIConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(
                                            ITypeDescriptorContext pContext,
                                            CultureInfo pCulture,
                                            object pValue,
                                            Type pDestinationType
                                        )
        {
            if (pDestinationType == typeof(string))
            {
                var data = pValue as SensorData;
                if (data != null)
                {
                    // GetType().Name is used, so a subclass of SensorData shows its own class
                    // name. The name and Status fill arguments 0 and 1 of the
                    // SENSOR_DATA_STATUS_TEXT resource, formatted in the current culture.
                    return string.Format(
                                            CultureInfo.CurrentCulture,
                                            Resources.SENSOR_DATA_STATUS_TEXT,
                                            data.GetType().Name, data.Status
                                        );
                }

                // Null maps to the DEBUG_SENSOR_DATA_MISSING resource text instead of an empty
                // string.
                return pValue != null
                    ? pValue.ToString()
                    : Resources.DEBUG_SENSOR_DATA_MISSING;
            }

            return base.ConvertTo(
                                    pContext, pCulture, pValue, pDestinationType
                                );
        }
    }

    /// <summary>
    /// Base for converters that build a FormattedObject: subclasses supply FormatObject and inherit
    /// a ConvertTo that turns the result into a string.
    /// </summary>
    public abstract class BaseFormattedTypeConverter : TypeConverter
    {
        public abstract FormattedObject FormatObject(
                                                        object pObject
                                                    );

        /// <summary>
        /// By default the unit index is ignored and the one-argument overload runs; subclasses may
        /// override this to use the index.
        /// </summary>
        public virtual FormattedObject FormatObject(
                                                        object pObject,
                                                        int pUnitIndex
                                                    )
        {
            return FormatObject(pObject);
        }

        public override object ConvertTo(
                                            ITypeDescriptorContext pContext,
                                            CultureInfo pCulture,
                                            object pValue,
                                            Type pDestinationType
                                        )
        {
            // Context, culture and destination type are all ignored, so the result is always
            // FormattedObject.ToString(), whatever type was requested.
            return FormatObject(pValue).ToString();
        }
    }

    /// <summary>
    /// Formats temperatures with a degree Celsius unit and treats int.MinValue as an invalid
    /// reading.
    /// </summary>
    public class FormattedTemperatureTypeConverter : BaseFormattedTypeConverter
    {
        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            var formatObject = new FormattedObject();
            int temperature;

            // The text is parsed only to detect the sentinel. Parsing uses the current culture and
            // fails for non-integral text such as 21.5, which then skips the check and is
            // formatted below.
            var convertable = int.TryParse(pObject.ToString(), out temperature);

            // Example: int.MinValue yields a FormattedObject with only InvalidString set and no
            // unit, while 21 yields Value "21" with UnitString "°C".
            if (convertable && temperature == int.MinValue)
            {
                formatObject.InvalidString = Resources.INVALID_VALUE_STRING;
                return formatObject;
            }

            formatObject.UnitString = "°C";
            // The general format is used, so double readings are shown as well as integral ones.
            formatObject.Value = string.Format(
                                                CultureInfo.CurrentCulture,
                                                "{0}", pObject
                                              );

            return formatObject;
        }
    }

    /// <summary>
    /// Formats any value with the general format in the current culture and no unit; null becomes
    /// an empty string, because string.Format renders a null argument as empty.
    /// </summary>
    public class FormattedNumberTypeConverter : BaseFormattedTypeConverter
    {
        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            return new FormattedObject(
                                        string.Format(
                                                        CultureInfo.CurrentCulture,
                                                        "{0}", pObject
                                                      ),
                                        null
                                      );
        }
    }

    public class NullableNumberTypeConverter : BaseFormattedTypeConverter, IValueConverter
    {
        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            try
            {
                var number = System.Convert.ToDouble(pObject, CultureInfo.InvariantCulture);

                // Either extreme of double is replaced by NaN, so it prints as the current
                // culture's NaN symbol instead of a huge number.
                switch (number)
                {
                    case double.MinValue:
                    case double.MaxValue:
                        number = Double.NaN;
                        break;
                }

                // The general format is used for the double; if the conversion fails, the catch
                // below formats the original object instead.
                return new FormattedObject(string.Format(
                                                            CultureInfo.CurrentCulture,
                                                            "{0}",
                                                            number
                                                        ),
                                           null
                                          );
            }
            catch (Exception)
            {
                return new FormattedObject(
                                            string.Format(
                                                            CultureInfo.CurrentCulture,
                                                            "{0}", pObject
                                                          ),
                                            null
                                          );
            }

        }

        /// <summary>
        /// Binding entry point that returns the FormattedObject itself, not a string; the target
        /// type, parameter and culture are unused.
        /// </summary>
        public object Convert(
                                object pValue, Type pTargetType, object pParameter, CultureInfo pCulture
                            )
        {
            return FormatObject(pValue);
        }

        public object ConvertBack(
                                    object pValue, Type pTargetType, object pParameter, CultureInfo pCulture
                                 )
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Formats counters. Null shows the UNKNOWN_VALUE_STRING resource and is the only case that
    /// passes typeof(string) as the second FormattedObject argument.
    /// </summary>
    public class FormattedCounterTypeConverter : BaseFormattedTypeConverter, IValueConverter
    {
        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            // The d specifier accepts only integral types; for example, 1234 formats as "1234"
            // with no group separators.
            return pObject == null
                    ? new FormattedObject(Resources.UNKNOWN_VALUE_STRING, typeof(string))
                    : new FormattedObject(
                                            string.Format(
                                                            CultureInfo.CurrentCulture,
                                                            "{0:d}", pObject
                                                         ),
                                            null
                                         );
        }

        public object Convert(
                                object pValue, Type pTargetType, object pParameter, CultureInfo pCulture
                             )
        {
            return FormatObject(pValue);
        }

        public object ConvertBack(
                                    object pValue, Type pTargetType, object pParameter, CultureInfo pCulture
                                 )
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Formats ping times through UnitFormatter with the shared Settings.TimeFormattingOptions, so
    /// changing those options changes every ping display.
    /// </summary>
    public class FormattedPingTimeTypeConverter : TimeUnitConverter, IValueConverter
    {
        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            FormattedObject formatObject;

            // Null yields a FormattedObject built with both arguments null, and text that does not
            // parse as a double in the current culture is shown as it stands.
            if (pObject == null)
            {
                return new FormattedObject(null, null);
            }

            double time;

            var convertable = double.TryParse(pObject.ToString(), out time);

            if (!convertable)
            {
                return new FormattedObject(pObject.ToString(), null);
            }

            // A reading below 1 is formatted as if it were 1, and if that text contains a 0 it
            // gets a "<" prefix; for example, 0.4 is formatted from 1, not from 0.4.
            if (time < 1)
            {
                formatObject = UnitFormatter.FormatTime(
                                                          1, Settings.TimeFormattingOptions
                                                       );

                if (formatObject.Value.Contains("0"))
                {
                    formatObject.Value = "<" + formatObject.Value;
                }

                return formatObject;
            }

            // Other readings are rounded to a whole number with Math.Round's default
            // round-half-to-even rule, so 12.6 becomes 13 and 2.5 becomes 2.
            return UnitFormatter.FormatTime(
                                              (long)System.Math.Round(time), Settings.TimeFormattingOptions
                                          );
        }

        public object Convert(
                                object pValue, Type pTargetType, object pParameter, CultureInfo pCulture
                             )
        {
            return FormatObject(pValue);
        }

        public object ConvertBack(
                                    object pValue, Type pTargetType, object pParameter, CultureInfo pCulture
                                 )
        {
            throw new NotImplementedException();
        }
    }

    public partial class TypeConverterPercentage : BaseFormattedTypeConverter, IValueConverter
    {
        /// <summary>
        /// Hands the value to this class's FormatObject and returns the FormattedObject to the
        /// binding; the target type, parameter and culture are unused.
        /// </summary>
        public object Convert(
                                object pValue, Type pTargetType, object pArameter, CultureInfo culture
                             )
        {
            return FormatObject(pValue);
        }

        #region Not implemented

        public object ConvertBack(
                                    object value, Type targetType, object parameter, CultureInfo culture
                                 )
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// Declares no members of its own, so it converts exactly as BooleanToStringConverter does.
    /// </summary>
    public class IvertedBooleanToStringConverter : BooleanToStringConverter
    {

    }
}
