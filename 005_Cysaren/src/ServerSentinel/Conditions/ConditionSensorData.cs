/*
 * Abstract base for conditions that test one named property of sensor data against a text value.
 * It is stored as a joined subclass of Condition keyed by Condition_Id and is exposed to data
 * contract serialization. Both settings are truncated to their column lengths on assignment and
 * raise a change notification. IsModified extends the base comparison to cover them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Conditions
{
    [JoinedSubclass(0, ExtendsType = typeof (Condition))]
    [Key(1, Column = "Condition_Id")]
    [DataContract]
    public abstract class ConditionSensorData : Condition
    {
        #region Constants
        private const string PROPERTY_NAME_PROPERTY = "PropertyName";
        private const string VALUE_PROPERTY = "Value";
        #endregion

        #region Properties
        /// <summary>
        /// New instances start with the property name "Name" and the value "[Unset]".
        /// </summary>
        private string mPropertyName = "Name";
        private string mValue = "[Unset]";

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        [Category("2 ConditionSensorData")]
        [Description("The name of the property to compare via the Operator to the Value specified")]
        [Editor(typeof(PropertyNameChooser), typeof(UITypeEditor))]
        [Property(Length = 255)]
        [DataMember]
        public virtual string PropertyName
        {
            get { return mPropertyName; }
            set
            {
                // Cut to 255 characters to fit the mapped column. The notification is raised even
                // when the value is unchanged.
                mPropertyName = value.Truncate(255);
                OnPropertyChanged("PropertyName");
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [Category("2 ConditionSensorData")]
        [Description("The value that is applied to the operator together with the value of the property contained in the SensorData instance.")]
        [Property(Length = 1024, Column="PropertyValue")]
        [TemplateEngineSource("Value", "TemplateEngine_Group_Condition")]
        [TemplateEngineToolStripIcon("four16")]
        [DataMember]
        public virtual string Value
        {
            get { return mValue; }
            set
            {
                // Cut to 1024 characters, the mapped column length, so longer text is shortened
                // without warning.
                mValue = value.Truncate(1024);
                OnPropertyChanged("Value");
            }
        }
        #endregion

        public virtual bool IsModified(ConditionSensorData pOldCondition)
        {
            // The base comparison runs first, and any difference it finds ends the check.
            var lIsModified = base.IsModified(pOldCondition);

            if (lIsModified)
                return true;

            // Compared as exact text, so "5" and "5.0", or names differing only in letter case,
            // count as a modification.
            if (!PropertyName.Equals(pOldCondition.PropertyName))
                return true;

            if (!Value.Equals(pOldCondition.Value))
                return true;

            return false;
        }
    }
}
