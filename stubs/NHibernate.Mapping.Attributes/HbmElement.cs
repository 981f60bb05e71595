// Stand-in for NHibernate.Mapping.Attributes (not served here): one element of the hbm.xml
// document HbmSerializer writes, with its xml attributes and nested elements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// An hbm.xml element being built; written with its children ordered as the schema wants.
	/// </summary>
	internal sealed class HbmElement
	{
		#region Fields

		public static readonly string[][] NoChildren = new string[0][];

		/// <summary>The members of a class that stand for one property, collection or association.</summary>
		public static readonly string[] MemberElements = { "property", "many-to-one", "set", "list", "bag" };

		private readonly List<KeyValuePair<string, string>> mAttributes = new List<KeyValuePair<string, string>>();
		private readonly List<HbmElement> mChildren = new List<HbmElement>();

		#endregion

		#region Constructors

		public HbmElement(string pName, string[][] pChildGroups)
		{
			Name = pName;
			ChildGroups = pChildGroups;
		}

		#endregion

		#region Properties

		public string Name { get; }

		public string[][] ChildGroups { get; }

		public IList<HbmElement> Children => mChildren;

		#endregion

		#region Methods

		/// <summary>
		/// Sets the xml attribute <paramref name="pName"/>; a null or empty value is left out.
		/// </summary>
		public void Set(string pName, string pValue)
		{
			if (string.IsNullOrEmpty(pValue))
				return;
			mAttributes.RemoveAll(a => a.Key == pName);
			mAttributes.Add(new KeyValuePair<string, string>(pName, pValue));
		}

		public string Get(string pName)
		{
			return mAttributes.Where(a => a.Key == pName).Select(a => a.Value).FirstOrDefault();
		}

		/// <summary>
		/// Whether the schema lets this element contain an element named <paramref name="pChildName"/>.
		/// </summary>
		public bool Accepts(string pChildName)
		{
			return GroupOf(pChildName) >= 0;
		}

		private int GroupOf(string pChildName)
		{
			for (int i = 0; i < ChildGroups.Length; i++)
			{
				if (Array.IndexOf(ChildGroups[i], pChildName) >= 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Writes the element; children are ordered by their schema group, and within a group
		/// they keep the order in which they were added.
		/// </summary>
		public void Write(XmlWriter pWriter)
		{
			pWriter.WriteStartElement(Name, HbmSerializer.MappingNamespace);
			foreach (var attribute in mAttributes)
				pWriter.WriteAttributeString(attribute.Key, attribute.Value);

			var ordered = mChildren.Select((c, i) => new { Child = c, Index = i })
				.OrderBy(c => GroupOf(c.Child.Name))
				.ThenBy(c => c.Index);
			foreach (var child in ordered)
				child.Child.Write(pWriter);

			pWriter.WriteEndElement();
		}

		#endregion
	}
}
