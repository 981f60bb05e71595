using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Utils
{
	/// <summary>
	/// Static class disseminating common reflective access operations.
	/// </summary>
	public static class ReflectiveAccess
	{
		/// <summary>
		/// Returns the value of the property on <paramref name="pObj"/> named <paramref name="pPropertyName"/>
		/// </summary>
		/// <param name="pObj"></param>
		/// <param name="pPropertyName"></param>
		/// <returns></returns>
		public static string GetProperty(object pObj, string pPropertyName)
		{
			#region Parameter Validation

			if (pObj == null)
				throw new ArgumentNullException(Resources.Z0083_InvalidArg);
			if (pPropertyName == null)
				throw new ArgumentNullException(Resources.Z0083_InvalidParam);

			#endregion

			PropertyInfo[] lSrcProps = null;
			PropertyInfo lSrcProp = null;

			Type lStatsType = pObj.GetType();

			// initialize our list of properties
			lSrcProps = lStatsType.GetProperties();

			object lRetObj = null;

			try
			{
				// Iterating the properties if the selected type...
				foreach (PropertyInfo lSrcProp2 in lSrcProps)
				{
					lSrcProp = lSrcProp2;
					// ...until we encounter the specified property, and...
					if (lSrcProp.Name.Equals(pPropertyName))
					{
						// ...if this property can be read from...
						if (lSrcProp.CanRead)
						{
							// ...record its value below and return...

							lRetObj = lSrcProp.GetValue(pObj, null);

							// A null property value is returned as an empty string, so callers
							// cannot tell null from an empty value.
							if (lRetObj == null)
								return string.Empty;

							return lRetObj.ToString();
						}

						// A matching property without a getter fails immediately instead of
						// continuing the search.
						throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.Z0099_CantReadFromProp, pPropertyName, pObj));
					}
				}
			}
			catch (TargetException pXcp)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.Z0100_CantFindPropOnObj, pPropertyName, pObj), pXcp);
			}
			catch (TargetParameterCountException pXcp)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.Z0106_CantFindPropOnObj, pPropertyName, pObj), pXcp);
			}
			catch (MethodAccessException pXcp)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.Z0098_CantReadFromProp, pPropertyName, pObj), pXcp);
			}
			catch (TargetInvocationException pXcp)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.Z0097_CantReadFromProp, pPropertyName, pObj), pXcp);
			}

			// Reached only when no public property has the given name.
			throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.Z0101_CantReadFromProp, pPropertyName, pObj));
		}

		/// <summary>
		/// Gets the static System.Type of the property on object <paramref name="pObj"/> named
		/// <paramref name="pPropertyName"/>
		/// </summary>
		/// <param name="pObj"></param>
		/// <param name="pPropertyName"></param>
		public static Type GetPropertyType(object pObj, string pPropertyName)
		{
			if (pObj == null)
				throw new ArgumentNullException(Resources.Z0083_InvalidArg);
			if (pPropertyName == null)
				throw new ArgumentNullException(Resources.Z0083_InvalidParam);

			Type lType;

			PropertyInfo[] lProperties = pObj.GetType().GetProperties();

			// Returns null if no public property has that name.
			lType = lProperties.Where(i => i.Name.Equals(pPropertyName))
			                   .Select(i => i.PropertyType)
			                   .FirstOrDefault();

			// Nullable value types are unwrapped, so an int? property reports int.
			if (lType != null
			    && lType.IsGenericType
			    && lType.GetGenericTypeDefinition() == typeof (Nullable<>))
			{
				lType = lType.GetGenericArguments()[0];
			}

			return lType;
		}

		/// <summary>
		/// Gets the value, via reflection, of the property named <paramref name="pPropertyName"/>
		/// on <paramref name="pSensorData"/>.
		/// </summary>
		/// <param name="pSensorData"></param>
		/// <param name="pPropertyName">The name of the public property on <paramref name="pSensorData"/></param>
		public static string GetProperty (SensorData pSensorData, string pPropertyName)
		{
			return GetProperty ((object)pSensorData, pPropertyName);
		}

	    /// <summary>
	    /// Determines if <paramref name="pCustomAttributeProvider"/> is not marked with an XmlIgnore attribute.
	    /// </summary>
	    /// <param name="pCustomAttributeProvider"></param>
	    /// <returns></returns>
	    public static bool IsSerializable(ICustomAttributeProvider pCustomAttributeProvider)
		{
			// Only attributes declared directly on the member count; inherited XmlIgnore is not
			// considered.
			return !pCustomAttributeProvider.IsDefined(typeof (XmlIgnoreAttribute), false);
		}

		/// <summary>
		/// Determines if <paramref name="pPropertyInfo"/> represents a NHibernate mapped property.
		/// </summary>
		/// <param name="pPropertyInfo"></param>
		/// <returns></returns>
		public static bool IsNHibernateProperty(PropertyInfo pPropertyInfo)
		{
			// test if the property is annotated with the NHibernate Property Attribute:
			if (pPropertyInfo.IsAttributeDefined<PropertyAttribute>(true))
				return true;

			if (pPropertyInfo.IsAttributeDefined<ManyToOneAttribute>(true))
				return true;

			return false;
		}
	}
}
