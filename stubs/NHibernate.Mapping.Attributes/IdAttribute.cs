// Stand-in for NHibernate.Mapping.Attributes (not served here): [Id], the identifier of a root
// class, written as <id name=... column=... type=... unsaved-value=...> holding its [Generator].
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// Maps the member as the identifier of the class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class IdAttribute : BaseAttribute
	{
		private static readonly string[][] sChildGroups =
		{
			new[] { "column" },
			new[] { "generator" }
		};

		private int? mLength;

		public IdAttribute(int pPosition) : base(pPosition)
		{
		}

		/// <summary>The property name; the member's name when not given.</summary>
		public string Name { get; set; }

		public string Column { get; set; }

		/// <summary>The NHibernate type name, e.g. "Int64".</summary>
		public string Type { get; set; }

		/// <summary>The identifier value of an object that was never saved.</summary>
		public string UnsavedValue { get; set; }

		public int Length
		{
			get => mLength ?? 0;
			set => mLength = value;
		}

		internal override string ElementName => "id";

		internal override string[][] ChildGroups => sChildGroups;

		internal override int Depth => 1;

		internal override void AddXmlAttributes(HbmElement pElement, HbmContext pContext)
		{
			pElement.Set("name", pContext.NameOrMember(Name, ElementName));
			pElement.Set("access", pContext.AccessOrField(null));
			pElement.Set("column", Column);
			pElement.Set("type", Type);
			pElement.Set("length", mLength?.ToString(System.Globalization.CultureInfo.InvariantCulture));
			pElement.Set("unsaved-value", UnsavedValue);
		}
	}
}
