/*
 * A session lock built on a Monitor over a private object per instance. Lock returns a new
 * instance that has already entered its own new object, which Dispose later exits. Instances from
 * the public constructor create the object on their first TryEnter and pair that call with Exit.
 * Monitor ownership belongs to a thread, so the exit must happen on the thread that entered.
 */
using System;
using Jam.Utils;

namespace Cysaren.DataModel {
  public sealed class SynchronizeSessionLockObject : ISynchronizeSession {
    #region Fields
    private object  fLockObject;
    private bool  fIsDisposed;
    #endregion // Fields

    #region Constructors
    public SynchronizeSessionLockObject()
      {
      }

    private SynchronizeSessionLockObject (bool slock)
      {
      fLockObject = new object();
      if (!slock)
        return;

      System.Threading.Monitor.Enter (fLockObject);
      }
    #endregion // Constructors

    #region ISynchronizeSession Members
    public ISynchronizeSession  Lock
      {get {return new SynchronizeSessionLockObject (slock:true);}}

    public SafeEnteringCriticalSectionObject  TryEnter (int pMillisecondsTimeout)
      {
      // Created lazily because the public constructor leaves it null.
      if (fLockObject == null)
        System.Threading.Interlocked.CompareExchange (ref fLockObject, new object(), null);

      bool  lAcquiredLock = System.Threading.Monitor.TryEnter (fLockObject, pMillisecondsTimeout);
      return  new SafeEnteringCriticalSectionObject (this, lAcquiredLock);
      }

    public void  Exit()
      {
      if (fLockObject == null)
        throw new InvalidOperationException ("No object locked.");

      System.Threading.Monitor.Exit (fLockObject);
      // Kept so that all callers of this instance keep sharing one lock object.
      }
    #endregion // ISynchronizeSession Members

    #region IDisposable Members
    ~SynchronizeSessionLockObject() 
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

      // IsEntered checks the current thread, so a dispose from another thread exits nothing, and a
      // thread that entered more than once still holds one level afterwards.
      if (pDisposing && fLockObject != null && System.Threading.Monitor.IsEntered (fLockObject))
        System.Threading.Monitor.Exit (fLockObject);

      fIsDisposed = true;
      }
    #endregion // IDisposable Members
    }
  }
