// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// The registry of resource mappings: answers display names, descriptions and icons of types,
	/// members and enum values from what the registered mappings configured.
	/// </summary>
	public class ResourceProvider
	{
		#region Fields

		private static readonly ResourceProvider sDefaultInstance = new ResourceProvider();

		private readonly object mLock = new object();

		/// <summary>
		/// The registered accessors per described type; a later registration of the same mapping
		/// class for the same type replaces the earlier one, and later mappings are asked first.
		/// </summary>
		private readonly Dictionary<Type, List<ITypeResourceAccessor>> mAccessorsByType = new Dictionary<Type, List<ITypeResourceAccessor>>();

		#endregion

		#region Properties

		/// <summary>
		/// Gets the provider the product registers its mappings with.
		/// </summary>
		public static ResourceProvider DefaultInstance
		{
			get { return sDefaultInstance; }
		}

		#endregion

		#region Registration

		/// <summary>
		/// Registers the resources of one type.
		/// </summary>
		public void Register(ITypeResourceAccessor pAccessor)
		{
			if (pAccessor == null)
				throw new ArgumentNullException(nameof(pAccessor));
			Type lTarget = pAccessor.TargetType;
			if (lTarget == null)
				throw new ArgumentException("The accessor " + pAccessor.GetType() + " names no target type.", nameof(pAccessor));
			lock (mLock)
			{
				List<ITypeResourceAccessor> lList;
				if (!mAccessorsByType.TryGetValue(lTarget, out lList))
					mAccessorsByType.Add(lTarget, lList = new List<ITypeResourceAccessor>());
				lList.RemoveAll(i => i.GetType() == pAccessor.GetType());
				lList.Insert(0, pAccessor);
			}
		}

		/// <summary>
		/// Registers the resources of several types.
		/// </summary>
		public void Register(IEnumerable<ITypeResourceAccessor> pAccessors)
		{
			if (pAccessors == null)
				throw new ArgumentNullException(nameof(pAccessors));
			foreach (ITypeResourceAccessor lAccessor in pAccessors)
				Register(lAccessor);
		}

		/// <summary>
		/// Creates and registers every concrete <see cref="ResourceMapping{T}"/> defined in <paramref name="pAssembly"/>
		/// (types whose direct base type is ResourceMapping&lt;T&gt;, created through their parameterless constructor).
		/// </summary>
		public void RegisterMappings(Assembly pAssembly)
		{
			if (pAssembly == null)
				throw new ArgumentNullException(nameof(pAssembly));
			Type[] lTypes;
			try
			{
				lTypes = pAssembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				lTypes = ex.Types.Where(i => i != null).ToArray();
			}
			foreach (Type lType in lTypes)
			{
				if (lType.IsAbstract || lType.IsGenericTypeDefinition || lType.BaseType == null || !lType.BaseType.IsGenericType)
					continue;
				if (lType.BaseType.GetGenericTypeDefinition() != typeof(ResourceMapping<>))
					continue;
				Register((ITypeResourceAccessor)Activator.CreateInstance(lType, true));
			}
		}

		/// <summary>
		/// Returns the accessors registered for exactly <paramref name="pType"/>, the latest first.
		/// </summary>
		public IList<ITypeResourceAccessor> GetTypeResources(Type pType)
		{
			if (pType == null)
				return new ITypeResourceAccessor[0];
			lock (mLock)
			{
				List<ITypeResourceAccessor> lList;
				return mAccessorsByType.TryGetValue(pType, out lList) ? lList.ToArray() : new ITypeResourceAccessor[0];
			}
		}

		#endregion

		#region Lookups

		/// <summary>
		/// Returns the resources registered for <paramref name="pMember"/>: for a type its own
		/// resources (for a type generated at run time those of its base type), for an enum member or
		/// property those of the member, searched from the type the member was read from up through
		/// its base types. Returns null when no mapping names it.
		/// </summary>
		public IResourceAccessor GetResources(MemberInfo pMember)
		{
			if (pMember == null)
				return null;
			Type lType = pMember as Type;
			if (lType != null)
			{
				// A type generated at run time (such as a persistence proxy) is described by the type it derives from.
				for (; lType != null; lType = lType.Assembly.IsDynamic ? lType.BaseType : null)
				{
					IResourceAccessor lResult = GetTypeResources(lType).FirstOrDefault(i => !string.IsNullOrEmpty(i.DisplayName) || !string.IsNullOrEmpty(i.Description) || (i.Icons != null && i.Icons.Count > 0));
					if (lResult != null)
						return lResult;
				}
				return null;
			}

			for (Type lOwner = pMember.ReflectedType ?? pMember.DeclaringType; lOwner != null; lOwner = lOwner.BaseType)
			{
				foreach (ITypeResourceAccessor lAccessor in GetTypeResources(lOwner))
				{
					IResourceAccessor lResult;
					if (lAccessor.MemberResourcesByName != null && lAccessor.MemberResourcesByName.TryGetValue(pMember.Name, out lResult) && lResult != null)
						return lResult;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the resources registered for the enum value <paramref name="pValue"/>, or null.
		/// </summary>
		public IResourceAccessor GetResources(Enum pValue)
		{
			FieldInfo lField = GetEnumField(pValue);
			return lField == null ? null : GetResources(lField);
		}

		/// <summary>
		/// Returns the registered display name of <paramref name="pMember"/>, or null.
		/// </summary>
		public string GetDisplayName(MemberInfo pMember)
		{
			IResourceAccessor lResources = GetResources(pMember);
			return lResources == null || string.IsNullOrEmpty(lResources.DisplayName) ? null : lResources.DisplayName;
		}

		/// <summary>
		/// Returns the registered description of <paramref name="pMember"/>, or null.
		/// </summary>
		public string GetDescription(MemberInfo pMember)
		{
			IResourceAccessor lResources = GetResources(pMember);
			return lResources == null || string.IsNullOrEmpty(lResources.Description) ? null : lResources.Description;
		}

		/// <summary>
		/// Returns the registered display name of the enum value <paramref name="pValue"/>, or null.
		/// A combination of flags that is no single member gets the names of its flags, joined by ", ".
		/// </summary>
		public string GetDisplayName(Enum pValue)
		{
			if (pValue == null)
				return null;
			FieldInfo lField = GetEnumField(pValue);
			if (lField != null)
				return GetDisplayName(lField);
			return JoinFlags(pValue, GetDisplayName);
		}

		/// <summary>
		/// Returns the registered description of the enum value <paramref name="pValue"/>, or null.
		/// </summary>
		public string GetDescription(Enum pValue)
		{
			FieldInfo lField = GetEnumField(pValue);
			return lField == null ? null : GetDescription(lField);
		}

		/// <summary>
		/// Returns the registered icons of <paramref name="pMember"/> (empty when none).
		/// </summary>
		public IList<Image> GetIcons(MemberInfo pMember)
		{
			IResourceAccessor lResources = GetResources(pMember);
			return lResources == null || lResources.Icons == null ? new Image[0] : lResources.Icons;
		}

		/// <summary>
		/// Returns the registered icons of the enum value <paramref name="pValue"/> (empty when none).
		/// </summary>
		public IList<Image> GetIcons(Enum pValue)
		{
			FieldInfo lField = GetEnumField(pValue);
			return lField == null ? new Image[0] : GetIcons(lField);
		}

		/// <summary>
		/// Returns the registered icon of <paramref name="pMember"/> that is <paramref name="pSize"/> pixels wide;
		/// failing that the smallest wider one, failing that the widest. Null when there is no icon.
		/// </summary>
		public Image GetIcon(MemberInfo pMember, int pSize)
		{
			return SelectIcon(GetIcons(pMember), pSize);
		}

		/// <summary>
		/// Returns the registered icon of the enum value <paramref name="pValue"/> nearest to <paramref name="pSize"/>
		/// pixels, as <see cref="GetIcon(MemberInfo, int)"/> does; null when there is none.
		/// </summary>
		public Image GetIcon(Enum pValue, int pSize)
		{
			return SelectIcon(GetIcons(pValue), pSize);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Returns the field of the enum member <paramref name="pValue"/>, or null for a combination of flags or an undefined value.
		/// </summary>
		internal static FieldInfo GetEnumField(Enum pValue)
		{
			if (pValue == null)
				return null;
			Type lType = pValue.GetType();
			if (!Enum.IsDefined(lType, pValue))
				return null;
			return lType.GetField(Enum.GetName(lType, pValue), BindingFlags.Public | BindingFlags.Static);
		}

		/// <summary>
		/// Joins the texts of the single flags set in <paramref name="pValue"/>; null when the enum has no
		/// [Flags] or a flag has no text.
		/// </summary>
		internal static string JoinFlags(Enum pValue, Func<Enum, string> pText)
		{
			Type lType = pValue.GetType();
			if (!lType.IsDefined(typeof(FlagsAttribute), false))
				return null;
			ulong lBits = Convert.ToUInt64(pValue, System.Globalization.CultureInfo.InvariantCulture);
			List<string> lParts = new List<string>();
			foreach (Enum lFlag in Enum.GetValues(lType))
			{
				ulong lFlagBits = Convert.ToUInt64(lFlag, System.Globalization.CultureInfo.InvariantCulture);
				if (lFlagBits == 0 || (lFlagBits & (lFlagBits - 1)) != 0 || (lBits & lFlagBits) != lFlagBits)
					continue;
				string lText = pText(lFlag);
				if (lText == null)
					return null;
				lParts.Add(lText);
				lBits &= ~lFlagBits;
			}
			return lBits == 0 && lParts.Count > 0 ? string.Join(", ", lParts) : null;
		}

		private static Image SelectIcon(IList<Image> pIcons, int pSize)
		{
			if (pIcons == null || pIcons.Count == 0)
				return null;
			Image lExact = pIcons.FirstOrDefault(i => i.Width == pSize);
			if (lExact != null)
				return lExact;
			Image lLarger = pIcons.Where(i => i.Width > pSize).OrderBy(i => i.Width).FirstOrDefault();
			return lLarger ?? pIcons.OrderByDescending(i => i.Width).First();
		}

		#endregion
	}
}
