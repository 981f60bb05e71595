using System;

namespace Cysaren.DataModel {
  /// <summary>
  /// Exclusive access to the database of one configuration. Lock returns a new, already entered
  /// instance that is released by Exit or Dispose; TryEnter waits at most the given time.
  /// </summary>
  public interface ISynchronizeSession : IDisposable {
    #region Properties
    ISynchronizeSession  Lock {get;}
    #endregion // Properties

    #region Methods
    SafeEnteringCriticalSectionObject  TryEnter (int pMillisecondsTimeout);

    void  Exit();
    #endregion // Methods
    }
  }
