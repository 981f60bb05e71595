/*
 * Holds the outcome of a generic WMI query as a string Result plus an optional numeric form,
 * serialized as a data contract. Result is the visible, template-exposed value, while
 * ContentNumeric is hidden and tied to it by name through DualProperty.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Cysaren.ServerSentinel.Properties;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public class WmiSensorData : WmiSensorDataBase
    {
        #region Constants

        private const string _CONTENT_OBJECT_NAME = "Result";

        #endregion Constants

        #region Members

        private double? _contentNumeric;
        private string _contentObject;

        #endregion Members

        #region Properties

        /// <summary>
        /// Null means no numeric form is set; the property is hidden from browsing and views and
        /// uses NullableNumberTypeConverter.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        [ReadOnly(true)]
        [TypeConverter(typeof(NullableNumberTypeConverter))]
        [Visibility(Visibility.None)]
        public virtual double? ContentNumeric
        {
            get
            {
                return _contentNumeric;
            }
            set
            {
                _contentNumeric = value;
            }
        }

        /// <summary>
        /// DualProperty names ContentNumeric as a string, so renaming that property breaks the
        /// pairing without a compile error; the template source is published as Result.
        /// </summary>
        [DataMember]
        [DualProperty(NumericProperty = "ContentNumeric", StringVisible = true)]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiSensorData), _CONTENT_OBJECT_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [Visibility(Visibility.Always)]
        public virtual string Result
        {
            get
            {
                return _contentObject;
            }
            set
            {
                _contentObject = value;
            }
        }

        #endregion Properties
    }
}
