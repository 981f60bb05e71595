// Stand-in for NHibernate.Mapping.Attributes (not served here): [JoinedSubclass], a subclass with
// its own table joined to its base class's table by a key, written as a top-level
// <joined-subclass name="Type, Assembly" extends="Base, Assembly" ...> that holds its [Key].
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the class as a subclass in a table of its own, joined to the table of
	/// <see cref="ExtendsType"/> (or, when that is not given, of the nearest mapped base class).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
	public class JoinedSubclassAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "key" },
			HbmElement.MemberElements
		};

		public JoinedSubclassAttribute()
		{
		}

		public JoinedSubclassAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The mapped class this one extends.</summary>
		public Type ExtendsType { get; set; }

		/// <summary>The table; NHibernate takes the class name when none is given.</summary>
		public string Table { get; set; }

		internal override string ElementName => "joined-subclass";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 0;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", HbmSerializer.GetNameWithAssembly(pContext.Type));
			pElement.Set("extends", HbmSerializer.GetNameWithAssembly(ExtendsType ?? HbmSerializer.GetMappedBaseType(pContext)));
			pElement.Set("table", Table);
		}
	}
}
