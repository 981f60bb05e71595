// Stand-in for the maker's framework, Jam.Reflection.ReflectionUtils.
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;
using System.Xml.Serialization;

namespace Jam.Reflection
{
	/// <summary>
	/// Reflection helpers.
	/// </summary>
	public static class ReflectionUtils
	{
		/// <summary>
		/// XmlSerializers made with extra types generate an assembly each time; they are kept here
		/// so that each combination is generated once.
		/// </summary>
		private static readonly ConcurrentDictionary<string, XmlSerializer> cSerializers = new ConcurrentDictionary<string, XmlSerializer>();

		/// <summary>
		/// The application settings of the running program.
		/// </summary>
		public static ApplicationSettingsBase Settings { get; set; }

		/// <summary>
		/// Returns the (shared) XmlSerializer of <paramref name="pType"/>.
		/// </summary>
		public static XmlSerializer GetXmlSerializer(Type pType)
		{
			return GetXmlSerializer(pType, null);
		}

		/// <summary>
		/// Returns the (shared) XmlSerializer of <paramref name="pType"/> that also knows <paramref name="pExtraTypes"/>.
		/// </summary>
		public static XmlSerializer GetXmlSerializer(Type pType, Type[] pExtraTypes)
		{
			Type[] lExtraTypes = pExtraTypes ?? new Type[0];
			string lKey = pType.AssemblyQualifiedName + "|" + string.Join("|", lExtraTypes.Select(t => t.AssemblyQualifiedName));
			return cSerializers.GetOrAdd(lKey, k => new XmlSerializer(pType, lExtraTypes));
		}
	}
}
