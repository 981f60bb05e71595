/*
 * Names a property by string and reads its value or declared type from an object through
 * reflection. PropertyInfo lookups are cached per property name and runtime type in a static
 * dictionary shared by all instances. Equality and hashing use the name alone, compared
 * case-sensitively, and ToString wraps the name in brackets.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

namespace Cysaren.ServerSentinel.Conditions
{
	public class PropertyOperand : IOperand, IEquatable<PropertyOperand>
	{
		private readonly string mPropertyName;

		public string PropertyName => mPropertyName;

		public PropertyOperand(string pPropertyName)
		{
			// Null or empty names are rejected, so every lookup has a name to search for.
			if (string.IsNullOrEmpty(pPropertyName))
			{
				throw new ArgumentException("Must not be null or empty", nameof(pPropertyName));
			}
			mPropertyName = pPropertyName;
		}

		public bool Equals(PropertyOperand pOther)
		{
			return pOther != null
				? this == pOther ? true : string.Equals(PropertyName, pOther.PropertyName)
				: false;
		}

		public override bool Equals(object pObject)
		{
			if (pObject == null)
			{
				return false;
			}
			return ReferenceEquals(this, pObject)
				? true
				: pObject.GetType() == GetType() && Equals((PropertyOperand)pObject);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return PropertyName == null ? 0 : PropertyName.GetHashCode();
			}
		}

		/// <summary>
		/// Keyed by name and runtime type, since the same name can resolve to different properties
		/// on different types.
		/// </summary>
		private static readonly ConcurrentDictionary<Tuple<string, Type>, PropertyInfo> s_Cache = new ConcurrentDictionary<Tuple<string, Type>, PropertyInfo>();

		private static PropertyInfo GetProperty(string pPropertyName, Type pType) =>
			s_Cache.GetOrAdd(
				Tuple.Create(pPropertyName, pType),
				i =>
				{
					// GetProperty(string) matches the name exactly, including case. When it finds
					// nothing the factory throws, nothing is cached, and each later call searches
					// again and throws again.
					PropertyInfo lEntry = i.Item2.GetProperty(i.Item1);
					return lEntry != null
						? lEntry
						: throw new InvalidOperationException(
							string.Format(CultureInfo.InvariantCulture, "Could not find property '{0}' on type '{1}'.", pPropertyName, pType));
				});

		/// <summary>
		/// Returns the property's declared type rather than the runtime type of its value; the
		/// lookup uses pData's runtime type.
		/// </summary>
		public Type GetType(object pData)
		{
			return GetProperty(PropertyName, pData.GetType()).PropertyType;
		}

		public object GetValue(object pData)
		{
			if (pData == null)
			{
				throw new ArgumentNullException(nameof(pData));
			}

			PropertyInfo lEntry = GetProperty(PropertyName, pData.GetType());
			return lEntry.GetValue(pData);
		}

		public override string ToString()
		{
			return "[" + PropertyName + "]";
		}
	}
}
