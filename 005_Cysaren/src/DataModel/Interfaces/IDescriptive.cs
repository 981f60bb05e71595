namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// An object with a name and a description that the user can edit. InstanceFactory sets both to the
  /// display name of the type when it creates a new instance.
  /// </summary>
  public interface IDescriptive {
    #region Properties
    string Name { get; set; }

    string Description { get; set; }
    #endregion // Properties
    }
  }
