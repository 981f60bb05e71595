#region Imported Types

using System;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.SensorControls;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Persistence;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Jam.Diagnostics.Logging;
using NHibernate.Mapping.Attributes;
using System.Globalization;
using System.Management;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using System.IO;
using System.Linq.Expressions;
using System.Linq;
using Jam.Net;
using Jam.Runtime.InteropServices;
#endregion
namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Implements the <see cref="SizeSensor"/> DataModel object (<b>FileSensor</b>). Represents a Sensor which monitors the size of a watched file.
    /// </summary>
    [NHibernate.Mapping.Attributes.JoinedSubclass(0, ExtendsType = typeof(SizeSensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "SizeSensor_Id")]
    [SentinelObject(HelpUrl = @"Sensors_FileSensor.html")]
    [SensorEditor(typeof(EditSensorFile))]
    [TypeCategory(SensorCategory.Harddisk)]
    [DataContract]
    public class FileSensor : SizeSensor, IProvideInitialSetup, INotifyPropertyChanged, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FileSensor));

        private const string PersistContentPropertyName = "PersistContent";

        /// <summary>
        /// Stores the validation hints.
        /// </summary>
        private string[] settingsHints = new string[0];

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSensor"/> class.
        /// </summary>
        public FileSensor()
        {
            BeforePersist += OnBeforePersist;
        }

        /// <summary>
        /// Called before the current instance is persisted.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="CheckEventArgs"/> instance containing the event data of the current check.</param>
        private void OnBeforePersist(object sender, CheckEventArgs e)
        {
            // Content is cleared only in service mode and only when persisting is not requested,
            // so the checks still see the full content before this runs.
            if (WatchConfig.IsService && !PersistContent)
            {
                // Do not persist heavy weight data when in service mode.
                FileSensorData.Content = string.Empty;

                FileSensorData.ContentNumeric = null;
            }
        }

        #region Overrides of SensorBase

        /// <summary>
        /// Creates a new instance of the associated data class.
        /// </summary>
        /// <returns>
        /// The associated data.
        /// </returns>
        public override SensorData CreateSensorData()
        {
            return new FileSensorData();
        }

        /// <summary>
        /// Creates the default condition for a newly created <see cref="Sensor"/>.
        /// </summary>
        /// <returns>Returns a newly created instance of the <see cref="Condition"/> class. Not null.</returns>
        public override Condition CreateDefaultCondition()
        {
            var relation = new ConditionRelation();
            var relationConstruction = relation; // Workaround for ReSharper.
            relationConstruction.Description = string.Format(CultureInfo.CurrentCulture, Properties.Resources.DefaultConditionDescription, Name, GetType().Name);
            relationConstruction.PropertyName = @"Size";
            relation.Operator = ConditionOperator.LESSER;
            // The default condition compares the size in bytes against 100 MB, which is 104857600
            // bytes = 100 * 1024 * 1024.
            double value = 104857600;  // 100 MB
            // The threshold is stored as text in the current culture, so it has to be parsed back
            // with the same culture.
            relation.Value = value.ToString(CultureInfo.CurrentCulture);
            relationConstruction.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            return relation;
        }

        /// <summary>
        /// FileInfo reads file attributes without opening the file, so size and dates are collected
        /// even when the file is locked. A missing file surfaces here as FileNotFoundException from
        /// Length.
        /// </summary>
        private void CollectFileInformation(string path)
        {
            var fileInfo = new FileInfo(path);
            FileSensorData.Size = fileInfo.Length;
            FileSensorData.CreationTime = fileInfo.CreationTime;
            FileSensorData.Extension = fileInfo.Extension;
            FileSensorData.LastAccess = fileInfo.LastAccessTime;
            FileSensorData.LastWrite = fileInfo.LastWriteTime;
        }

        /// <summary>
        /// Executes the desired task of the performed sensor.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="CheckResult"/> informing the caller about the state of the completed check operation.
        /// </returns>
        public override CheckResult Check()
        {
            var targetPath = UncPath;
            // An empty path returns a warning before any credential or network work is done.
            if (string.IsNullOrEmpty(targetPath))
                return new CheckResult(FileSensorResources.InvalidFilePath, SensorStatus.WARNING);

            // When no explicit credentials are provided, just check whether the access to the file or IP address is possible.
            if (Credential == null)
                return CheckFileAccessibilityInternal(targetPath);

            var server = GetCredentialServer(targetPath);
            // One lock object per share root, so checks that open a credentialed connection to the
            // same share run one after another and never hold two connections with different
            // credentials to it at the same time; checks against other shares are not blocked.
            var hostLock = HostLocks.GetOrAdd(server, key => new object());
            lock (hostLock)
            {
                // The connection lives only for the duration of the check and is disposed before
                // the lock is released.
                using (var connection = new UncAccessWithCredentials(server, Credential.ToNetworkCredential()))
                    return CheckFileAccessibilityInternal(targetPath);
            }
        }

        private CheckResult CheckFileAccessibilityInternal(string fullpath)
        {
            try
            {
                CollectFileInformation(fullpath);

                // The checksum is written as an uppercase hex string without separators, 64
                // characters for SHA-256.
                if (IsChecksumCalculationEnabled)
                {
                    using (var stream = File.OpenRead(fullpath))
                    using (var sha256 = SHA256.Create())
                        FileSensorData.Checksum = BitConverter.ToString(sha256.ComputeHash(stream)).Replace(@"-", string.Empty);
                }

                // The content is read when it is to be persisted or when some condition uses
                // ContentBytes; otherwise the file body is never opened as text.
                if (persistContent || this.IsPropertyUsed<FileSensorData>(f => f.ContentBytes))
                {
                    using (TextReader streamReader = new StreamReader(fullpath, true))
                    {
                        FileSensorData.Content = streamReader.ReadToEnd();

                        // Try to convert string to numeric value
                        if (!string.IsNullOrEmpty(FileSensorData.Content))
                        {
                            double contentNumeric;
                            // ContentNumeric is only set when the whole content parses as a number
                            // under the current culture; otherwise it keeps whatever value it held
                            // before.
                            if (double.TryParse(FileSensorData.Content, out contentNumeric))
                                FileSensorData.ContentNumeric = contentNumeric;
                        }
                    }
                }

                // Never reached by file not accessible. Therefore return ok status.
                return new CheckResult(SensorStatus.OK);
            }
            catch (FileNotFoundException ex)
            {
                // File not found.
                return new CheckResult(FileSensorResources.FileSensorMessageFilenotavailable, ex, SensorStatus.ERROR);
            }
            catch (OutOfMemoryException ex)
            {
                // File read error.
                return new CheckResult(ex.Message, SensorStatus.ERROR);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access to the file was refused.
                return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (IOException ioe)
            {
                var code = ioe.HResult;

                // An access-denied error is reported as an error at once, without probing the
                // host, because the host was reached and refused the access.
                if (code == HResult.AccessDenied)
                    return new CheckResult(ioe.Message, ioe, SensorStatus.ERROR);

                // A locked file keeps the collected size and dates, while content holds the error
                // message and the checksum is cleared. The lock only matters when content or
                // checksum is actually needed; otherwise the check still counts as OK.
                if (code == HResult.SharingViolation)
                {
                    FileSensorData.Content = ioe.Message;
                    FileSensorData.Checksum = string.Empty;

                    if (!persistContent && !this.IsPropertyUsed<FileSensorData>(f => f.ContentBytes) && !this.IsPropertyUsed<FileSensorData>(f => f.Checksum))
                        return new CheckResult(SensorStatus.OK);

                    Log.WarnFormat("File \"{0}\" is locked and cannot be read. CreatePath has been set to null, aborting this check. Either the underlying file system of the UNC path does not support the FILE_SHARE_READ flag (for files not cached on the client), or the UNC path refers to a file that is cached but locked.", fullpath);
                    return new CheckResult(ioe.Message, SensorStatus.ERROR);
                }

                // For a local path any other I/O error is reported as an error, since there is no remote
                // host to probe.
                if (!fullpath.StartsWith(@"\\", StringComparison.Ordinal))
                    return new CheckResult(ioe.Message, ioe, SensorStatus.ERROR);

                // Extract host name or IP address from the provided file name. For example convert "\\192.168.2.100\share\file.dat" to "192.168.2.100".
                var hostOrIP = fullpath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries)[0];

                // The host is probed on ports 445, 139, 2049 and 111. Only when none answers is
                // the host treated as unreachable and the result lowered to a warning; if any port
                // answers, the I/O failure is reported as an error.
                if (!Sensor.IsServiceAvailable(hostOrIP, 445) &&
                    !Sensor.IsServiceAvailable(hostOrIP, 139) &&
                    !Sensor.IsServiceAvailable(hostOrIP, 2049) &&
                    !Sensor.IsServiceAvailable(hostOrIP, 111))
                    return new CheckResult(ioe.Message, ioe, SensorStatus.WARNING);

                return new CheckResult(ioe.Message, ioe, SensorStatus.ERROR);
            }
        }

        /// <summary>
        /// Builds the share root from a UNC path, for example "\\host\share\dir\file.dat" becomes
        /// "\\host\share". The path needs at least two non-empty segments, otherwise indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static string GetCredentialServer(string uncName)
        {
            string[] uncNameParts = uncName.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            return string.Format(CultureInfo.InvariantCulture, @"\\{0}\{1}", uncNameParts[0], uncNameParts[1]);
        }


        /// <summary>
        /// Validation hints.
        /// </summary>
        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get
            {
                return settingsHints;
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                var status = SettingsStatus.Valid;
                var hints = new List<string>();

                // An empty or placeholder path deactivates the test and returns at once, skipping
                // base validation and leaving the previous hints in place.
                if (string.IsNullOrEmpty(ScanPath) || ScanPath.Equals(@"<not specified>"))
                {
                    SettingsValidDeactivateTest = true;
                    return SettingsStatus.Invalid;
                }
                else
                {
                    SettingsValidDeactivateTest = false;
                }

                // Call base to get standard test results.
                var baseResult = base.SettingsInvalid;

                // Add base hints.
                foreach (string hint in base.SettingsHints)
                    hints.Add(hint);

                // A null ScanPath already returned above, so this branch is not reached.
                if (ScanPath == null)
                {
                    status = SettingsStatus.Invalid;
                    hints.Add(FileSensorResources.SettingsValidation_ScanPathInvalid);
                }

                Uri result;
                // A relative path fails this check; absolute local paths and UNC paths both parse
                // as file URIs.
                if (!Uri.TryCreate(ScanPath, UriKind.Absolute, out result))
                {
                    status = SettingsStatus.Invalid;
                    hints.Add(FileSensorResources.SettingsValidation_ScanPathInvalid);
                }

                // Save hints in local cache for best access performance in grid.
                settingsHints = hints.ToArray();

                // Any local failure overrides the base result; otherwise the base status is
                // returned unchanged.
                if (status == SettingsStatus.Invalid)
                    return status;

                return baseResult;
            }
        }

        #endregion

        #region Additional Configuration Properties

        /// <summary>
        /// Gets or sets a value indicating whether a checksum of the underlying file should be calculated. See remarks.
        /// </summary>
        /// <value>
        /// <c>true</c> if the checksum should be calculated; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This property provides access to the according database field. The alias is <c>Checksum</c>.
        /// The checksum is calculated using the <see cref="SHA256"/> class.
        /// </remarks>
        [NHibernate.Mapping.Attributes.Property]
        [DataMember]
        public virtual bool IsChecksumCalculationEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the content of the underlying file should be stored inside the database.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the content should be persisted; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This property provides access to the according database field. The alias is <c>Content</c>.
        /// </remarks>
        [NHibernate.Mapping.Attributes.Property]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [DataMember]
        public virtual bool PersistContent
        {
            get { return persistContent; }
            set
            {
                persistContent = value;
                OnPropertyChanged(PersistContentPropertyName);
            }
        }

        private bool persistContent;

        #endregion

        #region Instance Memebers (Good Stuff)

        /// <summary>
        /// Returns a string value providing feature specific details about this entity.
        /// </summary>
        /// <remarks>
        /// In addition to base functionality this one includes the configured path.
        /// </remarks>
        /// <value>Returns a <see cref="string"/> value. Can be null or empty.</value>
        public override string Information
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, FileSensorResources.AdditionalInformationFormatString,
                                     ScanPath ?? Properties.Resources.TextNotSpecified);
            }
        }

        #endregion // Instance Memebers (Good Stuff)

        #region Instance Memebers (Shadow public stuff)

        /// <summary>
        /// Gets the data of the sensor since the last performed check.
        /// </summary>
        /// <value>
        /// Returns an instance of the <see cref="FileSensorData"/>. Not null.
        /// </value>
        [Browsable(false)]
        [XmlIgnore]
        public virtual FileSensorData FileSensorData
        {
            // The cast requires base.SensorData to be the FileSensorData instance made by
            // CreateSensorData.
            get { return (FileSensorData)base.SensorData; }
        }

        #endregion // Instance Memebers (Shadow public stuff)

        #region Instance Memebers (Credentials)

        private Credential credential;
        private Guid? credentialGuid;

        /// <summary>
        /// Gets or sets the credential for connecting to the network.
        /// </summary>
        /// <value><c>null</c> or an instance of <see cref="ServerSentinel.Net.Credential"/>.</value>
        [ManyToOne(0, Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = Laziness.Proxy)]
        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [DataMember]
        public virtual Credential Credential
        {
            get { return credential; }
            set
            {
                credential = value;
                // Setting the credential also keeps CredentialGuid in step with it, so XML export
                // writes the matching GUID. Setting CredentialGuid alone does not load a
                // credential.
                CredentialGuid = value == null ? (Guid?)null : value.Guid;
            }
        }

        /// <summary>
        /// Gets or sets the GUID of the credential for connecting to the network.
        /// </summary>
        /// <value><c>null</c> or the <see cref="Guid"/> of an instance of <see cref="ServerSentinel.Net.Credential"/>.</value>
        [XmlElement("Credential")]
        public virtual Guid? CredentialGuid
        {
            get { return credentialGuid; }
            set { credentialGuid = value; }
        }

        /// <summary>
        /// This dictionary is static and shared by all sensors; its entries are never removed, so
        /// it grows with each distinct share root.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> HostLocks = new ConcurrentDictionary<string, object>();

        #endregion
    }
}
