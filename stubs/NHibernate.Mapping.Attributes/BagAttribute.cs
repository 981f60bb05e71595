// Stand-in for NHibernate.Mapping.Attributes (not served here): [Bag], an unordered collection that
// may hold duplicates, written as <bag> holding its [Key] and its element.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member as a bag.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class BagAttribute : CollectionBaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "key" },
			new[] { "element", "many-to-many", "composite-element" }
		};

		public BagAttribute(int pPosition) : base(pPosition)
		{
		}

		internal override string ElementName => "bag";

		internal override string[][] ChildGroups => sChildGroups;
	}
}
