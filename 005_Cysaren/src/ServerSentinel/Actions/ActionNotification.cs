/*
 * Serves as the abstract, hidden base for actions that send a text message built from a template.
 * It stores that template, capped to the length of its column, plus a flag, and both are
 * serialized by default. Private helpers obtain a default template for a sensor data type through
 * its SensorDataItemFactory. Subclasses call PrepareTemplate to expand the template against the
 * sensor, condition and action.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing.Design;
using NHibernate.Mapping.Attributes;
using Cysaren.Data;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.DataModel;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Sensors;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.Actions
{
	[JoinedSubclass(ExtendsType = typeof(Action))]
	[Key(Column="Action_Id")]
	[Visibility(Visibility.None)]
	[Serializable]
	[DataContract]
	public abstract class ActionNotification : Action, IProvideInitialSetup
	{
		[Category("2 ActionNotification")]
		[TypeConverter(typeof(MultilineStringConverter))]
		[Editor(typeof(UITextBoxEditor), typeof(UITypeEditor))]
		[Property(Length = 3999)]
		[DataMember]
		public virtual string MessageTemplate
		{
			get { return m_MessageTemplate; }
			// Truncate caps the stored text at 3999, which matches the Length of the mapped
			// column.
			set { m_MessageTemplate = value.Truncate(3999); }
		}

		/// <summary>
		/// Returns true so the template is written to XML. Subclasses override it with false to
		/// drop the value, as the power socket action does.
		/// </summary>
		public virtual bool ShouldSerializeMessageTemplate()
		{
			return true;
		}

		private string m_MessageTemplate = default(string);
		
		[Browsable(false)]
		[DataMember]
		public virtual bool FixedDefinedMessage
		{
			get { return m_FixedDefinedMessage; }
			set { m_FixedDefinedMessage = value; }
		}

		public virtual bool ShouldSerializeFixedDefinedMessage()
		{
			return true;
		}

		/// <summary>
		/// Backing field for FixedDefinedMessage. It is serialized like the template, through
		/// ShouldSerializeFixedDefinedMessage returning true.
		/// </summary>
		bool m_FixedDefinedMessage;

		private static string getDefaultTemplateWithSensorDataType(Type pSensorDataType)
		{
			// Passes null sensor data, so the factory builds its template from the type alone.
			return getDefaultTemplateWithSensorDataType(pSensorDataType, null);
		}

		private static string getDefaultTemplateWithSensorDataType(SensorData pSensorData)
		{
			// A null instance is rejected here because its runtime type is needed to pick the
			// factory.
			if (pSensorData == null)
			{
				throw new ArgumentNullException("pSensorData");
			}
			return getDefaultTemplateWithSensorDataType(pSensorData.GetType(), pSensorData);
		}

		private static string getDefaultTemplateWithSensorDataType(Type pSensorDataType, SensorData pSensorData)
		{
			var sensorDataItemFactory = SensorDataItemFactory.GetSensorDataItemFactory(pSensorDataType);
			
			return sensorDataItemFactory.CreateSensorDataNotificationTemplate(pSensorData);
		}

		protected virtual string PrepareTemplate(Sensor pSensor, Condition pCondition, string pTemplate, Action pAction)
		{
			return PrepareTemplate(pSensor, pCondition, pTemplate, pAction, false);
		}

		/// <summary>
		/// The shorter overload calls this one with pHTML false. Both read pSensor.SensorData, so
		/// pSensor must not be null.
		/// </summary>
		protected virtual string PrepareTemplate(Sensor pSensor, Condition pCondition, string pTemplate, Action pAction, bool pHTML)
		{
			return TemplateEngineWrapper.AccessibleEvents(pTemplate, pSensor, pSensor.SensorData, pCondition, pAction, pHTML);
		}
		
		#region IProvideInitialSetup Members

		public virtual void SetupInitialValues()
		{
			// New notification actions start from the notification body template in the settings.
			MessageTemplate = Settings.Template.NotificationBodyTemplate;
		}

		#endregion
	}
}
