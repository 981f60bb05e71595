using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.Editors {
  /// <summary>
  /// An editor of one kind of object (a sensor editor chosen through SensorEditorAttribute). The
  /// host shows its <see cref="SentinelControls"/> one below the other and learns through
  /// <see cref="INotifyValidSettings"/> whether the edited settings are valid.
  /// </summary>
  public interface IEditSentinelObject<T> : INotifyValidSettings {
    #region Properties
    /// <summary>
    /// The object being edited; setting it loads its values into the controls.
    /// </summary>
    T  SentinelObject {get; set;}

    /// <summary>
    /// The panels of the editor, in the order they are shown.
    /// </summary>
    Control[]  SentinelControls {get;}
    #endregion // Properties
    }
  }
