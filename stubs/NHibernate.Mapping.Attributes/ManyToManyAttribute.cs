// Stand-in for NHibernate.Mapping.Attributes (not served here): [ManyToMany], the entities a
// collection links to through its table, written as <many-to-many class=... column=... lazy=...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The collection before it links to entities of <see cref="ClassType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ManyToManyAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		private RestrictedLaziness? mLazy;

		public ManyToManyAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The linked class; NHibernate takes the collection's element type when not given.</summary>
		public Type ClassType { get; set; }

		/// <summary>The link table's column that refers to the linked entity.</summary>
		public string Column { get; set; }

		public RestrictedLaziness Lazy
		{
			get => mLazy ?? RestrictedLaziness.Proxy;
			set => mLazy = value;
		}

		internal override string ElementName => "many-to-many";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 2;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("class", HbmSerializer.GetNameWithAssembly(ClassType));
			pElement.Set("column", Column);
			pElement.Set("lazy", mLazy?.ToHbm());
		}
	}
}
