// Stand-in for NHibernate.Mapping.Attributes (not served here): [Class], the root class of a mapped
// hierarchy, written as <class name="Type, Assembly" ...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the class as a root entity with its own table.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
	public class ClassAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "id" },
			new[] { "version" },
			HbmElement.MemberElements
		};

		private PolymorphismType? mPolymorphism;
		private OptimisticLockMode? mOptimisticLock;

		public ClassAttribute()
		{
		}

		/// <summary>The table; NHibernate takes the class name when none is given.</summary>
		public string Table { get; set; }

		public PolymorphismType Polymorphism
		{
			get => mPolymorphism ?? PolymorphismType.Implicit;
			set => mPolymorphism = value;
		}

		public OptimisticLockMode OptimisticLock
		{
			get => mOptimisticLock ?? OptimisticLockMode.Version;
			set => mOptimisticLock = value;
		}

		internal override string ElementName => "class";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 0;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", HbmSerializer.GetNameWithAssembly(pContext.Type));
			pElement.Set("table", Table);
			pElement.Set("polymorphism", mPolymorphism?.ToHbm());
			pElement.Set("optimistic-lock", mOptimisticLock?.ToHbm());
		}
	}
}
