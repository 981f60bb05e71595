// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using Jam.Utils;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// Display names, descriptions and icons of types, members and enum values: what the registered
	/// mappings say, else what the member's attributes say, else the member's name. The methods are
	/// plain static methods, so they do not compete with the product's own extension methods of the same names.
	/// </summary>
	public static class ResourceProviderExtensions
	{
		#region Display name

		/// <summary>
		/// Returns the display name of a type or member: the registered one, else [DisplayName]
		/// (also LocalizedDisplayName), else [ResourceDisplayName] read from the [ResourceClass] of the
		/// declaring type, else the member's name.
		/// </summary>
		public static string GetDisplayName(MemberInfo pMember)
		{
			if (pMember == null)
				return string.Empty;
			string lResult = ResourceProvider.DefaultInstance.GetDisplayName(pMember);
			if (!string.IsNullOrEmpty(lResult))
				return lResult;

			DisplayNameAttribute lDisplayName = pMember.GetCustomAttribute<DisplayNameAttribute>(true);
			if (lDisplayName != null && !string.IsNullOrEmpty(lDisplayName.DisplayName))
				return lDisplayName.DisplayName;

			lResult = GetResourceDisplayName(pMember);
			if (!string.IsNullOrEmpty(lResult))
				return lResult;

			Type lType = pMember as Type;
			while (lType != null && lType.Assembly.IsDynamic && lType.BaseType != null)
				lType = lType.BaseType;
			return lType != null ? lType.Name : pMember.Name;
		}

		/// <summary>
		/// Returns the display name of an enum value, as <see cref="GetDisplayName(MemberInfo)"/> does
		/// for its member; a combination of flags gets the names of its flags, an undefined value its number.
		/// </summary>
		public static string GetDisplayName(Enum pValue)
		{
			if (pValue == null)
				return string.Empty;
			FieldInfo lField = ResourceProvider.GetEnumField(pValue);
			if (lField != null)
				return GetDisplayName(lField);
			return ResourceProvider.JoinFlags(pValue, GetDisplayName) ?? pValue.ToString();
		}

		#endregion

		#region Description

		/// <summary>
		/// Returns the description of a type or member: the registered one, else [Description]
		/// (also LocalizedDescription), else an empty string.
		/// </summary>
		public static string GetDescription(MemberInfo pMember)
		{
			if (pMember == null)
				return string.Empty;
			string lResult = ResourceProvider.DefaultInstance.GetDescription(pMember);
			if (!string.IsNullOrEmpty(lResult))
				return lResult;
			DescriptionAttribute lDescription = pMember.GetCustomAttribute<DescriptionAttribute>(true);
			return lDescription?.Description ?? string.Empty;
		}

		/// <summary>
		/// Returns the description of an enum value, as <see cref="GetDescription(MemberInfo)"/> does for its member.
		/// </summary>
		public static string GetDescription(Enum pValue)
		{
			FieldInfo lField = ResourceProvider.GetEnumField(pValue);
			return lField == null ? string.Empty : GetDescription(lField);
		}

		#endregion

		#region Icon

		/// <summary>
		/// Returns the registered icon of a type or member nearest to <paramref name="pSize"/> pixels, or null.
		/// </summary>
		public static Image GetIcon(MemberInfo pMember, int pSize)
		{
			return ResourceProvider.DefaultInstance.GetIcon(pMember, pSize);
		}

		/// <summary>
		/// Returns the registered icon of an enum value nearest to <paramref name="pSize"/> pixels, or null.
		/// </summary>
		public static Image GetIcon(Enum pValue, int pSize)
		{
			return ResourceProvider.DefaultInstance.GetIcon(pValue, pSize);
		}

		/// <summary>
		/// Returns the registered icon of a type or member of the size <paramref name="pSize"/> (or the nearest), or null.
		/// </summary>
		public static Image GetIcon(MemberInfo pMember, IconSize pSize)
		{
			return GetIcon(pMember, (int)pSize);
		}

		/// <summary>
		/// Returns the registered icon of an enum value of the size <paramref name="pSize"/> (or the nearest), or null.
		/// </summary>
		public static Image GetIcon(Enum pValue, IconSize pSize)
		{
			return GetIcon(pValue, (int)pSize);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Reads the text named by [ResourceDisplayName] on the member from the class named by
		/// [ResourceClass] on the member's type (or on the type itself).
		/// </summary>
		private static string GetResourceDisplayName(MemberInfo pMember)
		{
			ResourceDisplayNameAttribute lKey = pMember.GetCustomAttribute<ResourceDisplayNameAttribute>(true);
			if (lKey == null || string.IsNullOrEmpty(lKey.ResourceName))
				return null;
			Type lOwner = pMember as Type ?? pMember.DeclaringType;
			ResourceClassAttribute lClass = lOwner?.GetCustomAttribute<ResourceClassAttribute>(true);
			return lClass == null ? null : ResourceLookup.GetString(lClass.ResourceClass, lKey.ResourceName);
		}

		#endregion
	}
}
