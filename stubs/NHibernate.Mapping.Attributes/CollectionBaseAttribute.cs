// Stand-in for NHibernate.Mapping.Attributes (not served here): what [Set], [Bag] and [List] share,
// the xml attributes of a mapped collection (name, table, lazy, access, fetch, cascade,
// collection-type).
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// A mapped collection; the [Key], [Index] and element attributes after it on the same member
	/// are nested in it.
	/// </summary>
	public abstract class CollectionBaseAttribute : BaseAttribute
	{
		private CollectionLazy? mLazy;
		private CollectionFetchMode? mFetch;

		protected CollectionBaseAttribute()
		{
		}

		protected CollectionBaseAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The property name; the member's name when not given.</summary>
		public string Name { get; set; }

		/// <summary>The collection (or link) table.</summary>
		public string Table { get; set; }

		public CollectionLazy Lazy
		{
			get => mLazy ?? CollectionLazy.True;
			set => mLazy = value;
		}

		/// <summary>How NHibernate reaches the member, e.g. "nosetter.pascalcase-m-underscore".</summary>
		public string Access { get; set; }

		public CollectionFetchMode Fetch
		{
			get => mFetch ?? CollectionFetchMode.Select;
			set => mFetch = value;
		}

		/// <summary>The cascade styles, e.g. "all" or "save-update, replicate, delete-orphan".</summary>
		public string Cascade { get; set; }

		/// <summary>The collection type (an IUserCollectionType) NHibernate wraps the elements in.</summary>
		public Type CollectionTypeType { get; set; }

		internal override int Depth => 1;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", pContext.NameOrMember(Name, ElementName));
			pElement.Set("access", pContext.AccessOrField(Access));
			pElement.Set("table", Table);
			pElement.Set("lazy", mLazy?.ToHbm());
			pElement.Set("cascade", Cascade);
			pElement.Set("fetch", mFetch?.ToHbm());
			pElement.Set("collection-type", HbmSerializer.GetNameWithAssembly(CollectionTypeType));
		}
	}
}
