using System;
using Cysaren.DataModel.Editors;

namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Raised by an object or an editor whose settings become valid or invalid.
  /// </summary>
  public interface INotifyValidSettings {
    #region Events
    event EventHandler<SettingsChangedEventArgs> SettingsChangedValid;

    event EventHandler<SettingsChangedEventArgs> SettingsChangedInvalid;
    #endregion // Events
    }
  }
