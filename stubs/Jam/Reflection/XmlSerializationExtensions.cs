// Stand-in for the maker's framework, Jam.Reflection: XML serialization of objects to and from text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Jam.Reflection
{
	/// <summary>
	/// Writes objects as XML text and reads them back, through the shared serializers of <see cref="ReflectionUtils"/>.
	/// </summary>
	public static class XmlSerializationExtensions
	{
		/// <summary>
		/// Returns <paramref name="pObject"/> as XML text, serialized as its runtime type.
		/// </summary>
		public static string SerializeAsXML<T>(this T pObject, IEnumerable<Type> pExtraTypes = null)
		{
			if (pObject == null)
				throw new ArgumentNullException(nameof(pObject));
			var lSerializer = ReflectionUtils.GetXmlSerializer(pObject.GetType(), pExtraTypes?.ToArray());
			using (var lWriter = new StringWriter(CultureInfo.InvariantCulture))
			{
				lSerializer.Serialize(lWriter, pObject);
				return lWriter.ToString();
			}
		}

		/// <summary>
		/// Reads an object of type <typeparamref name="T"/> from XML text written by <see cref="SerializeAsXML{T}"/>;
		/// <paramref name="pKnownTypes"/> are the further types the text may hold.
		/// </summary>
		public static T DeserializeFromXML<T>(this string pXml, IEnumerable<Type> pKnownTypes = null)
		{
			if (pXml == null)
				throw new ArgumentNullException(nameof(pXml));
			Type[] lExtraTypes = (pKnownTypes ?? Enumerable.Empty<Type>()).Where(t => t != typeof(T)).ToArray();
			var lSerializer = ReflectionUtils.GetXmlSerializer(typeof(T), lExtraTypes);
			using (var lReader = new StringReader(pXml))
			{
				return (T)lSerializer.Deserialize(lReader);
			}
		}
	}
}
