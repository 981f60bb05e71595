// Stand-in for NHibernate.Mapping.Attributes (not served here): HbmSerializer, which reads the
// mapping attributes of an assembly's classes by reflection and writes the hbm.xml document
// (urn:nhibernate-mapping-2.2) that NHibernate's Configuration reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Writes the hbm.xml mapping of the classes that carry [Class], [JoinedSubclass] or
	/// [UnionSubclass]. The attributes of a class or member are taken in the order of their
	/// positions; each element nests under the nearest earlier one that may contain it, and the
	/// children of an element are written in the order the hbm.xml schema wants. Subclasses are
	/// written at the top level with "extends", base classes before derived ones.
	/// </summary>
	public class HbmSerializer
	{
		#region Fields

		/// <summary>The namespace of NHibernate's mapping documents.</summary>
		public const string MappingNamespace = "urn:nhibernate-mapping-2.2";

		private static readonly string[][] sDocumentChildGroups =
		{
			new[] { "class", "joined-subclass", "union-subclass" }
		};

		private static readonly HbmSerializer sDefault = new HbmSerializer();

		private readonly StringBuilder mError = new StringBuilder();
		private readonly object mLock = new object();

		#endregion

		#region Properties

		/// <summary>
		/// The shared serializer.
		/// </summary>
		public static HbmSerializer Default => sDefault;

		/// <summary>
		/// The errors of the last <see cref="Serialize(Stream, Assembly)"/>, one a line; empty when
		/// there were none.
		/// </summary>
		public StringBuilder Error => mError;

		#endregion

		#region Serialize

		/// <summary>
		/// Writes the mapping of every mapped class of <paramref name="pAssembly"/> to
		/// <paramref name="pStream"/> as UTF-8 hbm.xml. The stream is left open. Problems (a class
		/// that cannot be loaded, an attribute that has no place) go to <see cref="Error"/>, and the
		/// rest is written.
		/// </summary>
		public void Serialize(Stream pStream, Assembly pAssembly)
		{
			if (pStream == null)
				throw new ArgumentNullException(nameof(pStream));
			if (pAssembly == null)
				throw new ArgumentNullException(nameof(pAssembly));

			lock (mLock)
			{
				mError.Clear();

				var document = new HbmElement("hibernate-mapping", sDocumentChildGroups);
				foreach (var type in GetMappedTypes(pAssembly))
					AddClass(document, type);

				var settings = new XmlWriterSettings
				{
					Encoding = new UTF8Encoding(false),
					Indent = true,
					CloseOutput = false
				};
				using (var writer = XmlWriter.Create(pStream, settings))
				{
					writer.WriteStartDocument();
					document.Write(writer);
					writer.WriteEndDocument();
				}
				pStream.Flush();
			}
		}

		#endregion

		#region Helpers

		internal void AddError(string pMessage)
		{
			mError.AppendLine(pMessage);
		}

		/// <summary>
		/// "Namespace.Type, Assembly" (nested and generic types as reflection names them), or null.
		/// A type of the core library is written by its full name alone, which NHibernate knows as
		/// a basic type (e.g. "System.String" with a length is a string column, not a serialized one).
		/// </summary>
		internal static string GetNameWithAssembly(Type pType)
		{
			if (pType == null)
				return null;
			if (pType.Assembly == typeof(object).Assembly)
				return pType.FullName;
			return pType.FullName + ", " + pType.Assembly.GetName().Name;
		}

		/// <summary>
		/// "true", "false" or null when not set.
		/// </summary>
		internal static string ToXml(bool? pValue)
		{
			return pValue.HasValue ? (pValue.Value ? "true" : "false") : null;
		}

		/// <summary>
		/// The nearest base class of the context's class that carries a class mapping attribute.
		/// </summary>
		internal static Type GetMappedBaseType(HbmContext pContext)
		{
			for (var type = pContext.Type.BaseType; type != null; type = type.BaseType)
			{
				if (IsMapped(type))
					return type;
			}
			pContext.Serializer.AddError(pContext.Type.FullName + " extends no mapped class.");
			return null;
		}

		private static bool IsMapped(Type pType)
		{
			return pType.IsDefined(typeof(ClassAttribute), false)
				|| pType.IsDefined(typeof(JoinedSubclassAttribute), false)
				|| pType.IsDefined(typeof(UnionSubclassAttribute), false);
		}

		/// <summary>
		/// The mapped classes, base classes before derived ones (NHibernate binds a subclass only
		/// after the class it extends), else in the order of their declaration.
		/// </summary>
		private IEnumerable<Type> GetMappedTypes(Assembly pAssembly)
		{
			Type[] types;
			try
			{
				types = pAssembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				foreach (var loaderException in ex.LoaderExceptions.Where(e => e != null))
					AddError("could not load a type of " + pAssembly.GetName().Name + ": " + loaderException.Message);
				types = ex.Types.Where(t => t != null).ToArray();
			}

			return types.Where(IsMapped)
				.OrderBy(InheritanceDepth)
				.ThenBy(t => t.MetadataToken)
				.ToList();
		}

		private static int InheritanceDepth(Type pType)
		{
			int depth = 0;
			for (var type = pType.BaseType; type != null; type = type.BaseType)
				depth++;
			return depth;
		}

		/// <summary>
		/// Adds the class element of <paramref name="pType"/> with the elements of its members.
		/// </summary>
		private void AddClass(HbmElement pDocument, Type pType)
		{
			var added = AddElements(pDocument, pType.GetCustomAttributes(false).OfType<BaseAttribute>(), new HbmContext(pType, null, this));
			var classElement = added.FirstOrDefault(e => pDocument.Children.Contains(e));
			if (classElement == null)
				return;

			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var members = pType.GetProperties(flags).OrderBy(p => p.MetadataToken).Cast<MemberInfo>()
				.Concat(pType.GetFields(flags).OrderBy(f => f.MetadataToken));
			foreach (var member in members)
			{
				var attributes = member.GetCustomAttributes(false).OfType<BaseAttribute>().ToList();
				if (attributes.Count > 0)
					AddElements(classElement, attributes, new HbmContext(pType, member, this));
			}
		}

		/// <summary>
		/// Places the elements of the attributes of one class or member below
		/// <paramref name="pParent"/>: in the order of their positions (containers first among equal
		/// positions, else as declared), each under the nearest earlier element that may contain it.
		/// Returns the elements made.
		/// </summary>
		private List<HbmElement> AddElements(HbmElement pParent, IEnumerable<BaseAttribute> pAttributes, HbmContext pContext)
		{
			var ordered = pAttributes.Select((a, i) => new { Attribute = a, Index = i })
				.OrderBy(a => a.Attribute.Position)
				.ThenBy(a => a.Attribute.Depth)
				.ThenBy(a => a.Index)
				.Select(a => a.Attribute);

			var made = new List<HbmElement>();
			var open = new Stack<HbmElement>();
			open.Push(pParent);
			var nested = new HbmContext(pContext.Type, null, this);

			foreach (var attribute in ordered)
			{
				while (open.Count > 0 && !open.Peek().Accepts(attribute.ElementName))
					open.Pop();

				if (open.Count == 0)
				{
					AddError("<" + attribute.ElementName + "> of " + pContext.Type.FullName
						+ (pContext.Member != null ? "." + pContext.Member.Name : "")
						+ " has no element to go into (position " + attribute.Position + ").");
					open.Push(pParent);
					continue;
				}

				var parent = open.Peek();
				var element = new HbmElement(attribute.ElementName, attribute.ChildGroups);
				attribute.AddXmlAttributes(element, parent == pParent ? pContext : nested);
				parent.Children.Add(element);
				made.Add(element);
				open.Push(element);
			}

			return made;
		}

		#endregion
	}
}
