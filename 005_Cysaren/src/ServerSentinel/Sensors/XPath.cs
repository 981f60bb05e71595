/*
 * Pairs a name with an XPath expression string. Equality and hashing look only at Name, so two
 * instances with the same name but different expressions count as equal, and a set keeps just one
 * of them. ToString yields the expression. An extension method lets any ICollection of XPath take
 * a name and an expression directly.
 */
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Sensors
  {
  public sealed class XPath
    {
    #region Properties (2) 

    public string Name { get; set; }
    public string Expression { get; set; }

    #endregion Properties 

    #region Constructors (2) 

    public XPath() { }
    public XPath(string pName, string pExpression)
      {
      Name = pName; Expression = pExpression;
      }

    #endregion Constructors 

    #region Methods (4) 

    // Private Methods (1) 

    private bool Equals(
      XPath pOther)
      {
      // Ordinal comparison; two null names are equal.
      return string.Equals(Name, pOther.Name);
      }

    // Public Methods (3) 

    public override bool Equals(
      object pObject)
      {
      if (pObject == null) return false;
      if (ReferenceEquals(this, pObject)) return true;
      var other = pObject as XPath;
      // Any object that is not an XPath, including a subclass attempt (the class is sealed),
      // compares unequal.
      return other != null && Equals(other);
      }

    public override int GetHashCode()
      {
      // A null Name hashes to 0, which stays consistent with Equals treating null names as equal.
      return Name?.GetHashCode() ?? 0;
      }

    public override string ToString()
      {
      return Expression;
      }

    #endregion Methods 
    }

  public static class XPathExtensionMethods
    {
    #region Methods (1) 

    // Public Methods (1)

    public static void Add(
      this ICollection<XPath> pSource,
      string pName,
      string pExpression)
      {
      // Builds the pair and defers to the collection's own Add, so duplicate handling is the
      // collection's.
      pSource.Add(new XPath(pName, pExpression));
      }

    #endregion Methods 
    }
  }
