// Stand-in for NHibernate.Mapping.Attributes (not served here): [Key], the foreign key column of a
// joined subclass (on the class) or of a collection (on the member), written as <key column=...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The key of the joined subclass or collection before it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class KeyAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		public KeyAttribute()
		{
		}

		public KeyAttribute(int pPosition) : base(pPosition)
		{
		}

		public string Column { get; set; }

		internal override string ElementName => "key";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 2;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("column", Column);
		}
	}
}
