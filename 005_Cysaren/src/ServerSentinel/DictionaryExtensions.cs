/*
 * Looks up a value in a PropertyInfo-keyed dictionary, such as the one CreateInstance receives, by
 * naming the property with a lambda.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Cysaren.ExtensionMethods;
#endregion

namespace Cysaren.ServerSentinel
{
  public static class DictionaryExtensions
  {
    public static object Get<T>(this IDictionary<PropertyInfo, object> pSource, Expression<Func<T, object>> pPropertyExpression)
    {
      return pSource[pPropertyExpression.GetPropertyInfo()];
    }
  }
}
