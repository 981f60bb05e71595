// Stand-in for NHibernate.Mapping.Attributes (not served here): the base of every mapping
// attribute. Each attribute stands for one hbm.xml element; its position orders the attributes of
// one class or member, and HbmSerializer nests each element under the nearest earlier element that
// the hbm.xml schema lets contain it.
using System;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>
	/// One hbm.xml element, placed by its <see cref="Position"/> among the attributes of the same
	/// class or member.
	/// </summary>
	public abstract class BaseAttribute : Attribute
	{
		#region Fields

		private readonly int mPosition;

		#endregion

		#region Constructors

		/// <summary>
		/// An attribute at position 0.
		/// </summary>
		protected BaseAttribute()
		{
		}

		/// <summary>
		/// An attribute at position <paramref name="pPosition"/>: lower positions come first, and a
		/// later element nests under the nearest earlier one that may contain it.
		/// </summary>
		protected BaseAttribute(int pPosition)
		{
			mPosition = pPosition;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The place of this element among the attributes of its class or member.
		/// </summary>
		public int Position => mPosition;

		/// <summary>
		/// The name of the hbm.xml element.
		/// </summary>
		internal abstract string ElementName { get; }

		/// <summary>
		/// The element names this element may contain, in the groups and order the hbm.xml schema
		/// wants them (the names of one group may be mixed).
		/// </summary>
		internal virtual string[][] ChildGroups => HbmElement.NoChildren;

		/// <summary>
		/// Orders attributes of the same position: containers before what they contain.
		/// </summary>
		internal abstract int Depth { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Writes the xml attributes of the element. <paramref name="pContext"/> names the mapped
		/// class, and the member when the element is the member's own element (not nested).
		/// </summary>
		internal abstract void AddXmlAttributes(HbmElement pElement, HbmContext pContext);

		#endregion
	}

	/// <summary>
	/// What an element is written for: the mapped class, and the member when the element stands
	/// directly for the member.
	/// </summary>
	internal sealed class HbmContext
	{
		public HbmContext(Type pType, System.Reflection.MemberInfo pMember, HbmSerializer pSerializer)
		{
			Type = pType;
			Member = pMember;
			Serializer = pSerializer;
		}

		/// <summary>The mapped class.</summary>
		public Type Type { get; }

		/// <summary>The member, or null for class elements and for elements nested in another.</summary>
		public System.Reflection.MemberInfo Member { get; }

		/// <summary>The serializer, which collects errors.</summary>
		public HbmSerializer Serializer { get; }

		/// <summary>
		/// <paramref name="pName"/> when given, else the member's name; reports an error when neither.
		/// </summary>
		public string NameOrMember(string pName, string pElementName)
		{
			if (!string.IsNullOrEmpty(pName))
				return pName;
			if (Member != null)
				return Member.Name;
			Serializer.AddError("<" + pElementName + "> in " + Type.FullName + " needs a Name.");
			return null;
		}

		/// <summary>
		/// "field" for a member that is a field (NHibernate reads properties by default), else
		/// <paramref name="pAccess"/>.
		/// </summary>
		public string AccessOrField(string pAccess)
		{
			if (!string.IsNullOrEmpty(pAccess))
				return pAccess;
			return Member is System.Reflection.FieldInfo ? "field" : null;
		}
	}
}
