/*
 * A no-op session lock: Lock and TryEnter never block and always report success whatever the
 * timeout, and Exit and Dispose release nothing, so callers can run unsynchronized with the same
 * call pattern.
 */
using System;

namespace Cysaren.DataModel {
  public sealed class SynchronizeSessionDummy : ISynchronizeSession {
    #region Fields
    private bool  fIsDisposed;
    #endregion // Fields

    #region Properties
    public ISynchronizeSession  Lock
      {get {return new SynchronizeSessionDummy();}}
    #endregion // Properties

    #region ISynchronizeSession Members
    public SafeEnteringCriticalSectionObject  TryEnter (int pMillisecondsTimeout)
      {
      return  new SafeEnteringCriticalSectionObject (this, true);
      }

    public void  Exit()
      {
      }
    #endregion // ISynchronizeSession Members

    #region IDisposable Members
    ~SynchronizeSessionDummy() 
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

      // Dispose only marks the instance, since no resource is held.
      fIsDisposed = true;
      }
    #endregion // IDisposable Members
    }
  }
