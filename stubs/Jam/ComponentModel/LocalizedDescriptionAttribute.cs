// Stand-in for the maker's framework (Jam.ComponentModel): only the members the product calls.
using System;
using System.ComponentModel;
using Jam.ResourceUtils;

namespace Jam.ComponentModel
{
	/// <summary>
	/// A description read from a resource class by key: the class's static property or
	/// ResourceManager entry of that name, or the description a registered mapping gives the
	/// member of that name. Without any of these the description is empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		#region Construction

		/// <summary>
		/// Initializes the attribute with the resource class <paramref name="pResourceClass"/> and the key <paramref name="pResourceKey"/>.
		/// </summary>
		public LocalizedDescriptionAttribute(Type pResourceClass, string pResourceKey)
		{
			ResourceClass = pResourceClass;
			ResourceKey = pResourceKey;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the resource class.
		/// </summary>
		public Type ResourceClass { get; }

		/// <summary>
		/// Gets the key of the text.
		/// </summary>
		public string ResourceKey { get; }

		/// <summary>
		/// Gets the localized description, read on each call so it follows the current UI culture.
		/// </summary>
		public override string Description
		{
			get { return ResourceLookup.GetString(ResourceClass, ResourceKey, true) ?? string.Empty; }
		}

		#endregion
	}
}
