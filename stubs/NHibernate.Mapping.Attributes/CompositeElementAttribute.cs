// Stand-in for NHibernate.Mapping.Attributes (not served here): [CompositeElement], collection
// elements made of several columns, written as <composite-element class=...>; the [Property]s after
// it on the same member name its columns.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The collection before it holds values of the class <see cref="ClassType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class CompositeElementAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "property", "many-to-one" }
		};

		public CompositeElementAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The element class.</summary>
		public Type ClassType { get; set; }

		internal override string ElementName => "composite-element";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 2;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			if (ClassType == null)
				pContext.Serializer.AddError("<composite-element> in " + pContext.Type.FullName + " needs a ClassType.");
			pElement.Set("class", HbmSerializer.GetNameWithAssembly(ClassType));
		}
	}
}
