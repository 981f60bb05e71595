/*
 * Extension methods that turn System.Management property data into .NET types. A static table maps
 * each handled CimType to a CLR type; GetSystemType reads it and makes an array type for array
 * properties, and GetSystemValue uses that type to convert a property's value. ToNullable widens
 * value types to Nullable<T>, and Contains checks a qualifier collection by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Cysaren.ServerSentinel.Management
{
   public static class WmiExtensionMethods
   {
      /// <summary>
      /// Filled once by the static constructor and only read afterwards; a CimType absent here,
      /// such as CimType.None, makes GetSystemType throw KeyNotFoundException.
      /// </summary>
      private static readonly IDictionary<CimType, Type> gsc;

      static WmiExtensionMethods()
      {
         IDictionary<CimType, Type> goDictionary = new Dictionary<CimType, Type>();
         goDictionary.Add(CimType.Boolean, typeof(bool));
         goDictionary.Add(CimType.DateTime, typeof(DateTime));
         goDictionary.Add(CimType.SInt16, typeof(short));
         goDictionary.Add(CimType.String, typeof(string));
         goDictionary.Add(CimType.SInt64, typeof(long));
         goDictionary.Add(CimType.UInt16, typeof(ushort));
         goDictionary.Add(CimType.Real64, typeof(double));
         goDictionary.Add(CimType.Char16, typeof(char));
         goDictionary.Add(CimType.UInt64, typeof(ulong));
         goDictionary.Add(CimType.Object, typeof(object));
         // The field holds the same dictionary instance, so the entries added after this line
         // still land in it before any extension method can run.
         gsc = goDictionary;
         goDictionary.Add(CimType.Real32, typeof(float));
         goDictionary.Add(CimType.SInt32, typeof(int));
         goDictionary.Add(CimType.SInt8, typeof(sbyte));
         // References are mapped to string here, so reference-typed properties go through
         // Convert.ChangeType with that type.
         goDictionary.Add(CimType.Reference, typeof(string));
         goDictionary.Add(CimType.UInt8, typeof(byte));
         goDictionary.Add(CimType.UInt32, typeof(uint));
      }

      /// <summary>
      /// Names are compared ordinally ignoring case, so "key" matches "Key"; an empty collection
      /// gives false.
      /// </summary>
      public static bool Contains(this QualifierDataCollection pSource, string pQualifierName)
      {
         return pSource.Cast<QualifierData>().Any(i => i.Name.Equals(pQualifierName, StringComparison.OrdinalIgnoreCase));
      }

      public static Type GetSystemType(this PropertyData pPropertyData)
      {
         Type goResult = gsc[pPropertyData.Type];
         // For example, a UInt32 property flagged as an array yields uint[] rather than uint.
         if (pPropertyData.IsArray)
         {
            goResult = goResult.MakeArrayType();
         }
         return goResult;
      }

      public static object GetSystemValue(this PropertyData pPropertyData)
      {
         object goValue = pPropertyData.Value;
         // A null value returns null before any type lookup, so an unmapped CimType cannot throw
         // for null values.
         while (goValue?.GetType() == null)
         {
            return null;
         }

         Type goType = pPropertyData.GetSystemType();
         // CIM datetimes arrive as DMTF strings, so they are parsed by ManagementDateTimeConverter
         // instead of going through ChangeType.
         if (goType == typeof(DateTime))
         {
            return ManagementDateTimeConverter.ToDateTime(pPropertyData.Value.ToString());
         }
         // A value already of the mapped type is returned as is; for arrays this needs the exact
         // element type.
         if (goType.IsInstanceOfType(goValue))
         {
            return goValue;
         }
         // Any other value is converted with the invariant culture, and a value that cannot be
         // converted makes ChangeType throw.
         return Convert.ChangeType(pPropertyData.Value, goType, System.Globalization.CultureInfo.InvariantCulture);
      }

      public static Type ToNullable(this Type pSourceType)
      {
         // Reference types are returned unchanged, since they can already hold null.
         while (!pSourceType.IsValueType)
         {
            return pSourceType;
         }

         // An existing Nullable<T> is not wrapped again, so int? stays int?.
         if (pSourceType.IsGenericType && pSourceType.GetGenericTypeDefinition() == typeof(Nullable<>))
         {
            return pSourceType;
         }

         // For example, typeof(uint) becomes typeof(Nullable<uint>).
         return typeof(Nullable<>).MakeGenericType(pSourceType);
      }
   }
}
