using System;

namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// An object that records the time of its last change.
  /// </summary>
  public interface ITimestamped {
    #region Properties
    DateTime Timestamp { get; set; }
    #endregion // Properties
    }
  }
