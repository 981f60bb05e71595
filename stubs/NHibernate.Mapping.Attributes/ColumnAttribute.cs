// Stand-in for NHibernate.Mapping.Attributes (not served here): [Column], one column of the element
// before it (for example the columns of a multi-column user type), written as <column name=...>.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// A column of the element before it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public class ColumnAttribute : BaseAttribute
	{
		public ColumnAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The column name (may be quoted with backticks).</summary>
		public string Name { get; set; }

		internal override string ElementName => "column";

		internal override int Depth => 3;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			if (string.IsNullOrEmpty(Name))
				pContext.Serializer.AddError("<column> in " + pContext.Type.FullName + " needs a Name.");
			pElement.Set("name", Name);
		}
	}
}
