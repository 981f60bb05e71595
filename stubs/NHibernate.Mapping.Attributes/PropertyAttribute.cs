// Stand-in for NHibernate.Mapping.Attributes (not served here): [Property], a mapped value, written
// as <property name=... column=... type=... length=...>; nested in a <composite-element> when it
// follows a [CompositeElement] on the same member.
using System;
using System.Globalization;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member (or, inside a composite element, the named property of the element class)
	/// to a column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public class PropertyAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" }
		};

		private int? mLength;
		private bool? mNotNull;
		private bool? mUnique;

		public PropertyAttribute()
		{
		}

		public PropertyAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The property name; the member's name when not given.</summary>
		public string Name { get; set; }

		public string Column { get; set; }

		/// <summary>The NHibernate type by name, e.g. "StringClob" or "Int64".</summary>
		public string Type { get; set; }

		/// <summary>The NHibernate type (or user type, or enum) by its class.</summary>
		public Type TypeType { get; set; }

		public int Length
		{
			get => mLength ?? 0;
			set => mLength = value;
		}

		public bool NotNull
		{
			get => mNotNull ?? false;
			set => mNotNull = value;
		}

		public bool Unique
		{
			get => mUnique ?? false;
			set => mUnique = value;
		}

		internal override string ElementName => "property";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 1;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", pContext.NameOrMember(Name, ElementName));
			pElement.Set("access", pContext.AccessOrField(null));
			pElement.Set("type", string.IsNullOrEmpty(Type) ? HbmSerializer.GetNameWithAssembly(TypeType) : Type);
			pElement.Set("column", Column);
			pElement.Set("length", mLength?.ToString(CultureInfo.InvariantCulture));
			pElement.Set("not-null", HbmSerializer.ToXml(mNotNull));
			pElement.Set("unique", HbmSerializer.ToXml(mUnique));
		}
	}
}
