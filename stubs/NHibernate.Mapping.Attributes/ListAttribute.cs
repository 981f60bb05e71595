// Stand-in for NHibernate.Mapping.Attributes (not served here): [List], an ordered collection, written
// as <list> holding its [Key], its [Index] (the order column) and its element.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member as a list whose order is kept in an index column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ListAttribute : CollectionBaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "key" },
			new[] { "index" },
			new[] { "element", "many-to-many", "composite-element" }
		};

		public ListAttribute(int pPosition) : base(pPosition)
		{
		}

		internal override string ElementName => "list";

		internal override string[][] ChildGroups => sChildGroups;
	}
}
