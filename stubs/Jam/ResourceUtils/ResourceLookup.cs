// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// Reads a text by key from a resource class: a designer class (static string property named
	/// like the key, or its static ResourceManager) or a type described by a registered mapping.
	/// </summary>
	internal static class ResourceLookup
	{
		private const BindingFlags cStatic = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		/// <summary>
		/// Returns the text stored under <paramref name="pKey"/> for <paramref name="pResourceClass"/>, or null.
		/// From a registered mapping of <paramref name="pResourceClass"/> the member's display name is taken,
		/// or its description when <paramref name="pDescription"/> is set.
		/// </summary>
		internal static string GetString(Type pResourceClass, string pKey, bool pDescription = false)
		{
			if (pResourceClass == null || string.IsNullOrEmpty(pKey))
				return null;

			PropertyInfo lProperty = pResourceClass.GetProperty(pKey, cStatic);
			if (lProperty != null && lProperty.PropertyType == typeof(string) && lProperty.GetIndexParameters().Length == 0)
			{
				try
				{
					string lValue = (string)lProperty.GetValue(null, null);
					if (lValue != null)
						return lValue;
				}
				catch (TargetInvocationException)
				{
					// A designer class whose resources are missing throws; the next sources are tried.
				}
			}

			PropertyInfo lManagerProperty = pResourceClass.GetProperty("ResourceManager", cStatic);
			if (lManagerProperty != null && typeof(ResourceManager).IsAssignableFrom(lManagerProperty.PropertyType))
			{
				try
				{
					ResourceManager lManager = (ResourceManager)lManagerProperty.GetValue(null, null);
					string lValue = lManager?.GetString(pKey, CultureInfo.CurrentUICulture);
					if (lValue != null)
						return lValue;
				}
				catch (TargetInvocationException)
				{
				}
				catch (MissingManifestResourceException)
				{
				}
			}

			for (Type lOwner = pResourceClass; lOwner != null; lOwner = lOwner.BaseType)
			{
				foreach (ITypeResourceAccessor lAccessor in ResourceProvider.DefaultInstance.GetTypeResources(lOwner))
				{
					IResourceAccessor lMember;
					if (lAccessor.MemberResourcesByName == null || !lAccessor.MemberResourcesByName.TryGetValue(pKey, out lMember) || lMember == null)
						continue;
					string lText = pDescription ? lMember.Description : lMember.DisplayName;
					if (!string.IsNullOrEmpty(lText))
						return lText;
				}
			}
			return null;
		}
	}
}
