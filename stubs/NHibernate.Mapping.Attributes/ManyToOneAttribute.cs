// Stand-in for NHibernate.Mapping.Attributes (not served here): [ManyToOne], a reference to another
// entity, written as <many-to-one name=... column=... class=... lazy=... cascade=...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member as a reference to another mapped class (a foreign key column).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ManyToOneAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		private Laziness? mLazy;

		public ManyToOneAttribute()
		{
		}

		public ManyToOneAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The property name; the member's name when not given.</summary>
		public string Name { get; set; }

		public string Column { get; set; }

		/// <summary>The referenced class; NHibernate takes the member's type when not given.</summary>
		public Type ClassType { get; set; }

		public Laziness Lazy
		{
			get => mLazy ?? Laziness.Proxy;
			set => mLazy = value;
		}

		/// <summary>The cascade styles, e.g. "all" or "save-update, replicate".</summary>
		public string Cascade { get; set; }

		internal override string ElementName => "many-to-one";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 1;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", pContext.NameOrMember(Name, ElementName));
			pElement.Set("access", pContext.AccessOrField(null));
			pElement.Set("class", HbmSerializer.GetNameWithAssembly(ClassType));
			pElement.Set("column", Column);
			pElement.Set("cascade", Cascade);
			pElement.Set("lazy", mLazy?.ToHbm());
		}
	}
}
