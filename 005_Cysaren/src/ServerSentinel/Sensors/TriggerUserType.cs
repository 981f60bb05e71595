using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Persists a trigger as XML text in one column: an element named after the trigger class
	/// (CronTrigger or IntervalTrigger, as in the XML export of a sensor) around the trigger's own
	/// WriteXml output.
	/// </summary>
	[Serializable]
	public class TriggerUserType : UserTypeBase<TriggerBase>
	{
		private const string cPropertyTrigger = "Trigger";

		private static readonly IDictionary<string, Type> sTriggerTypes = new Dictionary<string, Type>
		{
			{ typeof(CronTrigger).Name, typeof(CronTrigger) },
			{ typeof(IntervalTrigger).Name, typeof(IntervalTrigger) }
		};

		/// <summary>
		/// Triggers cannot be changed once made, so loaded instances are shared.
		/// </summary>
		public override bool IsMutable => false;

		public TriggerUserType()
		{
			RegisterProperty(cPropertyTrigger, TypeFactory.GetStringType(1024));
		}

		protected override TriggerBase CreateInstance(IDictionary<string, object> pPropertyValues)
		{
			object lText;

			if (!pPropertyValues.TryGetValue(cPropertyTrigger, out lText))
				return null;

			using (var lReader = XmlReader.Create(new StringReader((string)lText)))
			{
				lReader.MoveToContent();

				Type lType;

				if (!sTriggerTypes.TryGetValue(lReader.LocalName, out lType))
					throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Unknown trigger type: {0}", lReader.LocalName), nameof(pPropertyValues));

				// The parameterless constructors of the triggers are private, for reading only.
				var lTrigger = (TriggerBase)Activator.CreateInstance(lType, true);
				lTrigger.ReadXml(lReader);

				return lTrigger;
			}
		}

		public override TriggerBase DeepCopy(TriggerBase pTrigger)
		{
			return pTrigger;
		}

		protected override IDictionary<string, object> GetValues(TriggerBase pTrigger)
		{
			var lBuilder = new System.Text.StringBuilder();

			using (var lWriter = XmlWriter.Create(lBuilder, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				lWriter.WriteStartElement(pTrigger.GetType().Name);
				pTrigger.WriteXml(lWriter);
				lWriter.WriteEndElement();
			}

			return new Dictionary<string, object> { { cPropertyTrigger, lBuilder.ToString() } };
		}
	}
}
