namespace Cysaren.ServerSentinel
{
  using System;
  using System.Collections.Generic;
  using System.Data.Common;
  using System.Linq;
  using NHibernate.Engine;
  using NHibernate.SqlTypes;
  using NHibernate.Type;
  using NHibernate.UserTypes;

  /// <summary>
  /// Maps one value of type T to one column per registered property; derived constructors call
  /// RegisterProperty in column order. A value whose columns are all null is handed to
  /// CreateInstance as an empty dictionary.
  /// </summary>
  [Serializable]
  public abstract class UserTypeBase<T> : IUserType
  {
    private readonly List<string> m_PropertyNames = new List<string>();
    private readonly List<IType> m_PropertyTypes = new List<IType>();

    public SqlType[] SqlTypes => m_PropertyTypes.SelectMany(i => i.SqlTypes(null)).ToArray();
    public Type ReturnedType => typeof (T);
    public abstract bool IsMutable { get; }

    /// <summary>
    /// Adds a column: the property name keys its value in CreateInstance and GetValues.
    /// </summary>
    protected void RegisterProperty(string pName, IType pType)
    {
      m_PropertyNames.Add(pName);
      m_PropertyTypes.Add(pType);
    }

    bool IUserType.Equals(object pObjectA, object pObjectB)
    {
      return Equals(pObjectA, pObjectB);
    }

    int IUserType.GetHashCode(object pObject)
    {
      return pObject == null ? 0 : pObject.GetHashCode();
    }

    #region Persistence
    public object NullSafeGet(DbDataReader pDataReader, string[] pNames, ISessionImplementor pSession, object pOwner)
    {
      var lValues = new Dictionary<string, object>();

      for (var i = 0; i < m_PropertyTypes.Count; i++)
      {
        var lValue = m_PropertyTypes[i].NullSafeGet(pDataReader, pNames[i], pSession, pOwner);

        // Null columns are left out, so a value stored as all nulls gives an empty dictionary.
        if (lValue != null)
          lValues.Add(m_PropertyNames[i], lValue);
      }

      return CreateInstance(lValues);
    }

    public void NullSafeSet(DbCommand pCommand, object pValue, int pIndex, ISessionImplementor pSession)
    {
      // A null value writes null into every column.
      var lValues = pValue == null ? null : GetValues((T) pValue);

      for (var i = 0; i < m_PropertyTypes.Count; i++)
      {
        object lValue = null;

        if (lValues != null)
          lValues.TryGetValue(m_PropertyNames[i], out lValue);

        m_PropertyTypes[i].NullSafeSet(pCommand, lValue, pIndex + i, pSession);
      }
    }
    #endregion

    object IUserType.DeepCopy(object pValue)
    {
      return pValue == null ? null : (object) DeepCopy((T) pValue);
    }

    public object Replace(object pOriginal, object pTarget, object pOwner)
    {
      // Immutable values and null can be shared as they are; only mutable ones are copied.
      if (!IsMutable || pOriginal == null)
        return pOriginal;

      return ((IUserType) this).DeepCopy(pOriginal);
    }

    public object Assemble(object pCached, object pOwner)
    {
      // Cached state is copied so the cache and the entity never share a mutable instance.
      return ((IUserType) this).DeepCopy(pCached);
    }

    public object Disassemble(object pValue)
    {
      return ((IUserType) this).DeepCopy(pValue);
    }

    /// <summary>
    /// Builds the value from the non-null column values, keyed by property name.
    /// </summary>
    protected abstract T CreateInstance(IDictionary<string, object> pPropertyValues);

    /// <summary>
    /// Gives the column values of a value, keyed by property name.
    /// </summary>
    protected abstract IDictionary<string, object> GetValues(T pValue);

    public abstract T DeepCopy(T pValue);
  }
}
