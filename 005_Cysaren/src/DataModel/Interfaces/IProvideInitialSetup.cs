namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// An object that fills in its default values when InstanceFactory creates it for the user.
  /// </summary>
  public interface IProvideInitialSetup {
    #region Methods
    void SetupInitialValues();
    #endregion // Methods
    }
  }
