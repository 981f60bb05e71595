/*
 * Holds the text of one MIB module file with its path, and reads the module name and the IMPORTS
 * list out of that text with regular expressions. Both are worked out on first access and cached
 * in fields. Equality and the hash code look only at the content, so modules loaded from different
 * paths with identical text are equal, while ToString shows the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.SNMP.MIB
{
  public class MibModule: IEquatable<MibModule>
  {
    #region private Member ...

    #region private readonly Members ...

    private readonly System.Guid          m_Guid      = Guid.Empty;
    private readonly String               m_Content;
    private readonly String               m_FilePath;

    #endregion  // private readonly Members ...

    #region private volatile Member ...

    private String                        m_Name;
    private IEnumerable<String>           m_Imports;

    #endregion  // private volatile Member ...

    #region private static Members ...

    /// <summary>
    /// ModuleName is the text before DEFINITIONS on the same line, optionally followed by an
    /// IMPLICIT, EXPLICIT or AUTOMATIC TAGS clause before "::= BEGIN"; "IF-MIB DEFINITIONS ::=
    /// BEGIN" yields "IF-MIB".
    /// </summary>
    private static readonly Regex         smModuleNameRegex        = new Regex(@"(?<ModuleName>.*\w+)\s+DEFINITIONS\s+((?<Tag>IMPLICIT|EXPLICIT|AUTOMATIC)\s+TAGS\s+)?::=\s+BEGIN", RegexOptions.Compiled);
    /// <summary>
    /// With Singleline the dot also matches line breaks; ImportList is the text after IMPORTS up to
    /// a semicolon that directly follows a line break.
    /// </summary>
    private static readonly Regex         smImportsLinesRegex      = new Regex(@"(?<ImportSection>IMPORTS(?<ImportList>(.+\n)+?)(;))", RegexOptions.Compiled | RegexOptions.Singleline);
    /// <summary>
    /// Each match is a parenthesised run or a word with hyphen-joined parts, so "ifIndex,
    /// OBJECT-TYPE FROM SNMPv2-SMI" yields "ifIndex", "OBJECT-TYPE", "FROM" and "SNMPv2-SMI",
    /// keyword and module name included.
    /// </summary>
    private static readonly Regex         smImportsRegex           = new Regex(@"(?<Import>(\((.)*\))|(\w+(|-\w+)*))", RegexOptions.Compiled | RegexOptions.Singleline);

    #endregion  // private static Members ...

    #endregion  // private Member ...

    #region public Properties ...

    public virtual System.String Content
    {
      get { return m_Content; }
    } // Content

    public virtual System.String FilePath
    {
      get { return m_FilePath; }
    } // FilePath

    public virtual System.Guid Guid
    {
      get { return m_Guid; }
    } // Guid

    public virtual IEnumerable<String> Imports
    {
      get
      {
        if(m_Imports != null)
        {
          return m_Imports;
        } // if
        // Without an IMPORTS section the match fails and the group value is empty, which gives an
        // empty list.
        Match lImportsSection = smImportsLinesRegex.Match(Content);

        // ToList fixes the result, so enumerating the cached value does not rerun the regex.
        m_Imports = (from Match lImportMatch in smImportsRegex.Matches(lImportsSection.Groups["ImportList"].Value).OfType<Match>()
                     select lImportMatch.Groups["Import"].Value).ToList();

        m_Imports.IsEmpty();
        return m_Imports;
      }
    } // Imports

    public virtual System.String Name
    {
      get
      {
        // A failed match caches an empty string, which is not null, so the regex runs at most
        // once.
        if(m_Name == null)
        {
          Match lNameMatch = smModuleNameRegex.Match(m_Content);
          m_Name = lNameMatch.Groups["ModuleName"].Value;
        } // if
        return m_Name;
      }
    } // Name

    #endregion  // public Properties ...

    #region Constructor ...

    protected MibModule()
    {
    } // Constructor

    public MibModule(System.String pFilePath, System.String pContent)
    {
      if(String.IsNullOrEmpty(pFilePath))
      {
        throw new ArgumentException("Der Key der Datei ist ungültig!", "pKeyFile");
      } // if
      if(String.IsNullOrEmpty(pContent) == true)
      {
        throw new ArgumentException("Der Key der Datei ist ungültig!", "pContent");
      } // if
      m_FilePath = pFilePath;
      m_Content  = pContent;
    } // Constructor

    #endregion  // Constructor ...

    #region System.Object overrides, IEquatable<> ...

    public virtual bool Equals(MibModule pOtherMibModule)
    {
      if(pOtherMibModule == null)
      {
        return false;
      } // if
      if(ReferenceEquals(this, pOtherMibModule))
      {
        return true;
      } // if
      // Ordinal comparison of the full text; path and Guid play no part.
      return String.Equals(m_Content, pOtherMibModule.m_Content);
    } // Equals

    public override bool Equals(object pObject)
    {
      if(pObject == null)
      {
        return false;
      } // if
      if(ReferenceEquals(this, pObject))
      {
        return true;
      } // if
      // Here the runtime types must be identical, whereas the typed overload accepts any
      // MibModule.
      if(pObject.GetType() != GetType())
      {
        return false;
      } // if
      return Equals((MibModule)pObject);
    } // Equals

    public override int GetHashCode()
    {
      return m_Content.GetHashCode();
    } // GetHashCode

    public override string ToString()
    {
      return FilePath;
    } // ToString

    #endregion  // System.Object overrides, IEquatable<> ...
  } // class MibModule
} // namespace Cysaren.ServerSentinel.SNMP.MIB
