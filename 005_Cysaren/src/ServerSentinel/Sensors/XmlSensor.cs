/*
 * Defines an XML-reading sensor, the data it produces and the class specifier that shapes that
 * data into a generated type. XmlSensor.Check loads the file at XmlPath, registers the prefixed
 * namespaces the document declares, evaluates each configured XPath and collects name, text and
 * inferred type into a GeneratedValueList. CreateClassSpecifier hashes the keys and types of that
 * list into a type name, CodeGenerator builds an XmlSensorData-derived instance, and
 * ClassSpecifierXml fills it from the same list. The list's text is stored in Result, and the
 * first one also in ClassSpecification, so the generated type can be rebuilt later from text
 * without rereading the file.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

using Jam;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SensorControls;
using Cysaren.ServerSentinel.Metadata;
using Jam.TemplateEngine;

using NHibernate.Mapping.Attributes;


#endregion

namespace Cysaren.ServerSentinel.Sensors
{
  #region XmlSensorData

  [DataContractAttribute]
  public class XmlSensorData : SensorData, IGenerateSubClassInterface
  {
    /// <summary>
    /// Key passed to the template engine attribute on Result below.
    /// </summary>
    private const string ResultTemplateKey = "XmlSensor_Result";
    private string m_CodeGeneratorSpecification;
    private string m_Result;

   #region Interfaces

    [Visibility(Visibility.None)]
    [Browsable(false)]
    public virtual string CodeGeneratorSpecification
    {
      get
      {
        return m_CodeGeneratorSpecification;
      }
      set
      {
        // Values longer than 1024 characters are cut rather than rejected.
        m_CodeGeneratorSpecification = StringExtensions.Truncate(value, 1024);
      }
    }

   #endregion

    [Browsable(false)]
    [DataMember]
    [ImportantProperty]
    [TemplateEngineSourceAttribute(typeof(SizeSensorData), ResultTemplateKey, "TemplateEngine_Group_SensorData")]
    public virtual string Result
    {
      get
      {
        return m_Result;
      }
      set
      {
        m_Result = value;
      }
    }

    #region IGenerateSubClassInterface Members

    public virtual SensorData GenerateInterface()
    {
      return GenerateInterface(Result);
    }
    
    /// <summary>
    /// Builds the generated type from pResult, fills its properties from that list, then copies by
    /// reflection every public property of pSensorData whose name matches a writable property on
    /// the new instance. The copy runs after ApplyData, so a same-named source property overwrites
    /// the generated value. A null list returns this object unchanged.
    /// </summary>
    public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
    {
      if (pResult == null)
      {
        return this;
      }
      ClassSpecifierXml classSpecifierXml = XmlSensor.CreateClassSpecifier(pResult);
      XmlSensorData xmlSensorDataInstance = (XmlSensorData) CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierXml, DataOrigin);
      classSpecifierXml.ApplyData(xmlSensorDataInstance, ClassSpecifierXml.GetPropertyDefinitionData(pResult));
      PropertyInfo[] sourceProperties = pSensorData.GetType().GetProperties();
      for (int i = 0; i < sourceProperties.Length; i++)
      {
        PropertyInfo sourceProperty = sourceProperties[i];
        object propertyValue = sourceProperty.GetValue(pSensorData, null);
        PropertyInfo targetProperty = xmlSensorDataInstance.GetType().GetProperty(sourceProperty.Name);
        if (targetProperty != null && targetProperty.CanWrite)
        {
          targetProperty.SetValue(xmlSensorDataInstance, propertyValue, null);
        }
      }
      return xmlSensorDataInstance;
    }

    /// <summary>
    /// Rebuilds the generated type from the stored result text, so an instance holding only Result
    /// can recover its typed properties. Null or empty text returns this object itself, not a copy.
    /// </summary>
    public virtual SensorData GenerateInterface(string pResult)
    {
      if (string.IsNullOrEmpty(pResult))
      {
        return this;
      }
      ClassSpecifierXml classSpecifierXml = XmlSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
      XmlSensorData xmlSensorDataInstance = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierXml, DataOrigin) as XmlSensorData;
      // Shallow-copies this object's state, limited to the members of its base type, into the new
      // instance before the generated properties are applied.
      DataOperation.ShallowCopyObject<SensorData>(this, GetType().BaseType, xmlSensorDataInstance, null);
      classSpecifierXml.ApplyData(xmlSensorDataInstance, classSpecifierXml.PropertyDefinitionData);
      return xmlSensorDataInstance;
    }

    public XmlSensorData()
    {
    }
  #endregion
  }

  #endregion

  #region XmlSensor

  [SensorEditor(typeof(EditSensorXml))]
  [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
  [Key(1, Column = "Sensor_Id")]
  [SentinelObject(HelpUrl = "Sensors_XmlSensor.html")]
  [TypeCategory(SensorCategory.None)]
  [DataContractAttribute]
  public class XmlSensor : Sensor, IUseCodeGeneration
  {
    private string m_XmlPath;
    private string m_ClassSpecification;

    #region IUseCodeGeneration Members
    [ImportantProperty]
    [Property(Length = 1024)]
    [DataMember]
    public virtual string XmlPath
    {
      get
      {
        return m_XmlPath;
      }
      set
      {
        // Null or empty input is stored as null; any other value over 1024 characters throws
        // instead of being truncated, unlike ClassSpecification.
        if (value.IsNotNullOrEmpty())
        {
          if (value.Length > 1024)
          {
            throw
                new ArgumentException(
                string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.fsx,
                    1024), "value");
          }
          m_XmlPath = value;
        }
        else
        {
          m_XmlPath = null;
        }
      }
    }

    /// <summary>
    /// NHibernate maps the set to its own table of Name and Expression pairs, reached through the
    /// m_XPaths field since there is no setter.
    /// </summary>
    [Set(Lazy = CollectionLazy.Extra, Table = "XmlSensor_XPaths", Access = "nosetter.pascalcase-m-underscore", Fetch = CollectionFetchMode.Subselect)]
    [Key(1)]
    [CompositeElement(2, ClassType = typeof(XPath))]
    [Property(3, Name = "Name")]
    [Property(4, Name = "Expression")]
    [XmlIgnore]
    public virtual ICollection<XPath>
      XPaths
    {
      get
      {
        return m_XPaths;
      }
    }

    /// <summary>
    /// Array view of the same set for XML serialization, which cannot use the ICollection property
    /// marked XmlIgnore.
    /// </summary>
    [XmlArray(ElementName = "XPaths")]
    public virtual XPath[] XPathsDoNotUse
    {
      get
      {
        return m_XPaths.ToArray();
      }
      set
      {
        // A null array leaves the existing XPaths untouched; otherwise the contents are replaced
        // while the same collection instance is kept.
        if (value == null)
        {
          return;
        }
        m_XPaths.Clear();
        foreach (XPath item in value)
        {
          m_XPaths.Add(item);
        }
      }
    }

   #endregion

   #region Interfaces

   #region ISensor Members

    public override CheckResult
      Check()
    {
      // A missing or unset file fails the check before any parsing, with ERROR status.
      if (!File.Exists(XmlPath))
      {
        return new CheckResult(XmlSensorResources.kej, SensorStatus.ERROR);
      }
      CheckResult checkResult;
      try
      {
        XPathDocument document;
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // DTDs are parsed, but with a null XmlResolver no external DTDs or entities are fetched.
        readerSettings.DtdProcessing = DtdProcessing.Parse;
        readerSettings.XmlResolver = null;
        using (XmlReader reader = XmlReader.Create(XmlPath, readerSettings))
        {
          document = new XPathDocument(reader);
        }
        XPathNavigator navigator = document.CreateNavigator();
        XmlSensorData result = new XmlSensorData();
        GeneratedValueList valueList = new GeneratedValueList();
        SensorStatus status = SensorStatus.OK;
        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(navigator.NameTable);
        navigator.MoveToRoot();
        // Walks every element in document order so that prefixes declared anywhere, not only on
        // the root, can be used in the configured XPath expressions.
        while (navigator.MoveToFollowing(XPathNodeType.Element))
        {
          foreach (KeyValuePair<string, string> ns in navigator.GetNamespacesInScope(XmlNamespaceScope.Local))
          {
            if (ns.Key.IsNotNullOrEmpty())
            {
              namespaceManager.AddNamespace(ns.Key, ns.Value);
            }
            else
            {
              // A default namespace has no prefix an XPath expression could name, so such a
              // document ends the scan with an exception.
              throw new SensorCheckException(Properties.Resources.jgj);
            }
          }
        }
        navigator.MoveToRoot();
        foreach (XPath xPath in XPaths)
        {
          // Only the first matching node is used; a missing node downgrades the status to WARNING
          // and that value is left out, and the status stays WARNING for the rest of the loop.
          XPathNavigator node = navigator.SelectSingleNode(xPath.Expression, namespaceManager);
          if (node == null)
          {
            status = SensorStatus.WARNING;
            continue;
          }
          // Elements with children yield their markup; otherwise the text value is used.
          string value = node.InnerXml.IsNullOrEmpty() ? node.Value : node.InnerXml;
          // The type is inferred from the text itself, so the same XPath can yield a different
          // type, and thus a different generated class, when its content changes form.
          valueList.Add(new GeneratedValue(xPath.Name, value, Parser.GetTypeOfValue(value).ToString()));
        }
        if (string.IsNullOrEmpty(ClassSpecification))
        {
          // Only the first successful check records the specification; later checks keep it even
          // if the values' shape changes.
          ClassSpecification = valueList.ToString();
        }
        ClassSpecifierXml classSpecifier = CreateClassSpecifier(valueList);
        if (classSpecifier != null)
        {
          result = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this) as XmlSensorData;
          classSpecifier.ApplyData(result, classSpecifier.PropertyDefinitionData);
        }
        // The raw list text is kept so GenerateInterface can rebuild the typed instance later.
        result.Result = valueList.ToString();
        SensorData = result;
        checkResult = new CheckResult(status);
      }
      catch (XmlException ex)
      {
        // Only XML parse errors are turned into an ERROR result here; other exceptions leave the
        // method.
        checkResult = new CheckResult(Properties.Resources.jgk, ex, SensorStatus.ERROR);
      }
      return checkResult;
    }

    /// <summary>
    /// Creates an XmlSensorData instance.
    /// </summary>
    /// <returns></returns>
    public override SensorData CreateSensorData()
    {
      return new XmlSensorData();
    }
    #endregion

    #region ICopyAll<Sensor> Members

    /// <summary>
    /// Locks the source, then the destination, copies base state, and gives the destination its own
    /// new set of the same XPath items so later edits on one sensor don't affect the other. The
    /// cast throws if the destination is not an XmlSensor.
    /// </summary>
    public override void CopyTo(Sensor pDestinationSensor)
    {
      lock (this)
      {
        lock (pDestinationSensor)
        {
          base.CopyTo(pDestinationSensor);
          XmlSensor CopyToXmlSensor = (XmlSensor) pDestinationSensor;
          CopyToXmlSensor.m_XPaths = new HashSet<XPath>(XPaths);
        }
      }
    }

    #endregion

    #region IUseCodeGeneration Members

    [Property(Length = 1024)]
    [Visibility(Visibility.None)]
    [Browsable(false)]
    [DataMember]
    public virtual string ClassSpecification
    {
      get
      {
        return m_ClassSpecification;
      }
      set
      {
        m_ClassSpecification = StringExtensions.Truncate(value, 1024);
      }
    }

    /// <summary>
    /// Rebuilt on every read from the stored specification text; with none stored, an empty list is
    /// used, which hashes the empty string.
    /// </summary>
    public virtual IClassSpecifier ClassSpecifier
    {
      get
      {
        GeneratedValueList valueList = new GeneratedValueList();
        if (!string.IsNullOrEmpty(ClassSpecification))
        {
          valueList = new GeneratedValueList(ClassSpecification);
        }
        return CreateClassSpecifier(valueList);
      }
    }

    #endregion

    #endregion

    #region Implementation

    /// <summary>
    /// The type name depends only on keys and types, not values, so results of the same shape share
    /// one generated type. For two values keyed Host and Port the hashed text is
    /// "Host:&lt;type&gt;;Port:&lt;type&gt;;", and the 32-byte SHA-256 digest becomes 64 lowercase
    /// hex characters after the resource prefix.
    /// </summary>
    public static ClassSpecifierXml CreateClassSpecifier(GeneratedValueList pValueList)
    {
      using (SHA256 sha = SHA256.Create())
      {
        sha.Initialize();
        string specification = string.Empty;
        foreach (GeneratedValue value in pValueList)
        {
          specification = specification + value.Key + ":" + value.Type + ";";
        }
        byte[] hash = sha.ComputeHash(new ASCIIEncoding().GetBytes(specification));
        // Capacity is prefix length plus 1 plus 256 >> 3 = 32, which is below the 64 hex
        // characters actually appended, so the builder may grow once.
        StringBuilder sb = new StringBuilder(Properties.Resources.irc.Length + 1 + (sha.HashSize >> 3));
        sb.Append(Properties.Resources.irc);
        for (int i = 0; i < hash.Length; i++)
        {
          sb.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x2}", hash[i]));
        }
        return new ClassSpecifierXml(sb.ToString(), pValueList.ToString());
      }
    }

    /// <summary>
    /// Same typed-instance path as the end of Check, but from result text supplied by the caller;
    /// it also records the text as ClassSpecification if none is stored yet.
    /// </summary>
    public virtual XmlSensorData StartClassSpecification(string pResult)
    {
      if (string.IsNullOrEmpty(ClassSpecification))
      {
        ClassSpecification = pResult;
      }
      ClassSpecifierXml classSpecifier = CreateClassSpecifier(new GeneratedValueList(pResult));
      XmlSensorData result;
      if (classSpecifier != null)
      {
        result = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this) as XmlSensorData;
        classSpecifier.ApplyData(result, classSpecifier.PropertyDefinitionData);
      }
      else
      {
        result = new XmlSensorData();
      }
      result.Result = pResult;
      return result;
    }

    [DataMember]
    private ICollection<XPath> m_XPaths = new HashSet<XPath>();

    public XmlSensor()
    {
    }

    #endregion
  }

  #endregion

  #region ClassSpecifierXml

  public class ClassSpecifierXml : ClassSpecifierBase
  {
    private readonly string m_Result;
    private List<PropDef> m_PropDef;

    #region IClassSpecifier Members

    /// <summary>
    /// Parsed lazily from the result text on first access and cached; later reads return the same
    /// list.
    /// </summary>
    public override IEnumerable<PropDef> PropertyDefinitionData
    {
      get
      {
        if (m_PropDef == null)
        {
          m_PropDef = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
        }
        return m_PropDef;
      }
    }

    #endregion

    public ClassSpecifierXml(string pTypeName, string pResult)
      : base(pTypeName)
    {
      m_Result = pResult;
      // XmlSensorData as base type matches the casts to XmlSensorData applied to generated
      // instances elsewhere in this code.
      BaseType = typeof(XmlSensorData);
    }

    #region Private Static
    /// <summary>
    /// Produces one PropDef per value in list order, copying key, value and type; an empty list
    /// gives an empty list.
    /// </summary>
    public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList
        pValueList)
    {
      List<PropDef>
          propDefList = new List<PropDef>();
      using (IEnumerator<GeneratedValue> values = pValueList.GetEnumerator())
      {
        while (values.MoveNext())
        {
          GeneratedValue value = values.Current;
          PropDef
              propDef = new PropDef();
          propDef.Name = value.Key;
          propDef.Value = value.Value;
          propDef.Type = value.Type;
          PropDef propertyDefinition = propDef;
          propDefList.Add(propertyDefinition);
        }
      }
      return propDefList;
    }

    public override string DescriptionOf(PropDef pPropertyDefinition)
    {
      // The description comes from Tag only when it holds a string; anything else, including null,
      // gives an empty string.
      string description = pPropertyDefinition.Tag as string;
      if (description == null)
      {
        return string.Empty;
      }
      return description;
    }

    public override string DisplayNameOf(PropDef pPropertyDefinition)
    {
      return pPropertyDefinition.Name;
    }
    #endregion
  }

  #endregion

  #region XmlSensorMetadata

  /// <summary>
  /// This class can be used to register metadata about the XmlSensor type
  /// and its members.
  /// </summary>
  public class XmlSensorMetadata : SensorMetadata<XmlSensor>
  {
    public XmlSensorMetadata(XmlSensor pSensor)
      : base(pSensor)
    {
      // Places XmlPath in a single configuration group labelled by a resource string.
      string groupConfigureXmlSensor = XmlSensorResources.kek;
      this.Group(
        groupConfigureXmlSensor,
        x =>
        {
          x.Property(y => y.XmlPath);
        });
    }
  }

  #endregion
}
