using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Base of the typed wrappers of WMI classes. WmiSession disposes each WMI object right after
    /// wrapping it, so the wrapper copies the object's path and property values when it is
    /// created; CIM datetime values are converted to <see cref="DateTime"/>.
    /// </summary>
    public abstract class WmiWrapperBase
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        protected WmiWrapperBase(ManagementBaseObject pManagementObject, WmiSession pSession)
        {
            if (pManagementObject == null) throw new ArgumentNullException(nameof(pManagementObject));

            Session = pSession;
            ClassName = pManagementObject.ClassPath?.ClassName;
            ObjectPath = pManagementObject.SystemProperties["__PATH"]?.Value as string;

            foreach (PropertyData property in pManagementObject.Properties)
            {
                m_Values[property.Name] = ConvertValue(property);
            }
        }

        /// <summary>
        /// The session this instance was read through; instance methods run on it.
        /// </summary>
        protected WmiSession Session { get; }

        /// <summary>
        /// Full WMI path of the instance (empty for objects that are not instances, e.g. events).
        /// </summary>
        public string ObjectPath { get; }

        /// <summary>
        /// Name of the WMI class of the instance.
        /// </summary>
        public string ClassName { get; }

        /// <summary>
        /// Names and values of the properties read, in WMI's order.
        /// </summary>
        protected IDictionary<string, object> Values => m_Values;

        /// <summary>
        /// Value of the property, or null when the property is empty or was not selected.
        /// </summary>
        protected object GetValue(string pPropertyName)
        {
            object value;
            return m_Values.TryGetValue(pPropertyName, out value) ? value : null;
        }

        /// <summary>
        /// Throws when the ReturnValue of a WMI method call is not 0.
        /// </summary>
        protected static void ThrowExceptionOnError(IDictionary<string, object> pResult)
        {
            if (pResult == null) throw new ArgumentNullException(nameof(pResult));

            object returnValue;
            if (!pResult.TryGetValue("ReturnValue", out returnValue) || returnValue == null)
                return;

            var code = Convert.ToInt64(returnValue, CultureInfo.InvariantCulture);
            if (code != 0)
                throw new ManagementException(string.Format(CultureInfo.InvariantCulture, "The WMI method returned {0}.", code));
        }

        private static object ConvertValue(PropertyData pProperty)
        {
            var value = pProperty.Value;
            if (value == null) return null;

            if (pProperty.Type == CimType.DateTime)
            {
                if (pProperty.IsArray)
                {
                    var texts = (string[])value;
                    var dates = new DateTime[texts.Length];
                    for (int i = 0; i < texts.Length; i++)
                        dates[i] = ManagementDateTimeConverter.ToDateTime(texts[i]);
                    return dates;
                }
                return ManagementDateTimeConverter.ToDateTime((string)value);
            }

            return value;
        }

        public override string ToString()
        {
            return ObjectPath ?? ClassName ?? base.ToString();
        }
    }
}
