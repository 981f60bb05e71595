// Stand-in for the maker's framework (Jam.ComponentModel): only the members the product calls.
using System;
using System.ComponentModel;
using Jam.ResourceUtils;

namespace Jam.ComponentModel
{
	/// <summary>
	/// A display name read from a resource class by key: the class's static property or
	/// ResourceManager entry of that name, or the display name a registered mapping gives the
	/// member of that name. Without any of these the key itself is shown.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		#region Construction

		/// <summary>
		/// Initializes the attribute with the resource class <paramref name="pResourceClass"/> and the key <paramref name="pResourceKey"/>.
		/// </summary>
		public LocalizedDisplayNameAttribute(Type pResourceClass, string pResourceKey)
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
		/// Gets the localized display name, read on each call so it follows the current UI culture.
		/// </summary>
		public override string DisplayName
		{
			get { return ResourceLookup.GetString(ResourceClass, ResourceKey) ?? ResourceKey; }
		}

		#endregion
	}
}
