// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// Read access to the display texts and icons registered for a type or a member.
	/// </summary>
	public interface IResourceAccessor
	{
		#region Properties

		/// <summary>
		/// Gets the display name, or null when none was registered.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets the description, or null when none was registered.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Gets the registered icons in the order they were added.
		/// </summary>
		IList<Image> Icons { get; }

		#endregion
	}

	/// <summary>
	/// The resources of one type: its own texts and icons and those of its members.
	/// </summary>
	public interface ITypeResourceAccessor : IResourceAccessor
	{
		#region Properties

		/// <summary>
		/// Gets the type the resources describe.
		/// </summary>
		Type TargetType { get; }

		/// <summary>
		/// Gets the member resources keyed by member (properties, fields, enum members).
		/// </summary>
		IReadOnlyDictionary<MemberInfo, IResourceAccessor> MemberResourcesByMemberInfo { get; }

		/// <summary>
		/// Gets the member resources keyed by member name.
		/// </summary>
		IReadOnlyDictionary<string, IResourceAccessor> MemberResourcesByName { get; }

		#endregion
	}
}
