using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel.Attributes;
using Jam.ResourceUtils;
using Jam.Utils;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to types, properties and enum values: their localized texts and icons (from the
    /// registered resource mappings) and attribute and interface checks.
    /// </summary>
    public static class ReflectionExtensions
    {
        public static string GetDisplayName(this MemberInfo pMember)
        {
            return ResourceProviderExtensions.GetDisplayName(pMember);
        }

        public static string GetDisplayName(this Enum pValue)
        {
            return ResourceProviderExtensions.GetDisplayName(pValue);
        }

        /// <summary>
        /// Display name of the member named by a resource key "Namespace.Type.Member"; the key's
        /// last part when no such member is known.
        /// </summary>
        public static string GetDisplayName(this string pResourceKey)
        {
            if (string.IsNullOrEmpty(pResourceKey))
                return pResourceKey;

            int lDot = pResourceKey.LastIndexOf('.');
            if (lDot <= 0)
                return pResourceKey;

            string lTypeName = pResourceKey.Substring(0, lDot);
            string lMemberName = pResourceKey.Substring(lDot + 1);
            var lType = AppDomain.CurrentDomain.GetAssemblies()
                                 .SelectMany(GetLoadableTypes)
                                 .FirstOrDefault(t => t.FullName != null && (t.FullName == lTypeName || t.FullName.EndsWith("." + lTypeName, StringComparison.Ordinal)));
            var lMember = lType?.GetMember(lMemberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).FirstOrDefault();

            return lMember != null ? ResourceProviderExtensions.GetDisplayName(lMember) : lMemberName;
        }

        public static string GetDescription(this MemberInfo pMember)
        {
            return ResourceProviderExtensions.GetDescription(pMember);
        }

        public static string GetDescription(this Enum pValue)
        {
            return ResourceProviderExtensions.GetDescription(pValue);
        }

        public static Image GetIcon(this MemberInfo pMember, IconSize pSize)
        {
            return ResourceProviderExtensions.GetIcon(pMember, pSize);
        }

        public static Image GetIcon(this Enum pValue, IconSize pSize)
        {
            return ResourceProviderExtensions.GetIcon(pValue, pSize);
        }

        public static bool IsAttributeDefined<TAttribute>(this MemberInfo pMember, bool pInherit) where TAttribute : Attribute
        {
            return pMember.IsDefined(typeof(TAttribute), pInherit);
        }

        /// <summary>
        /// The first attribute of the type declared on the type or inherited, or null.
        /// </summary>
        public static TAttribute GetCustomAttribute<TAttribute>(this Type pType) where TAttribute : Attribute
        {
            return (TAttribute)Attribute.GetCustomAttribute(pType, typeof(TAttribute), true);
        }

        /// <summary>
        /// True when the type implements the interface; an open generic interface (e.g.
        /// IHasCredential&lt;&gt;) matches each of its constructed forms.
        /// </summary>
        public static bool ImplementsInterface(this Type pType, Type pInterface)
        {
            if (pType == null) throw new ArgumentNullException(nameof(pType));
            if (pInterface == null) throw new ArgumentNullException(nameof(pInterface));

            return (pInterface.IsAssignableFrom(pType) || pType.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == pInterface)) && pType != pInterface;
        }

        public static bool ImplementsInterface<TInterface>(this Type pType)
        {
            return pType.ImplementsInterface(typeof(TInterface));
        }

        /// <summary>
        /// True for the integral and floating-point types (also when nullable).
        /// </summary>
        public static bool IsNumeric(this Type pType)
        {
            var lType = Nullable.GetUnderlyingType(pType) ?? pType;
            if (lType.IsEnum)
                return false;

            switch (Type.GetTypeCode(lType))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for the integral types (also when nullable).
        /// </summary>
        public static bool IsInteger(this Type pType)
        {
            return pType.IsNumeric() && !pType.IsDecimal();
        }

        /// <summary>
        /// True for the floating-point and decimal types (also when nullable).
        /// </summary>
        public static bool IsDecimal(this Type pType)
        {
            var lType = Nullable.GetUnderlyingType(pType) ?? pType;
            return lType == typeof(float) || lType == typeof(double) || lType == typeof(decimal);
        }

        /// <summary>
        /// See <see cref="SentinelObjectAttribute.IsHidden"/>.
        /// </summary>
        public static bool IsHidden(this MemberInfo pMember)
        {
            return SentinelObjectAttribute.IsHidden(pMember);
        }

        /// <summary>
        /// See <see cref="VisibilityAttribute.CheckForVisibility"/>.
        /// </summary>
        public static bool CheckForVisibility(this ICustomAttributeProvider pProvider, Visibility pVisibility)
        {
            return VisibilityAttribute.CheckForVisibility(pProvider, pVisibility);
        }

        private static Type[] GetLoadableTypes(Assembly pAssembly)
        {
            try
            {
                return pAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
