/*
 * Shows one property of a single SensorData instance as a read-only PropertyDescriptor whose value
 * is text. The constructor binds the descriptor to that instance and registers the descriptor on
 * it. GetValue reads the property from the bound instance and formats it through the property's
 * TypeConverter attribute when that converter can produce strings. DisplayName and Description
 * come from extension methods called on the PropertyInfo.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.ComponentModel;
    using System;
    using System.Reflection;

    using Cysaren.DataModel.Sensors;
    using Cysaren.ExtensionMethods;

    using Sensors;

    public class SensorDataPropertyDescriptor : PropertyDescriptor
    {
        private PropertyInfo myPropertyInfo;

        private SensorData currentData;

        public PropertyInfo Property
        {
            get { return this.myPropertyInfo; }
            set { this.myPropertyInfo = value; }
        }

        public SensorDataPropertyDescriptor(PropertyInfo myProperty, SensorData pData)
            : base(myProperty.ToString(), null)
        {
            this.currentData = pData;
            this.myPropertyInfo = myProperty;
            // This stores a back-reference, so the data object points at the most recently
            // constructed descriptor for it.
            this.currentData.CurrentPropertyDescriptor = this;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get
            {
                return this.myPropertyInfo.GetType();
            }
        }

        public override object GetValue(object component)
        {
            // The component argument is ignored, and the value always comes from the instance
            // bound in the constructor.
            var objValue = Property.GetValue(this.currentData);
            object strOut;
            if (null == objValue)
                return string.Empty;
            var converterAttribute = Property.GetCustomAttribute<TypeConverterAttribute>();
            if (null != converterAttribute)
            {
                // The converter type is resolved from its name and a new instance is created on
                // every call.
                var converter = Activator.CreateInstance(Type.GetType(converterAttribute.ConverterTypeName)) as TypeConverter;
                if (null != converter && converter.CanConvertTo(typeof(string)))
                {
                    // The bound SensorData is passed as the conversion context. For example, a
                    // converter that renders 250 as "250 ms" returns that string, and a null
                    // result becomes an empty string.
                    strOut = converter.ConvertTo(this.currentData, System.Globalization.CultureInfo.CurrentCulture, objValue, typeof(string));
                    if (null != strOut)
                        return strOut.ToString();
                    else
                        return string.Empty;
                }
                else
                    return objValue.ToString();
            }
            else
                return objValue.ToString();
        }

        public override bool IsReadOnly
        {
            // The value is always read-only, and together with CanResetValue and
            // ShouldSerializeValue returning false, editors are not offered a reset or an edit.
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return this.myPropertyInfo.GetType(); }
        }

        public override void ResetValue(object component)
        {
            
        }

        public override void SetValue(object component, object value)
        {
            this.myPropertyInfo = (PropertyInfo)value;
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override string DisplayName
        {
            get
            {
                // The label and help text are read through extension methods on the PropertyInfo,
                // not from the name given to the base constructor.
                return this.Property.GetDisplayName();
            }
        }

        public override string Description
        {
            get
            {
                return this.Property.GetDescription();
            }
        }
    }
}
