/*
 * Runs a configured WMI query against one host and stores the outcome as this sensor's result.
 * Check resets the sensor data, opens a WmiSession with UncHost and Credential, and runs Query
 * under ManagementPath. It then formats the returned objects into result text, and also stores a
 * number when that text parses as one. SettingsInvalid checks the host and caches its hints in a
 * field, which SettingsHints returns, so the hints reflect the last time SettingsInvalid was read.
 * The Credential setter also updates CredentialGuid, keeping the two in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Management;
using KeyAttribute = NHibernate.Mapping.Attributes.KeyAttribute;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;
using Jam.TemplateEngine;

using NHibernate.Mapping.Attributes;

using Cysaren.ServerSentinel.Group;
using System.Net.Sockets;
using System.Management;

namespace Cysaren.ServerSentinel.Sensors
{
  /// <summary>
  /// Represents a WMI sensor for ServerSetnel
  /// </summary>
  [JoinedSubclass(ExtendsType = typeof(Sensor))]
  [Key(1, Column = "Sensor_Id")]
  [Cysaren.DataModel.Attributes.SentinelObject(HelpUrl=@"Sensors_WmiSensor.html")]
  [TypeCategory(SensorCategory.OperatingSystem)]
  [DataContract]
  public class WmiSensor : Sensor, IProvideInitialSetup, INotifyPropertyChanged, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive
  {
    /// <summary>
    /// Written only by the SettingsInvalid getter, so it stays empty until that getter is read.
    /// </summary>
    private string[] uSettingsHints = new string[] { };

    protected const string cWmiIcon = @"sensor_wmi_16";
    protected const string cWmiLargeIcon = @"sensor_wmi_32";

    #region -> Properties <-
    private const string cUncHost = @"UncHost";
    private string uncHost;

    [TemplateEngineSource(cUncHost, @"Sensor")]
    [Property(Length = 255)]
    [ImportantProperty]
    [Category(@"3 WmiSensor")]
    [DataMember]
    public virtual string UncHost
    {
      set
      {
        uncHost = value;
        // Only this setter raises the change notification; the ManagementPath and Query setters do
        // not.
        OnPropertyChanged(cUncHost);
      }
      get
      {
        return uncHost;
      }
    }

    /// <summary>
    /// Target given in the derrived classes, replaces an appropriate label in the shown configuration window.
    /// </summary>
    public override string Target
    {
      get
      {
        string host = UncHost;
        // A null host becomes an empty string, so Target never returns null.
        return String.IsNullOrEmpty(host) ? String.Empty : host;
      }
    }

    private const string cManagementPath = @"ManagementPath";
    private const string cQuery = @"Query";
    private string managementPath;
    private string query;

    /// <summary>
    /// Property to configure the management path to be queried
    /// </summary>
    [TemplateEngineSource(cManagementPath, @"Sensor")]
    [TemplateEngineToolStripIconAttribute(cWmiIcon)]
    [Property(Length = 255)]
    [Category(@"3 WmiSensor")]
    [DataMember]
    public virtual string ManagementPath
    {
      get
      {
        return managementPath;
      }
      set
      {
        // Cut to 255 characters to match the mapped column length of 255.
        managementPath = value.Truncate(255);
      }
    }

    /// <summary>
    /// Property to configure the query to execute at each check
    /// </summary>
    [TemplateEngineSource(cQuery, @"Sensor")]
    [TemplateEngineToolStripIcon(cWmiIcon)]
    [Property(Length = 255)]
    [Category(@"3 WmiSensor")]
    [DataMember]
    public virtual string Query
    {
      get
      {
        return query;
      }
      set
      {
        query = value.Truncate(255);
      }
    }

    private Credential credential;
    /// <summary>
    /// The Credential used for connecting to the host
    /// </summary>
    [ManyToOne(Lazy = Laziness.Proxy, ClassType = typeof(Credential), Column = "NetworkCredentials")]
    [Browsable(false)]
    [Visibility(Visibility.Always)]
#pragma warning disable 108,114
    [DataMember]
    [XmlIgnore]
    public virtual Credential Credential { get { return credential; } set { credential = value; CredentialGuid = (value == null) ? default(Guid?) : value.Guid; } }
#pragma warning restore 108,114
    /// <summary>
    /// Set by the Credential setter from the assigned credential's Guid, or to null when the
    /// credential is cleared.
    /// </summary>
    private Guid? uCredentialGuid;
    /// <summary>
    /// The guid of the connected Credential. Used for O/R mapping.
    /// </summary>
    [XmlElement(@"Credential")]
    public virtual Guid? CredentialGuid { get { return uCredentialGuid; } set { uCredentialGuid = value; } }

    /// <summary>
    /// The settings are valid if the host is set up, and if it is a plain host name.
    /// </summary>
    public override SettingsStatus SettingsInvalid
    {
      get
      {
        SettingsStatus baseStatus = base.SettingsInvalid;

        List<string> hints = new List<string>();
        // The base hints are copied first, so this class's own hints come after them.
        foreach (string s in base.SettingsHints) { hints.Add(s); }

        SettingsStatus status = SettingsStatus.Valid;
        if (String.IsNullOrEmpty(UncHost))
        {
          hints.Add(Properties.Resources.ServerRequired);
          status = SettingsStatus.Invalid;
        }
        else if (!IsUncHostName(UncHost))
        {
          // A host with a backslash after its leading prefix gets the same hint as a missing host.
          hints.Add(Properties.Resources.ServerRequired);
          status = SettingsStatus.Invalid;
        }

        // Cached here because SettingsHints returns this array instead of recomputing it.
        uSettingsHints = hints.ToArray();
        // An invalid host outranks the base status; otherwise the base status is returned
        // unchanged.
        return (status != SettingsStatus.Valid) ? status : baseStatus;
      }
    }

    /// <summary>
    /// Settings of the specialized object, explains the reasons for an object to be invalid. Empty if SettingsValid.
    /// </summary>
    [Browsable(false)]
    public override IEnumerable<string> SettingsHints
    {
      get
      {
        return uSettingsHints;
      }
    }
    #endregion

    public override SensorData CreateSensorData()
    {
      return new WmiSensorData();
    }

    /// <summary>
    /// Set Up standard values
    /// </summary>
    public virtual void SetupInitialValues()
    {
      UncHost = @"localhost";
      // Default WMI namespace used for the query path.
      ManagementPath = @"\root\CIMV2";
    }

    /// <summary>
    /// Check the sensor!
    /// </summary>
    public override Cysaren.DataModel.Sensors.CheckResult Check()
    {
      // Cleared first so that a result from a previous check does not remain if this check returns
      // early or finds no items.
      ResetSensorData();

      // The cast relies on SensorData having been created through CreateSensorData, which returns
      // a WmiSensorData.
      WmiSensorData result = (WmiSensorData)SensorData;
      IList<GenericWmiWrapper> items;

      try
      {
        WmiSession session = new WmiSession(UncHost, Credential);
        // ToList forces the query to run inside the try block, so errors raised while enumerating
        // are caught by the handlers below.
        items = session.ExecuteQuery(Query, ManagementPath, false).ToList();
      }
      catch (ManagementException ex)
      {
        // Each handler returns an ERROR result; any other exception type propagates to the caller.
        return new CheckResult(Properties.Resources.WmiSensorManagementError, ex, SensorStatus.ERROR);
      }
      catch (UnauthorizedAccessException ex)
      {
        return new CheckResult(ex.Message, SensorStatus.ERROR);
      }
      catch (SocketException ex)
      {
        return new CheckResult(ex.Message, SensorStatus.ERROR);
      }

      #region -> Write Result <-
      // With no items, Result keeps whatever value the reset left.
      if (items.Any())
      {
        // Objects with several properties are written one per line, each in brackets, with key and
        // quoted value pairs separated by "," and "=". A null value is quoted as empty.
        if (items[0].Properties.Count > 1)
        {
          //wmi object
          StringBuilder importance = new StringBuilder();
          foreach (GenericWmiWrapper i in items)
          {
            importance.Append(@"[");
            importance.Append(i.Properties.ToString<string, object>(k => k.ToString(CultureInfo.InvariantCulture), v => @"'{0}'".FormatStringInv((v != null) ? v.ToString() : string.Empty), ",", "="));
            importance.Append(@"]");
            importance.AppendLine();
          }
          result.Result = importance.ToString();
        }
        else
        {
          // When there is a single property, the first value of every object is joined with
          // commas. For example, three objects whose values are 1, 2 and 3 give "1,2,3".
          result.Result = items.Select(k => k.Properties.First().Value).ToString(@",");
        }
      }

      double val;
      // Only text that parses as a double under the current culture sets ContentNumeric. For
      // example, a single item "42" gives 42.0, while bracketed object text is never stored as a
      // number.
      if (Double.TryParse(result.Result, out val))
      {
        result.ContentNumeric = val;
      }
      #endregion
      
      // The status is OK whenever the query succeeded, even if it returned no items.
      return new CheckResult(SensorStatus.OK);
    }

    public static bool IsUncHostName(string pUncPath)
    {
      // A null argument would throw here, so SettingsInvalid checks for null and empty strings
      // before calling this. One-character names are accepted.
      if (pUncPath.Length < 2)
      {
        return true;
      }
      return !pUncPath.Substring(pUncPath.StartsWith(@"\\?\unc", StringComparison.CurrentCultureIgnoreCase) ? 7 : 2).Contains('\\');
    }
  }
}
