/*
 * Wraps a lazily created COM automation object behind one shared helper instance, and forwards
 * directory-scan requests through it: adding roots, scheduling and starting scans, and reading
 * folder statistics and scan state. Most public calls obtain the COM object through
 * GetApplication. That method creates the object on first use and arms a one-shot timer, and each
 * later call pushes the timer back. When the timer fires, ReleaseApplication drops the object, so
 * the next call recreates it. Most path arguments pass through NormalizePath before reaching the
 * COM side, and GetFolderId turns COM lookup failures into -1.
 */
using System;
using System.Threading;

namespace Cysaren.ServerSentinel.Utils
{
    /// <summary>
    /// Single instance context mode makes the WCF host send every call to one service object, which
    /// matches the static singleton built below.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode =
System.ServiceModel.InstanceContextMode.Single)]
    public class SpaceObServerHelper: ISpaceObServerHelper, Jam.ServiceModel.ITestChannel
    {
        #region Private Fields
        
        /// <summary>
        /// NormalizePath compares against this prefix case-insensitively, and cuts matching paths
        /// back to the prefix plus their first segment.
        /// </summary>
        const string exchangePrefix = "exchange://";
        const string SpaceObServerProgId = "SpaceObServer.Application";
        const string SpaceObServerClsid = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Assigned to the COM object's SizeUnit when it is created, so the sizes read in
        /// GetDirectoryInformation are in this unit.
        /// </summary>
        const string sizeUnit = "Byte";

        /// <summary>
        /// Amount of time a SpaceObServer object will be hold in memory before being released.
        /// </summary>
        static readonly TimeSpan isoTimedOut;
        /// <summary>
        /// Sets how long a created COM object may be reused before GetApplication replaces it. The
        /// time is measured from creation, since isoSpaceObServerLastUsing is only set there.
        /// </summary>
        static readonly TimeSpan isoReleaseTimerPeriod;
        /// <summary>
        /// A period of minus one millisecond disables periodic signalling, so the release timer
        /// fires at most once after each arming or Change.
        /// </summary>
        static readonly TimeSpan isoNoReleaseTimerPeriod;

        static readonly SpaceObServerHelper instance;
        /// <summary>
        /// The shared COM object; null means the next GetApplication must create one. It is read
        /// and written only inside the two synchronized methods.
        /// </summary>
        static SpaceObServer.Application isoSpaceObServer;
        static Timer isoSpaceObServerReleaseTimer;
        static DateTime isoSpaceObServerLastUsing;

        #endregion

        #region Singleton Pattern

        /// <summary>
        /// Fills the timing fields before it builds the instance, so every value is set before
        /// Instance can be read.
        /// </summary>
        static SpaceObServerHelper()
        {
            isoTimedOut = TimeSpan.FromMinutes(5);
            isoReleaseTimerPeriod = TimeSpan.FromHours(1);
            isoNoReleaseTimerPeriod = TimeSpan.FromMilliseconds(-1);
            instance = new SpaceObServerHelper();
        }

        public static ISpaceObServerHelper Instance
        {
            get { return instance; }
        }
        #endregion

        #region ISpaceObServerHelper Members
        
        /// <summary>
        /// Only each member's numeric position matters, because it is passed as the property index
        /// to GetFolderInformation. Size is 2, AllocatedSize 3, FileCount 7, FolderCount 8,
        /// LastWriteTime 9, LastAccessTime 10 and CreationTime 11. Reordering or inserting members
        /// changes which property is read.
        /// </summary>
        enum FolderProperty: sbyte
        {
            Name,Property1,Size,AllocatedSize,Property4,Property5,Property6,
            FileCount,FolderCount,LastWriteTime,LastAccessTime,CreationTime,
            Property12,Property13,Property14,Property15,Property16,Property17,
            Property18,Property19,Property20,Property21,Property22,Property23,
            Property24,Property25,Property26,Property27,Property28,Property29,
            Property30,Property31,Property32,Property33,Property34,Property35,
            Property36,Property37,Property38,Property39,Property40,Property41
        }
        /// <summary>
        /// Synchronized on a static method locks the type, so concurrent callers never create two
        /// COM objects at once; ReleaseApplication takes the same lock.
        /// </summary>
        [ System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
        private static SpaceObServer.Application GetApplication()
        {
            TimeSpan elapsed = DateTime.Now - isoSpaceObServerLastUsing;
            // Example: a call 3 minutes after the previous one reuses the object and restarts the
            // five-minute countdown. A call more than an hour after creation builds a new object,
            // even if the timer never fired.
            if (isoSpaceObServer == null || elapsed > isoReleaseTimerPeriod) 
            {
                SpaceObServer.Application app = (SpaceObServer.Application)
                    Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(SpaceObServerClsid)));
                app.SizeUnit = sizeUnit;
                isoSpaceObServer = app;

                // One-shot timer: if no further call arrives within isoTimedOut,
                // ReleaseApplication runs on a thread-pool thread.
                isoSpaceObServerReleaseTimer = new Timer(
                    ReleaseApplication, null, isoTimedOut, isoNoReleaseTimerPeriod);
                isoSpaceObServerLastUsing = DateTime.Now;
            }
            else
            {
                // Reaching here means the timer exists, because the object and the timer are
                // created together here and cleared together in ReleaseApplication, under the same
                // lock.
                isoSpaceObServerReleaseTimer.Change(isoTimedOut, isoNoReleaseTimerPeriod);
            }

            return isoSpaceObServer;
        }

        [ System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
        private static void ReleaseApplication(object state)
        {
            // Only drops the managed reference; the next GetApplication then sees null and creates
            // a fresh object.
            isoSpaceObServer = null;
            isoSpaceObServerReleaseTimer.Dispose();
            isoSpaceObServerReleaseTimer = null;
        }

        static string NormalizePath(string path)
        {
            if (path.StartsWith(exchangePrefix, StringComparison.OrdinalIgnoreCase) == false) return path;
            int n = path.IndexOf('/', exchangePrefix.Length);
            if(n < 0) return path;
            return path.Substring(0, n);
        }

        private static int GetFolderId(string path)
        {
            string normalizedPath = NormalizePath(path);
            try
            {
                // The indexer gives the folder id for the path. A COMException becomes -1, which
                // IsRootPathAvailable treats as unavailable.
                return (int)GetApplication()[normalizedPath];
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return -1;
            }
        }

        public void AddRootToDatabase(string pPath, bool pFollowMountPoints, 
                    bool pTrackAlternateDataStreamsAndHardLinks, 
                    bool pCalculateMD5Checksums, int pPurgeInterval, 
                    bool pUseChangeJournal, string pExcludeFilter, 
                    string pObservingServer, string pDatabase)
        {
            string normalizedPath = NormalizePath(pPath);
            // The trailing null fills the last COM parameter; the other arguments are forwarded
            // unchanged apart from the normalized path.
            GetApplication().AddRootToDatabase(
                normalizedPath, pFollowMountPoints, 
                pTrackAlternateDataStreamsAndHardLinks, 
                pCalculateMD5Checksums, pPurgeInterval, 
                pUseChangeJournal, pExcludeFilter, pObservingServer, pDatabase, null);
        }

        public DirectoryInformation GetDirectoryInformation(int pFolderID)
        {
            // Calls GetFolderInformation once per property on the same COM object, and each value
            // must come back boxed as a double. Counts and sizes are truncated to integers, and
            // timestamps are converted from OLE Automation dates.
            DirectoryInformation di = new DirectoryInformation();
            object val;
            SpaceObServer.Application app = GetApplication();
            app.GetFolderInformation(pFolderID, (int)FolderProperty.Size, 
                true, out val);
            di.Size = (long)(double)val;
            app.GetFolderInformation(pFolderID, (int)FolderProperty.AllocatedSize, 
                true, out val);
            di.AllocatedSize = (long)(double)val;
            app.GetFolderInformation(pFolderID, (int)FolderProperty.FileCount, 
                true, out val);
            di.FileCount = (int)(double)val;
            app.GetFolderInformation(pFolderID, (int)FolderProperty.FolderCount, 
                true, out val);
            di.FolderCount = (int)(double)val;
            app.GetFolderInformation(pFolderID, 
                (int)FolderProperty.LastAccessTime, 
                true, out val);
            di.LastAccessTime = DateTime.FromOADate((double)val);
            app.GetFolderInformation(pFolderID, (int)FolderProperty.LastWriteTime, 
                true, out val);
            di.LastWriteTime = DateTime.FromOADate((double)val);
            app.GetFolderInformation(pFolderID, 
                (int)FolderProperty.CreationTime, 
                true, out val);
            di.CreationTime = DateTime.FromOADate((double)val);
            return di;
        }

        public string GetLastScanTime(string pPath)
        {
            int folderId = GetFolderId(pPath);
            // The property name sent to the COM side is this method's own name, "GetLastScanTime";
            // a path that was not found reaches here as folder id -1.
            return GetApplication().get_GetRootProperty(folderId, nameof(GetLastScanTime));
        }

        public int GetRootFolderID()
        {
            return GetApplication().RootFolderID;
        }

        public ScanState GetScanState(string pPath)
        {
            int folderId = GetFolderId(pPath);
            // Queries the property named "GetScanState" and maps the returned text to the enum
            // member with the identical name, matched case-sensitively.
            string scanState = GetApplication().get_GetRootProperty(folderId, nameof(GetScanState));
            if (scanState == nameof(ScanState.InitialScanRunning))
                return ScanState.InitialScanRunning;
            if (scanState == nameof(ScanState.NotScannedYet))
                return ScanState.NotScannedYet;
            if (scanState == nameof(ScanState.Scanned))
                return ScanState.Scanned;
            if (scanState == nameof(ScanState.UpdateScanRunning))
                return ScanState.UpdateScanRunning;
            if (scanState == nameof(ScanState.Unknown))
                return ScanState.Unknown;
            if (scanState == nameof(ScanState.ErrorInLastScan))
                return ScanState.ErrorInLastScan;

            // Any other text, including null, throws with the raw value inserted into a localized
            // resource message.
            throw new InvalidOperationException(string.Format(
                System.Globalization.CultureInfo.CurrentCulture, 
                Cysaren.ServerSentinel.Properties.Resources.SpaceObServerScanStateUnknown,
                scanState));
        }

        public bool IsRootPathAvailable(string pPath)
        {
            int folderId = GetFolderId(pPath);
            // -1 is the value GetFolderId returns when the COM lookup throws.
            return folderId != -1;
        }

        public bool IsSpaceObServerInstalled
        {
            // Checks only that the ProgID is registered; it creates no COM object and does not
            // touch the shared instance or timer.
            get { return Type.GetTypeFromProgID(SpaceObServerProgId) != null; }
        }

        public void ScheduleScan(string pPath, string pScanTime, int pInterval, string pFirstScanDate)
        {
            string normalizedPath = NormalizePath(pPath);
            GetApplication().ScheduleScan(normalizedPath, pScanTime, pInterval, pFirstScanDate);
        }

        public void SetRootDirectory(string pDirectoryPath)
        {
            // The directory path is passed on as given, without going through NormalizePath as the
            // other path-taking methods do.
            GetApplication().RootDirectory = pDirectoryPath;
        }

        public void StartScan(string pPath)
        {
            string normalizedPath = NormalizePath(pPath);
            GetApplication().StartScan(normalizedPath);
        }

        public void TestChannel() { }
        #endregion
    }
}
