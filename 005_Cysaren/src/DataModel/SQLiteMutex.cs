using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Jam.Diagnostics.Logging;
using Microsoft.Win32.SafeHandles;

namespace Cysaren.DataModel {
  /// <summary>
  /// Serializes database sessions across threads and processes with one named machine-wide mutex,
  /// created once in the static constructor and shared by every instance. Lock returns a new
  /// instance whose constructor waits up to 30 seconds on that mutex, while TryEnter waits a
  /// caller-chosen time and wraps the outcome; Exit and Dispose release it. When a mutex wait times
  /// out, WaitDBFLocked probes the SQLite reserved-lock byte of the database file with a one-byte
  /// Win32 lock and pauses while another process holds it.
  /// </summary>
  public sealed class SQLiteMutex : ISynchronizeSession {
    #region Fields
    /// <summary>
    /// The Global\ prefix places the mutex in the machine-wide kernel namespace, so processes in
    /// different user sessions share it.
    /// </summary>
    private const string  cMutexName = @"Global\ServerSentinelLockSession";
    private const uint  cGenericRead = 0x80000000u;
    private const uint  cFileShareReadWriteDelete = 7u;
    private const uint  cOpenExisting = 3u;
    private const uint  cFileAttributeNormal = 0x80u;

    private static readonly Mutex  cMutex;
    private static readonly ILog  cLog = LogManager.GetLogger (typeof (SQLiteMutex));
    private readonly          string  fDatabaseFileFullPath;
    private static readonly   Random  fTimeRetryPause;
    private static int  fPendingByte;
    private static int  fFirstLockByte;
    private static int  fReservedByte;
    private bool  fIsDisposed;
    #endregion // Fields

    #region Properties
    /// <summary>
    /// Each read blocks for up to 30 seconds in the private constructor; disposing the returned
    /// instance releases the mutex.
    /// </summary>
    public ISynchronizeSession  Lock
      {get {return new SQLiteMutex (this.fDatabaseFileFullPath, slock:true);}}
    #endregion // Properties

    #region Methods
    [DllImport ("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern SafeFileHandle  CreateFile (string lpFileName, uint dwDesiredAccess, uint dwShareMode,
      IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

    [DllImport ("kernel32.dll", SetLastError = true)]
    private static extern bool  LockFile (IntPtr hFile, int dwFileOffsetLow, int dwFileOffsetHigh,
      int nNumberOfBytesToLockLow, int nNumberOfBytesToLockHigh);

    [DllImport ("kernel32.dll", SetLastError = true)]
    private static extern bool  UnlockFile (IntPtr hFile, int dwFileOffsetLow, int dwFileOffsetHigh,
      int nNumberOfBytesToUnlockLow, int nNumberOfBytesToUnlockHigh);
    
    /// <summary>
    /// Probes without holding: it takes a one-byte lock at pOffset and undoes it at once, returning
    /// true only when the lock was refused because another handle holds that byte.
    /// </summary>
    private static bool  DoLockDatabaseFile (SafeFileHandle pSafeFileHandle, int pOffset)
      {
      bool        lAddedRef = false;
      bool        lLocked = false;
      bool        lOut;

      RuntimeHelpers.PrepareConstrainedRegions ();
      try {
        // The added reference keeps the handle from being closed while its raw value is in use;
        // the finally releases it only if the add succeeded.
        pSafeFileHandle.DangerousAddRef (ref lAddedRef);

        {// Probe database file lock
          IntPtr  lHandle = pSafeFileHandle.DangerousGetHandle();
          lLocked = LockFile (lHandle, pOffset, 0, 1, 0);
          if (lLocked)
            UnlockFile (lHandle, pOffset, 0, 1, 0);
          } // Probe database file lock

        lOut = !lLocked;
        }
      finally {
        if (lAddedRef)
          pSafeFileHandle.DangerousRelease();
        }
      return  lOut;
      }

    private static bool  DoIsDatabaseFileLocked (string pDatabaseFileFullPath)
      {
      bool   lOut = false;
      // Opens the existing file read-only while sharing read, write and delete, so the probe does
      // not block SQLite or other openers.
      using (SafeFileHandle  lSafeFileHandle = CreateFile (pDatabaseFileFullPath,
               cGenericRead, cFileShareReadWriteDelete, IntPtr.Zero,
               cOpenExisting, cFileAttributeNormal,
               IntPtr.Zero)) {
        if (lSafeFileHandle.IsInvalid)
          return true; // locked

        lOut = DoLockDatabaseFile (lSafeFileHandle, fReservedByte);
        } // using SafeFileHandle

      return  lOut;
      }

    /// <summary>
    /// First tries to create the mutex with full control for everyone; if that is refused, it
    /// retries granting authenticated users modify and synchronize rights; if the handle cannot be
    /// opened, it opens the existing mutex by name.
    /// </summary>
    private static Mutex  InitializeMutex ()
      {
      Mutex                lMutex = null;
      MutexSecurity        lSecurity = null;
      MutexAccessRule      lRule = null;

      try {
        SecurityIdentifier  lSecurityIdentifier = new SecurityIdentifier (WellKnownSidType.WorldSid, null);

        lSecurity = new MutexSecurity ();
        lSecurity.AddAccessRule (new MutexAccessRule (lSecurityIdentifier, MutexRights.FullControl, AccessControlType.Allow));
        lSecurity.AddAccessRule (new MutexAccessRule (lSecurityIdentifier, MutexRights.ChangePermissions, AccessControlType.Allow));
        lSecurity.AddAccessRule (new MutexAccessRule (lSecurityIdentifier, MutexRights.Delete, AccessControlType.Allow));
        lMutex = new Mutex (initiallyOwned:false,
          cMutexName, out bool  lCreatedNew, lSecurity);
        }
      catch (System.UnauthorizedAccessException)  {
        SecurityIdentifier  lSecurityIdentifier = new SecurityIdentifier (WellKnownSidType.AuthenticatedUserSid, null);

        lRule = new MutexAccessRule (lSecurityIdentifier, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
        lSecurity = new MutexSecurity ();
        lSecurity.AddAccessRule (lRule);
        lMutex = new Mutex (false, cMutexName, out bool  lCreatedNew, lSecurity);
        }
      catch (System.Threading.WaitHandleCannotBeOpenedException) {
        lMutex = Mutex.OpenExisting (cMutexName);
        }

      return  lMutex;
      }

    /// <summary>
    /// Only waits and acquires nothing. Once any probe finds the file locked, the loop runs all 10
    /// attempts because the locked count never resets; the error is logged only when every probe
    /// found a lock.
    /// </summary>
    private static void  WaitDBFLocked (string pDatabaseFileFullPath)
      {
      int  lTotalPause = 0;
      int  lMaxAttemptsBeforeTimingOut = 10;
      int  lNumLockedAttempts = 0;
      int  lNumAttempts = 0;

      do {
        if (DoIsDatabaseFileLocked (pDatabaseFileFullPath)) {
          lNumLockedAttempts++;
          // The pause is n times 20 to 39 ms but at least 100: attempt 1 gives 100, attempt 5
          // gives 100 to 195, and attempt 10 gives 200 to 390 ms.
          int  lAttemptPause = Math.Max (lNumLockedAttempts * (20 + fTimeRetryPause.Next (20)), 100);
          Thread.Sleep (lAttemptPause);
          lTotalPause += lAttemptPause;
          } // if (DoIsDatabaseFileLocked (pDatabaseFileFullPath))
        lNumAttempts++;
        } while (lNumLockedAttempts > 0 && lNumAttempts < lMaxAttemptsBeforeTimingOut);

      if (lNumLockedAttempts >= lMaxAttemptsBeforeTimingOut)
        cLog.ErrorFormat ("Failed to acquire lock after {0} milliseconds", lTotalPause);
      }
    #endregion //Methods

    #region Constructors
    public SQLiteMutex (string  pDatabaseFileFullPath)
      {
      this.fDatabaseFileFullPath = pDatabaseFileFullPath;
      }

    private SQLiteMutex (string  pDatabaseFileFullPath, bool  slock)
      {
      this.fDatabaseFileFullPath = pDatabaseFileFullPath;
      
      if (!slock)
        return;

      Boolean  lAcquiredLock;
      try { // Wait for threads in the same process
        // On timeout, construction still completes without owning the mutex; a service logs at
        // once, while other processes first wait on the file lock.
        lAcquiredLock = cMutex.WaitOne (30000);
        if (!lAcquiredLock) {
          if (Cysaren.DataModel.Service.WatchConfig.IsService)
            cLog.FatalFormat ("Unable to acquire database lock after {0} seconds.", 30);
          else {
            WaitDBFLocked (this.fDatabaseFileFullPath);
            cLog.FatalFormat ("Unable to acquire database lock after {0} seconds.", 30);
            }
          } // if (!lAcquiredLock)
        } // Wait for threads in the same process
      catch (AbandonedMutexException  x) {
        cLog.Error (x.ToString(), null);
        }
      }
    #endregion // Constructors

    #region ISynchronizeSession Members
    public SafeEnteringCriticalSectionObject  TryEnter (int pMillisecondsTimeout)
      {
      Boolean     lAcquiredLock;
      try { // Wait for threads in the same process
        lAcquiredLock = cMutex.WaitOne (pMillisecondsTimeout, false);
        if (!lAcquiredLock) {
          WaitDBFLocked (this.fDatabaseFileFullPath);
          } // if (!lAcquiredLock)

        return  new SafeEnteringCriticalSectionObject (this, lAcquiredLock);
        } // Wait for threads in the same process
      catch (AbandonedMutexException) {
        return  new SafeEnteringCriticalSectionObject (this, false);
        }
      }

    public void  Exit()
      {
      // Throws if the calling thread does not own the mutex, so call it once per successful
      // acquisition and on the acquiring thread.
      cMutex.ReleaseMutex();
      }
    #endregion // ISynchronizeSession Members

    #region IDisposable Members
    ~SQLiteMutex() 
      {
      DoDispose (false);
      }

    public void  Dispose() 
      {
      DoDispose (true);
      GC.SuppressFinalize (this);
      }

    private void  DoDispose (bool pDisposing)
      {
      if (fIsDisposed)
        return;

      // Release is skipped on the finalizer path, whose thread cannot own the mutex; on the
      // dispose path any release failure, such as not owning it, is swallowed.
      if (pDisposing) {
        try {
          cMutex.ReleaseMutex();
          }
        catch (Exception) {
          }
        }

      fIsDisposed = true;
      }
    #endregion // IDisposable Members

    static SQLiteMutex ()
      {
      cMutex = InitializeMutex ();

      fTimeRetryPause = new Random ();
      // 1 << 30 is 1073741824, the SQLite pending-byte offset; the reserved byte that gets probed
      // follows at 1073741825.
      fPendingByte = 1 << 30;
      fFirstLockByte = fPendingByte;
      fReservedByte = fFirstLockByte + 1;
      }
    }
  }
