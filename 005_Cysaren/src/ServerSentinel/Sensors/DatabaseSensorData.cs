/*
 * Holds a database sensor's query result text, a parsed result, the selected row count and a
 * stored code generator specification. Each string is passed through Truncate on assignment. The
 * GenerateInterface overloads build a class specifier with DatabaseSensor.CreateClassSpecifier and
 * ask CodeGenerator.Instance for an instance with the same DataOrigin. They then fill that
 * instance and return it, or return this unchanged when their input is empty or null.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
  {
  /// <summary>
  /// The SensorData class contains the results returned from SensorBase, after a successful query.
  /// </summary>
  [DataContract]
  public class DatabaseSensorData : SensorData, IGenerateSubClassInterface
    {
    #region Constants (2) 

    /// <summary>
    /// Keys under which Result and RowsSelected are offered to the template engine.
    /// </summary>
    private const string CSensorDataResult = "Result";
    private const string CSensorDataRowsSelected = "RowsSelected";

    #endregion Constants 

    #region Fields (4) 

    private string mCodeGeneratorSpecification;
    private string mParseResult;
    private string mResult;
    private int mRowsSelected;

    #endregion Fields 

    #region Properties (4) 

    /// <summary>
    /// Stores the compilable code, for the dynamic class
    /// </summary>
    [Browsable(false)]
    [Visibility(Visibility.None)]
    public virtual string CodeGeneratorSpecification
      {
      get { return mCodeGeneratorSpecification; }
      // The limit is 1024, lower than the 2048 used by ParseResult and Result.
      set { mCodeGeneratorSpecification = value.Truncate(1024); }
      }

    /// <summary>
    /// Result of applying a RegEx pattern, to the Result.
    ///
    /// This is a web interface shortcut for developers
    /// </summary>
    [Browsable(false)]
    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [Visibility(Visibility.None)]
    public virtual string ParseResult
      {
      get { return mParseResult; }
      set { mParseResult = value.Truncate(2048); }
      }

    /// <summary>
    /// Result from SensorDatabase query
    /// </summary>
    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(CSensorDataResult,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string Result
      {
      get { return mResult; }
      set { mResult = value.Truncate(2048); }
      }

    /// <summary>
    /// Number of rows returned by SensorDatabase query
    /// </summary>
    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [TemplateEngineSource(CSensorDataRowsSelected,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [Validation(Minimum = "0")]
    public virtual int RowsSelected
      {
      get { return mRowsSelected; }
      set { mRowsSelected = value; }
      }

    #endregion Properties 

    #region Methods (3) 

    // Public Methods (3) 

    public virtual SensorData GenerateInterface()
      {
      // Uses the stored specification, so a null or empty CodeGeneratorSpecification yields this
      // object itself.
      return GenerateInterface(CodeGeneratorSpecification);
      }

    public virtual SensorData GenerateInterface(
      string pResult)
      {
      // Nothing to generate from: the caller gets this instance back, not a copy.
      if (string.IsNullOrEmpty(pResult)) return this;

      // The raw string is wrapped in a GeneratedValueList so both overloads share one specifier
      // path.
      var lClassSpecifier = DatabaseSensor.CreateClassSpecifier(
        new GeneratedValueList(pResult));

      // The generated instance must derive from DatabaseSensorData, or this cast throws
      // InvalidCastException.
      DatabaseSensorData lDatabaseSensorData = (DatabaseSensorData)
        CodeGenerator.Instance.CreateSensorDataInstance(
          lClassSpecifier, DataOrigin);

      // Hands this object, typed by its runtime type, to DataOperation.ShallowCopyObject with the
      // new instance as target, before the specifier data is applied, so applied values win over
      // copied ones.
      DataOperation.ShallowCopyObject(
        this, GetType(), lDatabaseSensorData, null);

      lClassSpecifier.ApplyData(lDatabaseSensorData,
        lClassSpecifier.PropertyDefinitionData);

      return lDatabaseSensorData;
      }

    public virtual SensorData GenerateInterface(
      GeneratedValueList pResult, SensorData pSensorData)
      {
      // pSensorData is not checked and is read below, so it must not be null.
      if (pResult == null) return this;

      var lClassSpecifier =
        DatabaseSensor.CreateClassSpecifier(pResult);

      DatabaseSensorData lDatabaseSensorData =
        (DatabaseSensorData)
        CodeGenerator.Instance.CreateSensorDataInstance(
          lClassSpecifier, DataOrigin);

      // Property data comes from ClassSpecifierDatabase for the list, not from the specifier's own
      // PropertyDefinitionData as in the string overload.
      lClassSpecifier.ApplyData(lDatabaseSensorData,
        ClassSpecifierDatabase.GetPropertyDefinitionData(pResult));

      // Reflects over the runtime type of pSensorData, so public properties of derived types are
      // included.
      var lProperties = pSensorData.GetType().GetProperties();

      foreach (var lProperty in lProperties)
        {
        var lGeneratorProperty =
          lDatabaseSensorData.GetType().
          GetProperty(lProperty.Name);

        var lResult = lProperty.GetValue(pSensorData, null);

        // Values are copied only where the generated type has a writable property of the same
        // name. They are set after ApplyData, so they overwrite the applied data. A same-named
        // property of an unassignable type makes SetValue throw.
        if (lGeneratorProperty != null
          && lGeneratorProperty.CanWrite)
          lGeneratorProperty.
            SetValue(lDatabaseSensorData, lResult, null);
        }

      return lDatabaseSensorData;
      }

    #endregion Methods 
    }
  }
