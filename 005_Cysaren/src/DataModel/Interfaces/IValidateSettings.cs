using System.Collections.Generic;
using Cysaren.DataModel.Sensors;

namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// An object that checks its own settings and gives the user hints on what is wrong.
  /// </summary>
  public interface IValidateSettings {
    #region Properties
    SettingsStatus SettingsInvalid { get; }

    IEnumerable<string> SettingsHints { get; }
    #endregion // Properties
    }
  }
