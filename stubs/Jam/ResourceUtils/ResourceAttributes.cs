// Stand-in for the maker's framework (Jam.Utils resource attributes, read by Jam.ResourceUtils):
// only the members the product calls.
using System;

namespace Jam.Utils
{
	/// <summary>
	/// Names the resource class (a designer class) that holds the texts of the members of the
	/// marked type, each named by <see cref="ResourceDisplayNameAttribute"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, Inherited = true)]
	public sealed class ResourceClassAttribute : Attribute
	{
		/// <summary>
		/// Initializes the attribute with the resource class <paramref name="pResourceClass"/>.
		/// </summary>
		public ResourceClassAttribute(Type pResourceClass)
		{
			ResourceClass = pResourceClass;
		}

		/// <summary>
		/// Gets the resource class.
		/// </summary>
		public Type ResourceClass { get; }
	}

	/// <summary>
	/// Names the resource entry that holds the display name of the marked member.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public sealed class ResourceDisplayNameAttribute : Attribute
	{
		/// <summary>
		/// Initializes the attribute with the resource entry <paramref name="pResourceName"/>.
		/// </summary>
		public ResourceDisplayNameAttribute(string pResourceName)
		{
			ResourceName = pResourceName;
		}

		/// <summary>
		/// Gets the name of the resource entry.
		/// </summary>
		public string ResourceName { get; }
	}
}
