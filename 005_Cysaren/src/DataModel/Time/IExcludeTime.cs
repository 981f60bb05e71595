using System;

namespace Cysaren.DataModel.Time {
  /// <summary>
  /// An object with times in which it must not fire.
  /// </summary>
  public interface IExcludeTime {
    #region Methods
    bool IsWithinExcludedTime(DateTime pDateTime);
    #endregion // Methods
    }
  }
