/*
 * Measures a directory's size, allocated size, file and folder counts and timestamps, and stores
 * them in the sensor's data object for conditions to test. Check reads UncPath and picks one of
 * two sources. When the application setting allows it and SpaceObServer is installed, it reads
 * that product's scan database. Otherwise it runs the sizebar console program, passing optional
 * credentials, and parses its semicolon-separated output. Either source yields a
 * DirectorySensorData that UpdateSensorWithData copies field by field into SensorData. Evaluating
 * SettingsInvalid also rebuilds the hint list that SettingsHints returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;
using Cysaren.DataModel.Sensors;
using CheckResult = Cysaren.DataModel.Sensors.CheckResult;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Sensors
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	/// <summary>
	///     A sensor measuring the size of a directory on a certain path
	/// </summary>
	[JoinedSubclass(0, ExtendsType = typeof(SizeSensor))]
    // Inherit from SizeSensor to reuse data fields and conditions
	[Key(1, Column = "SizeSensor_Id")]
	[TypeCategory(SensorCategory.Harddisk)]
	[SensorEditor(typeof(Cysaren.DataModel.SensorControls.EditSensorDirectory))]
	[SentinelObject(HelpUrl = "Sensors_DirectorySensor.html")]
	[DataContract]
	public class DirectorySensor : SizeSensor, IProvideInitialSetup, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive
	{
		#region Logger

		/// <summary>
		/// Used only to log the console program's error output.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(typeof (DirectorySensor));

		#endregion

		#region Fields

		/// <summary>
		/// Credential configured for this sensor instance.
		/// </summary>
		private Credential _Credential;

		/// <summary>
		/// GUID of the credential configured for this sensor instance.
		/// </summary>
		private Guid? _CredentialGuid;

		#endregion

		#region Credential

		/// <summary>
		/// Gets or sets the credential to use for accessing the directory.
		/// </summary>
		[ManyToOne(0, Column = "NetworkCredentials", ClassType = typeof (Credential), Lazy = Laziness.Proxy)]
		[Visibility(Visibility.None)]
		[XmlIgnore]
		[Browsable(false)]
		[DataMember]
		public virtual Credential Credential
		{
			get { return _Credential; }
			set
			{
				// The GUID is kept in step here, so a null credential clears it. Assigning
				// CredentialGuid directly does not change Credential.
				_Credential = value;
				CredentialGuid = value == null ? new Guid?() : value.Guid;
			}
		}

		/// <summary>
		/// Gets or sets the GUID of the credential to use.
		/// </summary>
		[XmlElement("Credential")]
		public virtual Guid? CredentialGuid
		{
			get { return _CredentialGuid; }
			set { _CredentialGuid = value; }
		}

		#endregion

		#region Methods
		public override string Information
		{
			// Shows the NotSet resource text instead of a blank when no scan path is configured.
			get { return String.Format(CultureInfo.CurrentCulture, DirectorySensorResources.InfoLabelDescription, ScanPath ?? Resources.NotSet); }
		}

        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            // Returns the hints saved by the last read of SettingsInvalid, so it stays empty until
            // that property has been evaluated.
            get { return _SettingsHints; }
        }

		public override SettingsStatus SettingsInvalid
		{
            get 
            {
                // The base status is returned unchanged unless the path checks below fail, in
                // which case Invalid overrides it.
                var defaultState = base.SettingsInvalid;
				List<string> invalidSettings = new List<string>();

                foreach (var setting in base.SettingsHints)
                 {
                    invalidSettings.Add(setting);
                }

                var specialSettingsState = SettingsStatus.Valid;

                if (ScanPath == null)
                {
                    specialSettingsState = SettingsStatus.Invalid;
                }

                Uri result;

                // A null ScanPath also fails here, so the no-local-path hint is added for both
                // null and relative paths such as "data\logs".
                if (!Uri.TryCreate(ScanPath, UriKind.Absolute, out result))
                {
                    specialSettingsState = SettingsStatus.Invalid;
                    invalidSettings.Add(DirectorySensorResources.DirectorySensorSettingsHintNoLocalPath);
                }

                // Saving the hints is a side effect of reading this property, and SettingsHints
                // depends on it.
                _SettingsHints = invalidSettings.ToArray();

                if (specialSettingsState == SettingsStatus.Valid)
                {
                    return defaultState;
                }

                return specialSettingsState;
            }
		}

        private string[] _SettingsHints = new string[0];

        private void UpdateSensorWithData(DirectorySensorData data)
        {
            // Assumes SensorData was built by CreateSensorData, which returns a
            // DirectorySensorData; any other type makes this cast throw.
            DirectorySensorData  state = (DirectorySensorData ) SensorData;
            state.FileCount = data.FileCount;
            state.DirectoryCount = data.DirectoryCount;
            state.Size = data.Size;
            state.AllocatedSize = data.AllocatedSize;
            state.StatusFlag = data.StatusFlag;
            state.CreationTime = data.CreationTime;
            state.LastAccess = data.LastAccess;
            state.LastWrite = data.LastWrite;
        }

		/// <summary>
		///     Measures the size of the directory regularly.
		/// </summary>
		public override CheckResult Check()
		{
			// The check uses UncPath, while the settings checks and Information use ScanPath.
			String directoryPath = UncPath;
			if (String.IsNullOrEmpty(directoryPath))
			{
				return new CheckResult(DirectorySensorResources.NoLocalScanPathSet, SensorStatus.WARNING);
			}

            DirectorySensorData  data;

            if (ApplicationSettings.UseSOS && SpaceObServerHelper.Instance.IsSpaceObServerInstalled)
            {
                data = GetDataFromSpaceObServer(directoryPath);
            }
            else
            {
                try
                {
                    Credential credential = Credential;
                    NetworkCredential networkCredential = credential == null ? null : credential.ToNetworkCredential();
                    // Only Win32Exceptions are handled below. Timeouts, parse failures and
                    // exceptions from the SpaceObServer path propagate to the caller.
                    data = GetDataWithSystemDiagnoticsProcess(directoryPath, networkCredential);
                }
                catch (Win32Exception ex)
                {
                    // Win32 code 3 is path not found and 5 is access denied; both become an ERROR
                    // result instead of an exception.
                    if (ex.NativeErrorCode == 3)
                    {
                        return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
                    }

                    if (ex.NativeErrorCode == 5)
                    {
                        return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
                    }

                    throw;
                }
            }

            UpdateSensorWithData(data);

			return new CheckResult(SensorStatus.OK);
		}

		/// <summary>
		///     Called when it is necessary to set up a condition such as when the sub type is newly added to the database
		/// </summary>
		public override Condition CreateDefaultCondition()
		{
            var condition = new ConditionRelation
            {
                Description = String.Format(CultureInfo.CurrentCulture, Resources.DefaultConditionDescription, Name, GetType().Name),
                PropertyName = "Size",
                AssociatedActions = { DefaultConfiguration.DefaultMailAction },
                Operator = ConditionOperator.GREATER
            };

			// By default there will be a error being issued if the directory is bigger than 10 GB
			double value = 1048576;
			// 1048576 × 10240 = 10737418240 bytes, the 10 GB threshold for Size.
			value *= 10240;
			// Formatted with the current culture, so the decimal and grouping separators follow
			// the machine's regional settings.
			condition.Value = value.ToString(CultureInfo.CurrentCulture);
			return condition;
		}

		/// <summary>
		///     Instantiate a directory sensor data object and returns it
		/// </summary>
		public override SensorData CreateSensorData()
		{
			return new DirectorySensorData();
		}

        private static DirectorySensorData GetDataFromSpaceObServer(string directoryPath)
        {
            ISpaceObServerHelper sob = Utils.SpaceObServerHelper.Instance;
            if (!sob.IsRootPathAvailable(directoryPath))
            {
                // A path unknown to SpaceObServer is registered, scheduled for a scan every 10
                // minutes from the current time, and scanned now. The exception then fails this
                // check until scan data exists.
                sob.AddRootToDatabase(directoryPath, false, false, false, 30, true, String.Empty, String.Empty, String.Empty);
                sob.ScheduleScan(directoryPath, "Every 10 minutes", 1, DateTime.Now.ToString("HH:mm", CultureInfo.CurrentCulture));
                sob.StartScan(directoryPath);
                throw new InvalidOperationException(DirectorySensorResources.RootPathAvailableButNoScanState.FormatString(directoryPath));
            }
            // Path is known by SOS, has it been scanned and could it be found in the database?
            ScanState state = sob.GetScanState(directoryPath);
            // Only these three states stop the read. Every other state falls through to read the
            // stored results.
            switch (state)
            {
                case ScanState.NotScannedYet:
                    // Starts a scan so that a later check can find data, while this one fails.
                    Utils.SpaceObServerHelper.Instance.StartScan(directoryPath);
                    throw new InvalidOperationException(DirectorySensorResources.RootPathAvailableButScanFailed.FormatString(directoryPath));
                case ScanState.Unknown:
                    throw new InvalidOperationException(DirectorySensorResources.RootPathAvailableButScanStateNotKnown.FormatString(directoryPath));
                case ScanState.InitialScanRunning:
                    throw new InvalidOperationException(DirectorySensorResources.RootPathAvailablScanRunningNotAvailable);
            }
            
            // Ensure that the scan path is the root of the database to improve performance
            sob.SetRootDirectory(directoryPath);

            // Must follow SetRootDirectory, because the root folder ID then refers to the scanned
            // directory.
            int folderId = sob.GetRootFolderID();

            DirectoryInformation information =  sob.GetDirectoryInformation(folderId);

            return new DirectorySensorData
            {
                FileCount = information.FileCount, 
                DirectoryCount = information.FolderCount, 
                Size = information.Size, 
                AllocatedSize = information.AllocatedSize, 
                CreationTime = information.CreationTime, 
                LastAccess = information.LastAccessTime, 
                LastWrite = information.LastWriteTime
            };
        }

        /// <summary>
        /// Quotes one argument using Windows command-line rules. Backslashes are doubled only when
        /// they come before a quote or the closing quote. For example, a"b becomes "a\"b" and
        /// C:\dir\ becomes "C:\dir\\". A null value yields "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? String.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, n pending backslashes become 2n+1 so the quote stays literal.
                // Before any other character they stay as they are.
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                builder.Append(c);
            }
            // Trailing backslashes are doubled so the closing quote is not escaped.
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        private static DirectorySensorData GetDataWithSystemDiagnoticsProcess(string directoryPath, NetworkCredential credential)
        {
            string arguments = QuoteArgument(directoryPath);

            if (credential != null)
            {
                if (!String.IsNullOrEmpty(credential.Domain))
                {
                    arguments = "\"" + ApplicationSettings.AbsoluteBinfolder + @"\sizebar.exe" + "\" " + QuoteArgument(credential.Domain + @"\" + credential.UserName) + " " + QuoteArgument(credential.Password) + " " + arguments;
                }
                else
                {
                    arguments = "\"" + ApplicationSettings.AbsoluteBinfolder + @"\sizebar.exe" + "\" " + QuoteArgument(credential.UserName) + " " + QuoteArgument(credential.Password) + " " + arguments;
                }
            }

            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = Resources.SizebarFilename,
                Arguments = arguments,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };

            using (Process process = Process.Start(startInfo))
            {
                // 5 could be invalid credentials
                // 3 is missing sizebar.exe - handled in check
                // 2 could be invalid directory

                bool isExited = process.WaitForExit(300000);
                if (!isExited)
				{
					process.Kill();
					throw new TimeoutException(DirectorySensorResources.CheckTimeout);
				}

                // Both streams are read only after the process has exited.
                string errOutput = process.StandardError.ReadToEnd();
                string output = process.StandardOutput.ReadToEnd();

                if (!String.IsNullOrEmpty(errOutput))
                {
                    logger.Warn("Error output for console program: \r\n" + errOutput);
                }

                // Any positive exit code becomes a Win32Exception with that code, which Check
                // turns into an ERROR result for codes 3 and 5.
                if (process.ExitCode > 0)
                {
                    throw new Win32Exception(process.ExitCode);
                }

                // Empty fields are dropped, so an empty field also makes the count differ from 7
                // and triggers the parse error.
                string[] parts = output.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 7)
                {
                    throw new InvalidOperationException(DirectorySensorResources.UnableToParseSizebarOutput.FormatString(output));
                }

				// Field order is size, allocated size, file count, folder count, then write,
				// access and creation times. The times are Windows file times converted to local
				// time by DateTime.FromFileTime. A non-numeric field makes Parse throw
				// FormatException.
				DirectorySensorData data = new DirectorySensorData
				{
					Size = Int64.Parse(parts[0], CultureInfo.InvariantCulture), 
					AllocatedSize = Int64.Parse(parts[1], CultureInfo.InvariantCulture), 
					FileCount = Int32.Parse(parts[2], CultureInfo.InvariantCulture), 
					DirectoryCount = Int32.Parse(parts[3], CultureInfo.InvariantCulture), 
					LastWrite = DateTime.FromFileTime(Int64.Parse(parts[4], CultureInfo.InvariantCulture)), 
					LastAccess = DateTime.FromFileTime(Int64.Parse(parts[5], CultureInfo.InvariantCulture)), 
					CreationTime = DateTime.FromFileTime(Int64.Parse(parts[6], CultureInfo.InvariantCulture))
				};

                return data;
			}
		
        }

        #endregion

        #region IProvideInitialSetup Members

        public override void SetupInitialValues()
        {
			// New sensors start with the local machine's UNC root as their scan path.
			ScanPath = "\\\\localhost";
        }

        #endregion
    }
}
