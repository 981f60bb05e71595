// Stand-in for the maker's framework, Jam.Xml.Serialization.XmlTimeSpan: lets XmlSerializer write a
// TimeSpan (which it can not) as an xs:duration ([XmlElement(Type = typeof(XmlTimeSpan))]).
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Jam.Xml.Serialization
{
	/// <summary>
	/// A TimeSpan in XML, as xs:duration text (e.g. PT0.3S).
	/// </summary>
	public class XmlTimeSpan
	{
		private TimeSpan mValue;

		/// <summary>
		/// A zero duration.
		/// </summary>
		public XmlTimeSpan()
		{
		}

		/// <summary>
		/// The duration <paramref name="pValue"/>.
		/// </summary>
		public XmlTimeSpan(TimeSpan pValue)
		{
			mValue = pValue;
		}

		/// <summary>
		/// The duration as xs:duration text; this is what the XML holds.
		/// </summary>
		[XmlText]
		public string Default
		{
			get { return XmlConvert.ToString(mValue); }
			set { mValue = XmlConvert.ToTimeSpan(value); }
		}

		public static implicit operator TimeSpan(XmlTimeSpan pValue)
		{
			return pValue == null ? TimeSpan.Zero : pValue.mValue;
		}

		public static implicit operator XmlTimeSpan(TimeSpan pValue)
		{
			return new XmlTimeSpan(pValue);
		}
	}
}
