// Stand-in for NHibernate.Mapping.Attributes (not served here): [UnionSubclass], a subclass whose
// table holds all its columns, written as a top-level <union-subclass> extending the nearest mapped
// base class.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the class as a subclass with a complete table of its own (table per concrete class).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
	public class UnionSubclassAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			HbmElement.MemberElements
		};

		public UnionSubclassAttribute()
		{
		}

		internal override string ElementName => "union-subclass";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 0;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", HbmSerializer.GetNameWithAssembly(pContext.Type));
			pElement.Set("extends", HbmSerializer.GetNameWithAssembly(HbmSerializer.GetMappedBaseType(pContext)));
		}
	}
}
