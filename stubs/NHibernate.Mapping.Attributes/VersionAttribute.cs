// Stand-in for NHibernate.Mapping.Attributes (not served here): [Version], the column that drives
// optimistic locking, written as <version name=... unsaved-value=...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member as the version of the class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class VersionAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		public VersionAttribute()
		{
		}

		/// <summary>The version value of an object that was never saved.</summary>
		public string UnsavedValue { get; set; }

		internal override string ElementName => "version";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 1;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", pContext.NameOrMember(null, ElementName));
			pElement.Set("access", pContext.AccessOrField(null));
			pElement.Set("unsaved-value", UnsavedValue);
		}
	}
}
