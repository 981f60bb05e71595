/*
 * Checks the health of one disk on a local or remote host over WMI and turns what it reads into
 * generated sensor values and a status. Check first finds the disk by its PNP device ID, then
 * takes one of two paths. For a SCSI disk on the local host it reads an NVMe health log; for any
 * other disk it reads the raw failure-predict data and thresholds and compares each attribute.
 * Both paths fill the same issue list and generated value list, which then drive the code
 * generator that builds the stored SensorData.
 */
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Jam.Net;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Components;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Management.WMI;
using Cysaren.ServerSentinel.SensorControls;
using Jam.TemplateEngine;
using Jam.Win32Wrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Sensors
{
  [NHibernate.Mapping.Attributes.JoinedSubclass(0, ExtendsType = typeof(Sensor))]
  [NHibernate.Mapping.Attributes.Key(1, Column = "Sensor_Id")]
  [SensorEditor(typeof(EditSensorSmart))]
  [DataContract]
  [SentinelObject(HelpUrl = "Sensors_SmartSensor.html")]
  [TypeCategory(SensorCategory.Harddisk)]
  public class SmartSensor : Sensor, IListHarddisks, IHasCredential, IHasCredential<Net.Credential>, IHasCredentialReadOnly<Net.Credential>, IDescriptive
  {
    /// <summary>
    /// Used as the template-engine source name of Host and as the name raised on property change
    /// when Host is set.
    /// </summary>
    private const string UncHostPropertyName = "UncHost";
    private const string DiskNamePropertyName = "DiskName";
    private static readonly ILog Log = LogManager.GetLogger(typeof(Cysaren.ServerSentinel.Sensors.SmartSensor));
    private Net.Credential credential;
    private string diskName;
    private string host;
    private Guid? credentialGuid;
    /// <summary>
    /// Built on first use by NumericNameRegex and then shared by all instances.
    /// </summary>
    private static Regex numericNameRegex;

    /// <summary>
    /// Holds the disk's PNP device ID, which Check compares with Win32_DiskDrive.PNPDeviceID and
    /// also uses to build the WMI instance name.
    /// </summary>
    [NHibernate.Mapping.Attributes.Property(Length=255)]
    [TemplateEngineSource(DiskNamePropertyName, "Sensor")]
    [ImportantProperty]
    [DataMember]
    public virtual string DiskName
    {
      get
      {
        return diskName;
      }
      set
      {
        diskName = value.Truncate(255);
      }
    }

    /// <summary>
    /// Always stored in UNC form: setting "srv01" stores "\\srv01", while "\\srv01" is kept as it
    /// is.
    /// </summary>
    [NHibernate.Mapping.Attributes.Property(Length=255)]
    [TemplateEngineSource(UncHostPropertyName, "Sensor")]
    [ImportantProperty]
    [DataMember]
    public virtual string Host
    {
      get
      {
        return host;
      }
      set
      {
        // A null value is ignored, so the previous host and the change notification both stay as
        // they were.
        if (value != null)
        {
          host = value;
          if (!host.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
          {
            host = @"\\" + host;
          }
          OnPropertyChanged(UncHostPropertyName);
        }
      }
    }

    /// <summary>
    /// Not written to XML; the XML form carries only CredentialGuid under the element name
    /// "Credential".
    /// </summary>
    [NHibernate.Mapping.Attributes.ManyToOne(0, Column="NetworkCredentials", ClassType=typeof(Net.Credential), Lazy=NHibernate.Mapping.Attributes.Laziness.Proxy)]
    [XmlIgnore]
    [DataMember]
    [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
    [Browsable(false)]
    public virtual Net.Credential Credential
    {
      get
      {
        return credential;
      }
      set
      {
        credential = value;
        // Keeps CredentialGuid in step with the credential. Setting CredentialGuid directly does
        // not change Credential.
        CredentialGuid = value == null ? (Guid?)null : value.Guid;
      }
    }

    [XmlElement("Credential")]
    public virtual Guid? CredentialGuid
    {
      get
      {
        return credentialGuid;
      }
      set
      {
        credentialGuid = value;
      }
    }

    /// <summary>
    /// Matches names that begin with one or more digits, such as "194"; Check leaves such attribute
    /// names out of the generated values.
    /// </summary>
    private static Regex NumericNameRegex
    {
      get
      {
        if (numericNameRegex == null)
        {
          numericNameRegex = new Regex(@"^\d{1,}", RegexOptions.Compiled);
        }
        return numericNameRegex;
      }
    }

    /// <summary>
    /// Gives the host without its UNC prefix: "\\srv01" becomes "srv01", and a null or empty host
    /// gives an empty string.
    /// </summary>
    public override string Target
    {
      get
      {
        string uncHost;
        uncHost = Host;
        if (string.IsNullOrEmpty(uncHost))
        {
          return string.Empty;
        }
        if (uncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
        {
          uncHost = uncHost.Substring(2, uncHost.Length - 2);
        }
        return uncHost;
      }
    }

    public override SensorData CreateSensorData()
    {
      return new SmartSensorData();
    }

    public override CheckResult Check()
    {
      byte[] vendorSpecific = null;
      byte[] vendorSpecificFailurePredict = null;
      GeneratedValueList generatedValueList = null;
      List<string> issuesFound = null;

      // True only when DiskName is null or empty; the check cannot find a disk without it, so it
      // ends with a warning.
      if (!string.IsNullOrEmpty(DiskName) == false)
      {
        return new CheckResult(SmartSensorResources.bjv, null, SensorStatus.WARNING);
      }
      // WMI takes a plain machine name, so any leading "\\" is removed. A null host is passed
      // through unchanged.
      string uncHost = Host;
      if (uncHost != null)
      {
        if (uncHost.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
        {
          uncHost = uncHost.Substring(2);
        }
      }
      WmiSession wmiSession = new WmiSession(uncHost, Credential);
      Win32_DiskDrive win32_DiskDrive;
      try
      {

        // Fetches only the three columns used later and takes the first disk whose PNPDeviceID
        // equals DiskName.
        win32_DiskDrive = wmiSession
        .Query<Win32_DiskDrive>()
        .Select(new System.Linq.Expressions.Expression<System.Func<Cysaren.ServerSentinel.Management.CIMV2.Win32_DiskDrive, object>>[]
        {
          x => x.Capabilities,
          x => x.DeviceID,
          x => x.InterfaceType

        })
        .Where(x => x.PNPDeviceID == DiskName).FirstOrDefault();
        if (win32_DiskDrive == null)
        {
          Log.WarnFormat("Unable to find disk '{0}' on host '{1}'.", DiskName, Host);
          return new CheckResult(SmartSensorResources.ble.FormatString(DiskName, Host), SensorStatus.WARNING);
        }
      }
      catch (System.Net.Sockets.SocketException exc)
      {
        return new CheckResult(exc.Message, exc, SensorStatus.WARNING);
      }

      // Starts at OK and is only ever raised to ERROR, so one failing attribute is enough to mark
      // the whole check as failed.
      SensorStatus worstResult = SensorStatus.OK;

      generatedValueList = new GeneratedValueList();
      issuesFound = new List<string>();

      // The storage driver classes name their instances after the device with a suffix: a DiskName
      // of "X" is looked up as "X_0".
      string instanceName = string.Format(CultureInfo.InvariantCulture, "{0}_0", DiskName);

      // A SCSI interface on the local host is read through the NVMe health log, because that path
      // calls a local device API rather than going through the WMI session.
      if (Network.IsLocalHost(Host) && win32_DiskDrive.InterfaceType.Equals("SCSI"))
      {
        worstResult = CheckSmartOnWin8Drives(win32_DiskDrive, issuesFound, generatedValueList);
      }
      else
      {
        try
        {
          Tuple<byte[], byte[]> smartAttributes = ReadSmartAttributes(wmiSession, instanceName);
          vendorSpecific = smartAttributes.Item1;
          vendorSpecificFailurePredict = smartAttributes.Item2;
        }
        catch (System.Net.Sockets.SocketException exc)
        {
          return new CheckResult(exc.Message, exc, SensorStatus.WARNING);
        }

        // No failure-predict data means the disk reports no such data, so the check ends with a
        // warning. Missing threshold data does not stop it.
        if (vendorSpecific == null)
        {
          Log.WarnFormat("Disk '{0}' on host '{1}' not supported.", DiskName, Host);
          return new CheckResult(SmartSensorResources.blf.FormatString(DiskName, Host), SensorStatus.WARNING);
        }

        SmartData smartData = new SmartData(vendorSpecific, vendorSpecificFailurePredict);
        foreach (SmartValue smart in smartData.Attributes)
        {
          // A threshold of 0 is never checked. With threshold 36, a value of 36 or lower fails,
          // while 37 passes.
          if (smart.Threshold > 0 && (smart.Threshold >= smart.Value))
          {
            worstResult = SensorStatus.ERROR;
            issuesFound.Add(SmartSensorResources.blg.FormatString(smart.AttributeType.ToString(), smart.Value, smart.Threshold));
          }
          string name = smart.AttributeType.ToString();
          if (NumericNameRegex.IsMatch(name) == false)
          {
            generatedValueList.Add(new GeneratedValue(name, smart.Value.ToString(CultureInfo.CurrentCulture), Parser.GetTypeOfValue(smart.Value).ToString()));
          }
        }
      }


      // The class specifier is built from the generated values. When it is null, an empty
      // SmartSensorData is stored instead.
      ClassSpecifierSmart smartSensorClassSpecifier = ClassSpecifierSmart.CreateClassSpecifier(generatedValueList);
      SmartSensorData smartSensorData = new SmartSensorData();
      if (smartSensorClassSpecifier != null)
      {
        smartSensorData = (SmartSensorData)CodeGenerator.Instance.CreateSensorDataInstance(smartSensorClassSpecifier, this);
        smartSensorClassSpecifier.ApplyData(smartSensorData, smartSensorClassSpecifier.PropertyDefinitionData);
      }
      // The text of the generated value list is stored both as the code generator specification
      // and as the result.
      smartSensorData.CodeGeneratorSpecification = generatedValueList.ToString();

      smartSensorData.Result = generatedValueList.ToString();
      SensorData = smartSensorData;

      if (issuesFound.Any())
      {
        // Two issues "a" and "b" give the message "a", a newline, then "b", with the worst status
        // found.
        return new CheckResult(issuesFound.Aggregate((a, b) => a + Environment.NewLine + b), worstResult);
      }

      return new CheckResult(worstResult);
    }

    /// <summary>
    /// Walks every public property of the NVMe health log by reflection. The critical-warning
    /// property becomes issue messages and an ERROR status, and every other property becomes a
    /// generated value. Unlike the attribute path, which types values through Parser, each value
    /// here is typed by the property's assembly-qualified type name.
    /// </summary>
    private static SensorStatus CheckSmartOnWin8Drives(Win32_DiskDrive win32_DiskDrive, List<string> issuesFound, GeneratedValueList generatedValueList)
    {
      SensorStatus worstResult = SensorStatus.OK;
      NvmeHealthInfoLog wmiHealthInfoEx = DeviceManagementApi.ReadSmartFromNvme(win32_DiskDrive.DeviceID);
      NvmeCriticalWarning criticalWarning;

      PropertyInfo[] properties = typeof(NvmeHealthInfoLog).GetProperties();
      for (int i = 0; i < properties.Length; i++)
      {
        PropertyInfo property = properties[i];
        if (property.Name.Equals("CriticalWarning"))
        {
          criticalWarning = wmiHealthInfoEx.CriticalWarning;
          // Individual warning flags are reported only when HasCriticalWarning is set. If it is
          // set but no known flag is, the status is still ERROR with no message.
          if (criticalWarning.HasCriticalWarning)
          {
            worstResult = SensorStatus.ERROR;
            if (criticalWarning.AvailableSpaceLow)
            {
              issuesFound.Add(SmartSensorResources.bih);
            }

            if (criticalWarning.ReadOnly)
            {
              issuesFound.Add(SmartSensorResources.bii);
            }

            if (criticalWarning.ReliabilityDegraded)
            {
              issuesFound.Add(SmartSensorResources.bij);
            }

            if (criticalWarning.TemperatureThreshold)
            {
              issuesFound.Add(SmartSensorResources.bik);
            }

            if (criticalWarning.VolatileMemoryBackupDeviceFailed)
            {
              issuesFound.Add(SmartSensorResources.bil);
            }
          }
        }
        else
        {
          generatedValueList.Add(new GeneratedValue(property.Name, property.GetValue(wmiHealthInfoEx).ToString(), property.PropertyType.AssemblyQualifiedName));
        }
      }

      return worstResult;
    }

    /// <summary>
    /// Reads the SMART data and the SMART thresholds of a hard disk.
    /// </summary>
    /// <param name="wmiSession">WMI session to query the data from.</param>
    /// <param name="deviceName">WMI instance name of the disk.</param>
    /// <returns>A tuple of the vendor specific data read from the hard disk and the failure predict thresholds.</returns>
    private static Tuple<byte[], byte[]> ReadSmartAttributes(WmiSession wmiSession, string deviceName)
    {
      byte[] vendorSpecific, vendorSpecificFailurePredict;

      // Only VendorSpecific is selected, and the first instance whose InstanceName matches
      // deviceName is used.
      MSStorageDriver_FailurePredictData failurePredictData = wmiSession.Query<MSStorageDriver_FailurePredictData>()
        .Select(new System.Linq.Expressions.Expression<System.Func<MSStorageDriver_FailurePredictData, object>>[]
        {
          x => x.VendorSpecific
        })
        .Where(x => x.InstanceName == deviceName).FirstOrDefault();
      vendorSpecific = failurePredictData?.VendorSpecific;

      MSStorageDriver_FailurePredictThresholds thresholdData = wmiSession.Query<MSStorageDriver_FailurePredictThresholds>()
      .Select(new System.Linq.Expressions.Expression<System.Func<MSStorageDriver_FailurePredictThresholds, object>>[]
      {
        x => x.VendorSpecific
      })
      .Where(x => x.InstanceName == deviceName).FirstOrDefault();
      vendorSpecificFailurePredict = thresholdData?.VendorSpecific;

      return Tuple.Create(vendorSpecific, vendorSpecificFailurePredict);
    }
  }
}
