// Stand-in for NHibernate.Mapping.Attributes (not served here): [Index], the order column of a
// list, written as <index column=...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The index (order) column of the list before it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class IndexAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		public IndexAttribute(int pPosition) : base(pPosition)
		{
		}

		public string Column { get; set; }

		internal override string ElementName => "index";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 2;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("column", Column);
		}
	}
}
