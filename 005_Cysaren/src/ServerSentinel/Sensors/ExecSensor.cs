#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.CodeGeneration;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;
using System.Security.Cryptography;

#endregion


namespace Cysaren.ServerSentinel.Sensors
{
  /// <summary>
  /// The exec sensor is a faked sensor. Which could be used to execute an exe file and perform any action of the sentinel.
  /// The sensor doesn't retrieve any information it's a control sensor
  /// </summary>
  [SensorEditor(typeof(EditSensorExecute))]
  [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
  [Key(1, Column = "Sensor_Id")]
  [SentinelObject(HelpUrl = "Sensors_ScriptSensor.html")]
  [TypeCategory(Group.SensorCategory.None)] 
  [DataContract]
  public class ExecSensor : Sensor, IExecute, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive
  {
    /// <summary>
    /// used to get the property Filename
    /// </summary>
    public const string cPropertyFilename = "Filename";
    /// <summary>
    /// used to get the property Arguments
    /// </summary>
    public const string cPropertyArguments = "Arguments";
    /// <summary>
    /// used to get the property WorkingDirectory
    /// </summary>
    public const string cPropertyWorkingDirectory = "WorkingDirectory";
    /// <summary>
    /// used to get the property Host
    /// </summary>
    public const string cPropertyHost = "Host";
    /// <summary>
    /// used to get the property ConsoleInputText
    /// </summary>
    public const string cPropertyConsoleInputText = "ConsoleInputText";
    /// <summary>
    /// used to get the property WaitForExit
    /// </summary>
    public const string cPropertyWaitForExit = "WaitForExit";
    /// <summary>
    /// used to store the value of the property Filename
    /// </summary>
    private string fFilename;
    /// <summary>
    /// used to store the value of the property Arguments
    /// </summary>
    private string fArguments;
    /// <summary>
    /// used to store the value of the property Credential
    /// </summary>
    private Credential fCredential;
    /// <summary>
    /// used to store the value credential guid property
    /// </summary>
    private Guid? fCredentialGuid;
    /// <summary>
    /// used to store the value of the property LoadUserProfile
    /// </summary>
    private bool fLoadUserProfile;
    /// <summary>
    /// used to store the value of the property WorkingDirectory
    /// </summary>
    private string fWorkingDirectory;
    /// <summary>
    /// used to store the value of the property Host
    /// </summary>
    private string fHost;
    /// <summary>
    /// used to store the value of the property WaitForExit
    /// </summary>
    private bool fWaitForExit = true;

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public ExecSensor() : base() { }
   
    /// <summary>
    /// used to give a short hints about what the sensor is configured to monitor. Is shown in the lower listview in the configuration window in every line.
    /// </summary>
    public override string Information
    {
      get
      {
        return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExecSensorResources.jpi, Filename, Arguments);
      }
    }

    /// <summary>
    /// the exe name of the executable that is to be executed or a command line inside the target requested users shell
    /// (that would be cmd on Windows systems)
    /// </summary>
    [NHibernate.Mapping.Attributes.Property(Length = 255)]
    [TemplateEngineSource(cPropertyFilename, "Sensor")]
    [ImportantProperty]
    [DataMember]
    public virtual string Filename
    {
      get { return this.fFilename; }
      set
      {
        // Truncated to 255 characters to fit the mapped column length.
        fFilename = StringExtensions.Truncate(value, 255);
        OnPropertyChanged(cPropertyFilename);
      }
    }
    /// <summary>
    /// contents of the command line is used as command string
    /// </summary>
    [NHibernate.Mapping.Attributes.Property(Length = 255)]
    [TemplateEngineSource(cPropertyArguments, "Sensor")]
    [ImportantProperty]
    [DataMember]
    public virtual string Arguments
    {
      get { return this.fArguments; }
      set
      {
        fArguments = StringExtensions.Truncate(value, 255);
        OnPropertyChanged(cPropertyArguments);
      }
    }
    /// <summary>
    /// the impersonation credentials used to execute the exe file
    /// </summary>
    [NHibernate.Mapping.Attributes.ManyToOne(0, Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = NHibernate.Mapping.Attributes.Laziness.Proxy)]
    [Visibility(Visibility.None)]
    [Browsable(false)]
		[XmlIgnore]
		[DataMember]
    public virtual Credential Credential
    {
      get { return fCredential; }
      set
      {
        fCredential = value;
        // Keeps CredentialGuid in step with the credential object so XML serialization, which
        // ignores Credential, still carries the link. Assigning null clears the guid too. Setting
        // CredentialGuid alone does not change Credential.
        CredentialGuid = value == null ? null : (Guid?)value.Guid;
      }
    }
    /// <summary>
    /// this is just for serialization the guid of the credential.
    /// </summary>
    [XmlElement("Credential")]
    public virtual Guid? CredentialGuid
    {
      get { return fCredentialGuid; }
      set
      {
        fCredentialGuid = value;
      }
    }
    /// <summary>
    /// If a Windows user profile is to be loaded, or if it's already loaded.
    /// </summary>
    [NHibernate.Mapping.Attributes.Property]
    [Description("Whether the Windows user profile is to be loaded from the registry")]
    [DefaultValue(false)]
    [Obsolete("Not used anymore cause we are using impersonation which need to loaaded the profile")]
    public virtual bool LoadUserProfile
    {
      get { return this.fLoadUserProfile; }
      set { this.fLoadUserProfile = value; }
    }
    /// <summary>
    /// the working directory during the execution of the exec sensor.
    /// </summary>
    [NHibernate.Mapping.Attributes.Property(Length = 255)]
    [TemplateEngineSource(cPropertyWorkingDirectory, "Sensor")]
    [DataMember]
    public virtual string WorkingDirectory
    {
      get { return this.fWorkingDirectory; }
      set { this.fWorkingDirectory = StringExtensions.Truncate(value, 255); OnPropertyChanged(cPropertyWorkingDirectory); }
    }
    /// <summary>
    /// the host on which this sensor should run. If empty it will run on your local system.
    /// </summary>
    [NHibernate.Mapping.Attributes.Property(Length = 255)]
    [TemplateEngineSource(cPropertyHost, "Sensor")]
    [DataMember]
    public virtual string UncHost
    {
      // An empty host is replaced by the local machine name on first read and stored in the field,
      // so afterwards the sensor reports and persists that name instead of an empty value.
      get { return string.IsNullOrEmpty(this.fHost) ? this.fHost = Environment.MachineName : this.fHost; }
      set { this.fHost = StringExtensions.Truncate(value, 255); OnPropertyChanged(cPropertyWorkingDirectory); }
    }

    /// <summary>
    /// if true sensor waits until the command line program returns.
    /// </summary>
    [NHibernate.Mapping.Attributes.Property]
    [DefaultValue(true)]
		[DataMember]
    public virtual bool WaitForExit
    {
      get { return this.fWaitForExit; }
      set { this.fWaitForExit = value; }
    }

    /// <summary>
    /// Compiled once and shared by all instances because the pattern never changes.
    /// </summary>
    private static Regex considerPowerShell = new Regex("(ps1|cmd|bat)$", RegexOptions.Compiled);

    /// <summary>
    /// Tests if <see cref="Filename"/> is a powershell script or some kind of native cmd file.
    /// </summary>
    public virtual bool IsPowerShellScript
    {
      get
      {
        bool result = false;
        if (!string.IsNullOrEmpty(Filename))
        {
          // Matching is case-sensitive and looks only at the end of the filename.
          result = considerPowerShell.IsMatch(Filename);                    
        }
        return result;
      }
    }


    /// <summary>
    /// the error messages that explains which required input is missing for the sensor to run
    /// </summary>
    public override SettingsStatus SettingsInvalid
    {
      get
      {
        var result = SettingsStatus.Valid;
        var lResult = SettingsStatus.Valid;
        if (!string.IsNullOrEmpty(Filename))
        {
          // The flag is cleared before the base settings are read, and set when there is no
          // filename, so an unconfigured sensor is not reported as invalid.
          SettingsValidDeactivateTest = false;
          lResult = base.SettingsInvalid;
          var lHints = new List<string>();
          foreach (var lHint in base.SettingsHints)
            lHints.Add(lHint);
          result = SettingsStatus.Valid;
          // The working directory can only be checked against the local file system, so for a
          // remote host it is not verified.
          if (Jam.Net.Network.IsLocalHost(UncHost) && !string.IsNullOrEmpty(WorkingDirectory))
          {
            // Surrounding quotes are stripped because the directory may be entered quoted for use
            // on a command line, and Directory.Exists would reject the quotes.
            var lDir = WorkingDirectory.Trim('"');
            if (!System.IO.Directory.Exists(lDir))
            {
              lHints.Add(ExecSensorResources.jos);
              result = SettingsStatus.Invalid;
            }
          }
          // Hints are rebuilt only when a filename is set. With an empty filename the hints from
          // the previous evaluation stay in place.
          fSetttingsHints = lHints.ToArray();
        }
        else
          SettingsValidDeactivateTest = true;
        // A failure found here (missing working directory) takes precedence. Otherwise the result
        // of the base class checks is returned.
        return result == SettingsStatus.Valid ? lResult : result;        
      }
    }

    [XmlIgnore, Browsable(false)]
    private string[] fSetttingsHints = new string[]{};

    /// <summary>
    /// only valid if there is an ErrorMessage or the Result is Invalid
    /// </summary>
    [XmlIgnore, Browsable(false)]
    public override IEnumerable<string> SettingsHints => fSetttingsHints;              

    /// <summary>
    /// used by the action list in the lower left corner in the sensor configuration window
    /// </summary>
    public virtual Actions.Action Action { get { return null; } }

    /// <summary>
    /// the target specified by the sensor - the host without leading backslashes
    /// </summary>
    public override string Target
    {
      get
      {
        var lResult = UncHost;
        // Only one leading pair of backslashes is removed, e.g. "\\srv01" becomes "srv01".
        return lResult.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase) ? lResult.Substring(2) : lResult;
      }
    }

    /// <summary>
    /// this method is used to create code generation specificatin data that should be inserted into another program
    /// </summary>
    public static ClassSpecifierExec CreateClassSpecifier(GeneratedValueList pMessage)
    {
      StringBuilder lBuilder;
      byte[] lHash;
      int l;
      byte n;
      using (var hash = SHA256.Create())
      {
        hash.Initialize();
        var lValue = string.Empty;
        foreach (var lDefinition in pMessage)
          lValue += lDefinition.Key + "=$" + lDefinition.Type + "-";
        // The hash covers only the keys and types, e.g. "K=$T-" for one value, never the values
        // themselves. Outputs with the same shape therefore map to the same generated class name.
        // ASCII encoding turns non-ASCII characters into '?', so names differing only in such
        // characters hash alike.
        lHash = hash.ComputeHash(new System.Text.ASCIIEncoding().GetBytes(lValue));
        lBuilder = new StringBuilder(ExecSensorResources.jph.Length + 1 + (hash.HashSize >> 3));
        lBuilder.Append(ExecSensorResources.jph);
        l = 0;
        while (l < lHash.Length)
        {
          n = lHash[l];
          // Each byte becomes two uppercase hex digits, e.g. 10 gives "0A". The 32 bytes of
          // SHA-256 therefore append 64 characters to the prefix.
          lBuilder.Append(String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:X02}", n));
          l++;
        }
        return new ClassSpecifierExec(lBuilder.ToString(), pMessage.ToString());
      }
    }

    /// <summary>
    /// returns a new initialized instance of sensor data that is to be attached after the sensor was checked.
    /// </summary>
    public override SensorData CreateSensorData()
    {
      return new ExecSensorData();
    }
    
    /// <summary>
    /// this method is called by the sensor worker and in the sensor configuration window.
    /// Contains the logic that executed the sensor
    /// </summary>
    public override CheckResult Check()
    {
      var result = base.Check();
      ExecHelperData lData = default;
      try
      {
        // Errors are reported in two ways: as thrown exceptions, handled below, or as an exception
        // stored in the returned data, handled after the try block.
        lData = ExecHelper.ExecuteProcess(this);
      }
      catch (System.Runtime.InteropServices.COMException ex)
      {
        // COM failures are reported only as a warning. The other exception types below are errors.
        return new CheckResult(ExecSensorResources.jpo, ex, SensorStatus.WARNING);
      }
      catch (System.ComponentModel.Win32Exception ex)
      {
        return new CheckResult(ExecSensorResources.jop, ex, SensorStatus.ERROR);
      }
      catch (System.UnauthorizedAccessException ex)
      {
        return new CheckResult(ExecSensorResources.joo, ex, SensorStatus.ERROR);
      }
      catch (ExecutionException ex)
      {
        return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
      }

      // An exception captured during execution ends the check before any output is parsed.
      if (lData.Exception != null)
        return new CheckResult(lData.Exception.Message, lData.Exception, SensorStatus.ERROR);

      var lCodeGeneratorSpecification = lData.ErrorStream ?? string.Empty;
      var lResult = lData.OutputStream ?? string.Empty;

      int lExitCode = lData.ExitCode;
      ExecSensorData lSensorData = new ExecSensorData();
      // Output and error text are trimmed, so whitespace-only output counts as empty in the checks
      // below.
      lResult = lResult.Trim();
      lCodeGeneratorSpecification = lCodeGeneratorSpecification.Trim();
      var lMessage = new GeneratedValueList();
      // The whole trimmed output becomes a single generated value whose type is inferred from its
      // text.
      lMessage.Add(new GeneratedValue(ExecSensorResources.jpq, lResult, Parser.GetTypeOfValue(lResult).ToString()));
      ClassSpecifierExec lClassSpecifier = CreateClassSpecifier(lMessage);

      if (lClassSpecifier != null)
      {
        // The sensor data is an instance of a class generated from the specifier, so alert rules
        // can address the parsed value as a property.
        lSensorData = (CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifier, this) as ExecSensorData);
        lClassSpecifier.ApplyData(lSensorData, lClassSpecifier.PropertyDefinitionData);
      }
      else
        lSensorData = new ExecSensorData();

      lSensorData.CodeGeneratorSpecification = lMessage.ToString();
      lSensorData.ParseResult = lMessage.ToString();
      lSensorData.ErrorStreamContent = lCodeGeneratorSpecification;
      lSensorData.OutputStreamContent = lResult;
      lSensorData.ExitCode = lExitCode;
      // The data is attached before the error checks, so output, error text and exit code are kept
      // even when the check fails.
      SensorData = lSensorData;
      // A nonzero exit code is an error only when no rule reads ExitCode. If a rule uses it,
      // judging the code is left to that rule.
      if (lExitCode != 0)
      {
        if (!IsPropertyUsed<ExecSensorData>(Arg => Arg.ExitCode))
          return new CheckResult(ExecSensorResources.jot, SensorStatus.ERROR);
      }
      // Any text on the error stream fails the check, even with exit code 0.
      if (!string.IsNullOrEmpty(lSensorData.ErrorStreamContent))
        return new CheckResult(lSensorData.ErrorStreamContent, SensorStatus.ERROR);
      // An error message accompanied by an OK status is dropped, and a plain OK is returned.
      if (!string.IsNullOrEmpty(lData.ErrorMessage) && lData.Result == SensorStatus.OK)
        result = new CheckResult(SensorStatus.OK);
      else
        result = new CheckResult(lData.ErrorMessage, lData.Result);
      return result;
    }
  }


  /// <summary>
  /// The class specifier for the exec sensor
  /// </summary>
  public class ClassSpecifierExec : ClassSpecifierBase
  {
    /// <summary>
    /// Creates a new instance
    /// </summary>
    /// <param name="pTypeName">the class name of the unique class</param>
    /// <param name="pResult">the result which is to be parsed to take the current initial values and properties</param>
    public ClassSpecifierExec(string pTypeName, string pResult) : base(pTypeName) { 
      fResult = pResult;
      BaseType = typeof(ExecSensorData);
    }

    private readonly string fResult;

    private List<PropDef> fPropertiesDefinitionData;

    public override IEnumerable<PropDef> PropertyDefinitionData
    {
      // Parsed once on first access and cached. Later reads reuse the same list.
      get { return fPropertiesDefinitionData ?? (fPropertiesDefinitionData = GetPropertyDefinitionData(new GeneratedValueList(fResult))); }
    }

    /// <summary>
    /// this method converts a message into a property definition list
    /// </summary>
    /// <param name="pValue">the message with which shall be parsed</param>
    public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
    {
      var lResult = new List<PropDef>();
      foreach (var lValue in pValue)
      {
        var lDef = new PropDef();
        // Each generated value maps one-to-one to a property definition, keeping its key as the
        // property name.
        lDef.Value = lValue.Value;
        lDef.Type = lValue.Type;
        lDef.Name = lValue.Key;
        lResult.Add(lDef);
      }
      return lResult;
    }

    /// <summary>
    /// get the description of a property
    /// </summary>
    public override string DescriptionOf(PropDef pPropertyDefinition)
    {
      // Returns an empty description when the tag is missing or is not a string.
      return pPropertyDefinition.Tag as string ??  string.Empty; 
    }

    /// <summary>
    /// get the name of a property
    /// </summary>
    public override string DisplayNameOf(PropDef pPropertyDefinition)
    {
      return pPropertyDefinition.Name;
    }
  }
}
