/*
 * Lets NHibernate store a value of type T across several columns. A subclass registers properties,
 * and optionally a discriminator, in order, and that order fixes the column layout. Reads fetch
 * one value per column, using a type guessed from each property's CLR type, and pass them to the
 * subclass's CreateInstance. Writes read the properties back by reflection and bind them to
 * consecutive parameters. Caching and merging go through the subclass's DeepCopy.
 */
namespace Cysaren.ServerSentinel
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Reflection;
  using Cysaren.ExtensionMethods;
  using NHibernate;
  using NHibernate.Engine;
  using NHibernate.Type;
  using NHibernate.UserTypes;

  [Serializable]
  public abstract class CompositeUserTypeBase<T> : ICompositeUserType
  {
    /// <summary>
    /// Position i matches column i in reads, writes, PropertyNames and PropertyTypes, so the order
    /// of MapProperty and AddDiscriminator calls defines the columns.
    /// </summary>
    private readonly List<PropertyInfo> m_MappedProperties;

    protected CompositeUserTypeBase()
    {
      m_MappedProperties = new List<PropertyInfo>();
    }

    public string[] PropertyNames => m_MappedProperties.Select(i => i.Name).ToArray();
    public IType[] PropertyTypes => m_MappedProperties.Select(i => NHibernateUtil.GuessType(i.PropertyType)).ToArray();
    public Type ReturnedClass => typeof (T);
    public abstract bool IsMutable { get; }

    public virtual object Assemble(object pCached, ISessionImplementor pSession, object pOwner)
    {
      return ((ICompositeUserType) this).DeepCopy(pCached);
    }

    object ICompositeUserType.DeepCopy(object pValue)
    {
      return DeepCopy((T) pValue);
    }

    public virtual object Disassemble(object pValue, ISessionImplementor pSession)
    {
      return ((ICompositeUserType) this).DeepCopy(pValue);
    }

    /// <summary>
    /// Calls the static object.Equals, which returns true for two nulls and false when only one is
    /// null, before comparing with the instance Equals.
    /// </summary>
    bool ICompositeUserType.Equals(object pObjectA, object pObjectB)
    {
      return Equals(pObjectA, pObjectB);
    }

    int ICompositeUserType.GetHashCode(object pObject)
    {
      return pObject.GetHashCode();
    }

    public object GetPropertyValue(object pComponent, int pPropertyIndex)
    {
      var lPropInfo = m_MappedProperties[pPropertyIndex];

      return lPropInfo.GetValue(pComponent, null);
    }

    protected void AddDiscriminator()
    {
      m_MappedProperties.Add(new DiscriminatorPropertyInfo());
    }

    /// <summary>
    /// The lambda must select a property of T, such as p =&gt; p.SomeProperty. Each call appends
    /// one column after those already mapped.
    /// </summary>
    protected void MapProperty(Expression<Func<T, object>> pPropertyExpression)
    {
      if (pPropertyExpression == null)
        throw new ArgumentException("Null \"property expression\" parameter.");

      var lPropInfo = ((LambdaExpression) pPropertyExpression).GetPropertyInfo();

      m_MappedProperties.Add(lPropInfo);
    }

    #region Persistence
    public object NullSafeGet(System.Data.Common.DbDataReader pDataReader, string[] pNames, ISessionImplementor pSession, object pOwner)
    {
      var mappedProperties = new Dictionary<PropertyInfo, object>();

      string discriminator = null;

      // Walks the names by index, so pNames must list the columns in the same order as the mapped
      // properties.
      for (var i = 0; i < pNames.Length; i++)
      {
        // The discriminator is kept apart from the property values and handed to CreateInstance so
        // the subclass can choose which concrete type to build.
        if (m_MappedProperties[i] is DiscriminatorPropertyInfo)
          discriminator = NHibernateUtil.String.NullSafeGet(pDataReader, pNames[i], pSession).ToString();
        else
        {
          var value = NHibernateUtil.GuessType(m_MappedProperties[i].PropertyType).NullSafeGet(pDataReader, pNames[i], pSession, pOwner);
          mappedProperties.Add(m_MappedProperties[i], value);
        }
      }

      return CreateInstance(mappedProperties, discriminator);
    }

    public void NullSafeSet(System.Data.Common.DbCommand pCommand, object pValue, int pIndex, bool[] pSetTable, ISessionImplementor pSession)
    {
      // A null value binds null to each settable column.
      var lIndex = pIndex;

      for (var i = 0; i < m_MappedProperties.Count; i++)
      {
        // Skipped properties use no parameter. With three properties, pSetTable {true, false,
        // true} and pIndex 4, the first binds to parameter 4 and the third to parameter 5.
        if (pSetTable[i])
        {
          var lPropInfo = m_MappedProperties[i];
          // For the discriminator entry, GetValue yields the component's runtime type name, so
          // that name is what gets written.
          var lPropValue = pValue == null ? null : lPropInfo.GetValue(pValue, null);

          NHibernateUtil.GuessType(lPropInfo.PropertyType).NullSafeSet(pCommand, lPropValue, lIndex, pSession);
          lIndex++;
        }
      }
    }

    public object Replace(object pOriginal, object pTarget, ISessionImplementor pSession, object pOwner)
    {
      // Immutable values and null are returned as they are, while mutable ones are copied.
      if (!IsMutable || (pOriginal == null))
        return pOriginal;

      return ((ICompositeUserType) this).DeepCopy(pOriginal);
    }

    public void SetPropertyValue(object pComponent, int pPropertyIndex, object pValue)
    {
      var lPropInfo = m_MappedProperties[pPropertyIndex];
      lPropInfo.SetValue(pComponent, pValue, null);
    }

    /// <summary>
    /// Receives each non-discriminator value keyed by its PropertyInfo. The discriminator is null
    /// unless AddDiscriminator was called.
    /// </summary>
    protected abstract T CreateInstance(IDictionary<PropertyInfo, object> pPropertyValues, string pDiscriminator);
    #endregion

    protected abstract T DeepCopy(T pValue);

    [Serializable]
    private class DiscriminatorPropertyInfo : PropertyInfo
    {
      public override PropertyAttributes Attributes => throw new NotImplementedException();
      public override bool CanRead => throw new NotImplementedException();
      public override bool CanWrite => throw new NotImplementedException();
      public override Type DeclaringType => throw new NotImplementedException();
      public override string Name => "DiscriminatorPropertyInfo";
      public override Type PropertyType => typeof(string);
      public override Type ReflectedType => throw new NotImplementedException();

      public override MethodInfo[] GetAccessors(bool nonPublic)
      {
        throw new NotImplementedException();
      }

      public override object[] GetCustomAttributes(Type AttributeType, bool inherit)
      {
        throw new NotImplementedException();
      }

      public override object[] GetCustomAttributes(bool inherit)
      {
        throw new NotImplementedException();
      }

      public override MethodInfo GetGetMethod(bool nonPublic)
      {
        throw new NotImplementedException();
      }

      public override ParameterInfo[] GetIndexParameters()
      {
        throw new NotImplementedException();
      }

      public override MethodInfo GetSetMethod(bool nonPublic)
      {
        throw new NotImplementedException();
      }

      public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, System.Globalization.CultureInfo culture)
      {
        return obj.GetType().Name;
      }

      public override bool IsDefined(Type attributeType, bool inherit)
      {
        throw new NotImplementedException();
      }

      public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, System.Globalization.CultureInfo culture)
      {
      }
    }
  }
}
