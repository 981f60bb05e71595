using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using global::Cysaren.DataModel;
using global::Cysaren.DataModel.Attributes;
using global::Cysaren.DataModel.Editors;
using global::Cysaren.DataModel.Interfaces;
using global::Cysaren.DataModel.Sensors;
using global::Jam.Net;
using global::Cysaren.ServerSentinel.Attributes;
using global::Cysaren.ServerSentinel.Conditions;
using global::Cysaren.ServerSentinel.Net;
using global::Cysaren.ServerSentinel.Properties;
using global::Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using System.Management;
using Cysaren.ServerSentinel.Group;

namespace Cysaren.ServerSentinel.Sensors
{
	#region Attributes
	[TypeCategory(SensorCategory.Harddisk)]
	[SensorEditor(typeof(EditSensorDisk))]
	[SentinelObject(HelpUrl = "Sensors_DiskspaceSensor.html")]
	[JoinedSubclass(0, ExtendsType = typeof(Sensor))]
	[Key(1, Column = "Sensor_Id")]
	[DataContract]
	#endregion
	#region Class Definition
	public partial class DiskSensor : Sensor, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive, IProvideInitialSetup
	{
#region Constants
		/// <summary>
		/// Name of the host property.
		/// </summary>
		private const string Host_ = "Host";
		
		/// <summary>
		/// Name of the path property.
		/// </summary>
		private const string Path_ = "Path";
		
		/// <summary>
		/// Suffix appended to a path that consists of a single drive letter.
		/// </summary>
		private const string DriveLetterSuffix = "DRIVE_LETTER_SUFFIX";
#endregion
		
#region INSTANCE DATA
		private string host;
		private Credential credential;
		private Guid? credentialGuid;
		private string path;
		private string[] settingHints = new string[0];
		
#region SETTINGS MATCHER
		private static readonly Regex settingsMatcherPath = new Regex("^([a-zA-Z]:?\\\\\\\\?$|[a-zA-Z]:\\\\|\\\\\\\\[^\\\\]+\\\\)", RegexOptions.Compiled);
		private static readonly Regex settingsMatcherInvalidChars = new Regex("(" + Regex.Escape(new string(System.IO.Path.GetInvalidPathChars())) + ")");
#endregion
#endregion
		
#region PROPERTIES
		/// <summary>
		/// Gets or sets the name (or TCP/IP address) of the host to check.
		/// </summary>
		/// <value>
		/// The host to check.
		/// </value>
		#region Attributes
		[Property(Length = 255)]
		[DataMember]
		[TemplateEngineSource(Host_, "Sensor")]
		[ImportantProperty]
		#endregion
		public virtual string Host {
			get {
				return host;
			}
			set {
				// A null assignment is ignored and raises no change notification.
				if (value != null) {
					host = value;
					// The UNC prefix is added only once, compared case-insensitively, so assigning
					// an already-prefixed host leaves it unchanged.
					if (!host.StartsWith(Sensor.UNCPath, StringComparison.CurrentCultureIgnoreCase)) {
						host = Sensor.UNCPath + host;
					}
					OnPropertyChanged("Host");
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the network credential used to access the host.
		/// </summary>
		/// <value>The network credential.</value>
		#region Attributes
		[ManyToOne(ClassType = typeof(Credential), Lazy = Laziness.Proxy, Column = "NetworkCredentials")]
		[System.Xml.Serialization.XmlIgnore]
		[Browsable(false)]
		[DataMember]
		[Visibility(Visibility.None)]
		#endregion
		public virtual Credential Credential {
			get {
				return credential;
			}
			set {
				// Keeps CredentialGuid in step with the credential. Setting CredentialGuid alone
				// does not change Credential.
				credential = value;
				CredentialGuid = value == null ? null : (Guid?)value.Guid;
			}
		}
		
		/// <summary>
		/// Gets or sets the unique identifier of the network credential.
		/// </summary>
		/// <value>The identifier of the credential, or <c>null</c> if none is set.</value>
		[XmlElement("Credential")]
		public virtual Guid? CredentialGuid {
			get {
				return credentialGuid;
			}
			set {
				credentialGuid = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the path to check for free space.
		/// </summary>
		/// <value>
		/// The path.
		/// </value>
		#region Attributes
		[DataMember]
		[Property(Length = 260)]
		[TemplateEngineSource(Path_, "Sensor")]
		[ImportantProperty]
		#endregion
		public virtual string Path {
			get {
				return path;
			}
			set {
				path = value;
			}
		}
		
		/// <summary>
		/// Returns the <see cref="Path" /> as an UNC path.
		/// </summary>
		[XmlIgnore]
		public virtual string DiskUncPath {
			get {
				if (Jam.Shell.PathCollection.IsUNCPath(Path)) {
					return Path;
				}
				
				// The share is built on the local machine's DNS name, not on Host. For example,
				// "C:\Data" becomes "\\<local host>\C$\Data".
				string hostName = System.Net.Dns.GetHostName();
				return string.Concat(new string[] { string.Empty, System.IO.Path.DirectorySeparatorChar.ToString(), System.IO.Path.DirectorySeparatorChar.ToString(), hostName, System.IO.Path.DirectorySeparatorChar.ToString(), Path.Replace(':', '$') });
			}
		}
		
		/// <summary>
		/// Gets the sensor information.
		/// </summary>
		/// <value>The sensor information.</value>
		public override string Information {
			get {
				return string.Format(CultureInfo.CurrentCulture, DiskSensorResources.DescriptionFormatString, new object[] { Path ?? Cysaren.ServerSentinel.Properties.Resources.Unspecified });
			}
		}
		
		#endregion
		#region Settings verification
		/// <summary>
		/// Returns if the settings of this sensor are valid.
		/// </summary>
		/// <value><c>true</c> if the settings are valid; otherwise, <c>false</c>.</value>
		public override SettingsStatus SettingsInvalid {
			get {
				SettingsStatus result = base.SettingsInvalid;
				// Base hints come first and this sensor's own hints are appended after them.
				List<string> invalidSettings = new List<string>();
				
				foreach (string s in base.SettingsHints) {
					invalidSettings.Add(s);
				}
				SettingsStatus status = SettingsStatus.Valid;
				
				// Path muss einen Ordner enthalten
				if (!settingsMatcherPath.IsMatch(Path) || settingsMatcherInvalidChars.IsMatch(Path)) {
					status = SettingsStatus.Invalid;
					invalidSettings.Add(DiskSensorResources.errorNameOrIpPathNotSet);
				}
				
				// SettingsHints returns this cached array, so it reflects only the most recent
				// evaluation of SettingsInvalid.
				settingHints = invalidSettings.ToArray();
				
				// Return result
				if (status != SettingsStatus.Valid) {
					return status;
				}
				
				return result;
			}
		}
		
		/// <summary>
		/// Gets the settings hints for making this sensor valid.
		/// </summary>
		/// <value>The settings hints.</value>
		[Browsable(false)]
		public override IEnumerable<string> SettingsHints {
			get {
				return settingHints;
			}
		}
		#endregion
		#region Sensor
		/// <summary>
		/// Gets the sensors target.
		/// </summary>
		public override string Target {
			get {
				string host = Host;
				
				// An unset host gives an empty target rather than null.
				if (string.IsNullOrEmpty(host)) {
					return string.Empty;
				}
				
				if (host.StartsWith(Sensor.UNCPath, StringComparison.CurrentCultureIgnoreCase)) {
					// Drops the first two characters so the prefix added by the Host setter does
					// not appear in the target.
					host = host.Substring(2, host.Length - 2);
				}
				
				return host;
			}
		}
		#endregion
		
#region METHODS
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the DiskSensor class.
		/// </summary>
		public DiskSensor()
		{
			SetupInitialValues();
		}
		#endregion
		#region Sensor
		/// <summary>
		/// Creates the default condition.
		/// </summary>
		/// <returns>The default condition.</returns>
		public override Condition CreateDefaultCondition()
		{
			ConditionRelation result = new ConditionRelation();
			result.Value = Configuration.DefaultConfiguration.MinimumFreeDiskSpace.ToString();
			result.PropertyName = ExtensionMethods.TExtensions.GetPropertyName((DiskSensorData)null, (DiskSensorData s) => s.FreePercentage);
			result.Description = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Properties.Resources.DefaultConditionDescription, Name, GetType().Name);
			result.Operator = ConditionOperator.LESSER;
			result.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
			return result;
		}
		
		/// <summary>
		/// Creates the sensor data.
		/// </summary>
		/// <returns>The sensor data as SensorData instance.</returns>
		public override SensorData CreateSensorData()
		{
			return new DiskSensorData();
		}
		#endregion
		
		#region Initial setup
		/// <summary>
		/// Sets up the initial values.
		/// </summary>
		public virtual void SetupInitialValues()
		{
			Host = Environment.MachineName;
			// Defaults to the root of the drive holding the system folder. The trailing separator
			// makes the root resolve from a folder path.
			Path = Directory.GetDirectoryRoot(Environment.GetFolderPath(Environment.SpecialFolder.System) + System.IO.Path.DirectorySeparatorChar);
		}
		#endregion
		
		/// <summary>
		/// Checks the free space of the disk. In case no errors occur during acquiring
		/// of the disk data the sensor data is filled and an OK result is returned.
		/// Otherwise an error result is returned.
		/// </summary>
		/// <returns>The result of the check.</returns>
		private CheckResult CheckDiskSpaceOnUncPath()
		{
			DiskSensorData sensorData = this.SensorData as DiskSensorData;
			string path = Path;
			
			if (path.Length == 1) {
				path += DriveLetterSuffix;
			}
			
			// GetDiskFreeSpaceEx needs a trailing backslash when given a UNC name, so one is
			// appended if it is missing.
			if (!path.EndsWith((System.IO.Path.DirectorySeparatorChar).ToString(CultureInfo.CurrentCulture), StringComparison.CurrentCulture)) {
				path += System.IO.Path.DirectorySeparatorChar;
			}
			
			var success = NativeMethods.GetDiskFreeSpaceEx(path, out long freeBytes, out long totalBytes, out long totalFreeBytes);
			if (!success) {
				// The error code is read at once, before any other call can overwrite it.
				var lastError = Marshal.GetLastWin32Error();
				var win32Exception = new Win32Exception(lastError);
				// The messages show the configured Path, not the adjusted path that was passed to
				// the API.
				sensorData.Status = string.Format(CultureInfo.CurrentCulture, Properties.Resources.PathNotFound, Path);
				return new CheckResult(string.Format(CultureInfo.CurrentCulture, DiskSensorResources.errorAccessingDiskData, Path, win32Exception.Message, lastError), win32Exception, SensorStatus.ERROR);
			}
			
			sensorData.FreeBytes = freeBytes;
			// Used space is derived from the free bytes available to the caller. For example, a
			// total of 100 with 30 free gives 70 used.
			sensorData.UsedBytes = totalBytes - freeBytes;
			sensorData.TotalBytes = totalBytes;
			return new CheckResult(SensorStatus.OK);
		}
		
		/// <summary>
		/// Checks the sensor.
		/// </summary>
		/// <returns>
		/// A check result containing the result of the check.
		/// </returns>
		public override CheckResult Check()
		{
			CheckResult result = new CheckResult(SensorStatus.OK);
			
			try {
				// A missing path returns a warning before the host is looked at.
				if ((string.IsNullOrEmpty(Path))) {
					return new CheckResult(DiskSensorResources.errorPathNotSet, null, SensorStatus.WARNING);
				}
				
				if ((string.IsNullOrEmpty(Host))) {
					// An empty host is replaced by the machine name and stored on the sensor, not
					// just used for this check.
					Host = Environment.MachineName;
				}
				
				if (Network.IsLocalHost(Host))
					result = CheckDiskSpaceOnUncPath();
				else
					result = CheckDiskLocal();
				
			} catch (System.Net.Sockets.SocketException) {
				return new CheckResult(DiskSensorResources.errorUnknownHost, SensorStatus.WARNING);
			} catch (System.UnauthorizedAccessException) {
				return new CheckResult(DiskSensorResources.errorAccessDeniedDisk, SensorStatus.ERROR);
			} catch (System.Management.ManagementException ex) {
				return new CheckResult(ex.Message, SensorStatus.ERROR);
			}
			
			return result;
		}
#endregion
#endregion
		
	}
}
