using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.DbSettings {
  /// <summary>
  /// An editor of the settings of one database engine, shown by the database configuration control
  /// for the <see cref="Configuration"/> type it handles.
  /// </summary>
  public interface IConfigureDbSettings : INotifyValidSettings {
    #region Properties
    /// <summary>
    /// Whether the editor offers to create the database.
    /// </summary>
    bool  CreateEnabled {get; set;}

    /// <summary>
    /// The control that shows the settings.
    /// </summary>
    Control  Control {get;}

    /// <summary>
    /// Hint shown beside the editor.
    /// </summary>
    string  HintText {get;}

    bool  SettingsValid {get; set;}
    #endregion // Properties

    #region Methods
    /// <summary>
    /// True when the edited values differ from those of the configuration.
    /// </summary>
    bool  SettingsChanged (Configuration pConfiguration);

    /// <summary>
    /// Writes the edited values into the configuration.
    /// </summary>
    void  ApplyDbSettings (Configuration pConfiguration);

    /// <summary>
    /// Called when the configuration could not be applied.
    /// </summary>
    void  ApplyDbSettingsFailed (Configuration pConfiguration);

    /// <summary>
    /// Shows the values of the configuration in the editor.
    /// </summary>
    void  ShowDbSettingsOf (Configuration pConfiguration);
    #endregion // Methods
    }
  }
