// Stand-in for NHibernate.Mapping.Attributes (not served here): the enumerations the mapping
// attributes take, each member written as the value the hbm.xml schema expects.
namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The lazy setting of a collection (set, bag, list): lazy="true|false|extra".
	/// </summary>
	public enum CollectionLazy
	{
		True,
		False,
		Extra
	}

	/// <summary>
	/// The lazy setting of a many-to-one: lazy="false|proxy|no-proxy".
	/// </summary>
	public enum Laziness
	{
		False,
		Proxy,
		NoProxy
	}

	/// <summary>
	/// The lazy setting of a many-to-many: lazy="false|proxy".
	/// </summary>
	public enum RestrictedLaziness
	{
		False,
		Proxy
	}

	/// <summary>
	/// How a collection is fetched: fetch="select|join|subselect".
	/// </summary>
	public enum CollectionFetchMode
	{
		Select,
		Join,
		Subselect
	}

	/// <summary>
	/// The polymorphism of a class: polymorphism="implicit|explicit".
	/// </summary>
	public enum PolymorphismType
	{
		Implicit,
		Explicit
	}

	/// <summary>
	/// The optimistic locking of a class: optimistic-lock="none|version|dirty|all".
	/// </summary>
	public enum OptimisticLockMode
	{
		None,
		Version,
		Dirty,
		All
	}

	/// <summary>
	/// The hbm.xml spelling of the enumeration values.
	/// </summary>
	internal static class MappingEnumExtensions
	{
		public static string ToHbm(this CollectionLazy pValue)
		{
			switch (pValue)
			{
				case CollectionLazy.False: return "false";
				case CollectionLazy.Extra: return "extra";
				default: return "true";
			}
		}

		public static string ToHbm(this Laziness pValue)
		{
			switch (pValue)
			{
				case Laziness.False: return "false";
				case Laziness.NoProxy: return "no-proxy";
				default: return "proxy";
			}
		}

		public static string ToHbm(this RestrictedLaziness pValue)
		{
			return pValue == RestrictedLaziness.False ? "false" : "proxy";
		}

		public static string ToHbm(this CollectionFetchMode pValue)
		{
			switch (pValue)
			{
				case CollectionFetchMode.Join: return "join";
				case CollectionFetchMode.Subselect: return "subselect";
				default: return "select";
			}
		}

		public static string ToHbm(this PolymorphismType pValue)
		{
			return pValue == PolymorphismType.Explicit ? "explicit" : "implicit";
		}

		public static string ToHbm(this OptimisticLockMode pValue)
		{
			switch (pValue)
			{
				case OptimisticLockMode.None: return "none";
				case OptimisticLockMode.Dirty: return "dirty";
				case OptimisticLockMode.All: return "all";
				default: return "version";
			}
		}
	}
}
