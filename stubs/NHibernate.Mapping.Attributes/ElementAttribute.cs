// Stand-in for NHibernate.Mapping.Attributes (not served here): [Element], the value elements of a
// collection, written as <element type=... column=... length=...>; the [Column]s after it nest in it.
using System;
using System.Globalization;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// The collection before it holds values of <see cref="TypeType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ElementAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		private int? mLength;

		public ElementAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The NHibernate type (or user type, or value class) of the elements.</summary>
		public Type TypeType { get; set; }

		public string Column { get; set; }

		public int Length
		{
			get => mLength ?? 0;
			set => mLength = value;
		}

		internal override string ElementName => "element";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 2;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("type", HbmSerializer.GetNameWithAssembly(TypeType));
			pElement.Set("column", Column);
			pElement.Set("length", mLength?.ToString(CultureInfo.InvariantCulture));
		}
	}
}
