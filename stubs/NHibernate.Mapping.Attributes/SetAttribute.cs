// Stand-in for NHibernate.Mapping.Attributes (not served here): [Set], an unordered collection
// without duplicates, written as <set> holding its [Key] and its element.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member as a set.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class SetAttribute : CollectionBaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "key" },
			new[] { "element", "many-to-many", "composite-element" }
		};

		public SetAttribute()
		{
		}

		public SetAttribute(int pPosition) : base(pPosition)
		{
		}

		internal override string ElementName => "set";

		internal override string[][] ChildGroups => sChildGroups;
	}
}
