// Stand-in for NHibernate.Mapping.Attributes (not served here): [Generator], how identifiers are
// made, written as <generator class=...> inside the <id>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The identifier generator of the <see cref="IdAttribute"/> before it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class GeneratorAttribute : BaseAttribute
	{
		public GeneratorAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The generator, e.g. "native".</summary>
		public string Class { get; set; }

		internal override string ElementName => "generator";

		internal override int Depth => 2;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			if (string.IsNullOrEmpty(Class))
				pContext.Serializer.AddError("<generator> in " + pContext.Type.FullName + " needs a Class.");
			pElement.Set("class", Class);
		}
	}
}
