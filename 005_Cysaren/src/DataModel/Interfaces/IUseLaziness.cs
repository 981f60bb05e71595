using Cysaren.ServerSentinel.Sensors;
using NHibernate;

namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Sensor data whose large values are mapped lazily: FetchAll loads them before the session
  /// closes, and Downcast gives the object that is saved or deleted in their place.
  /// </summary>
  public interface IUseLaziness {
    #region Properties
    SensorData Downcast { get; }
    #endregion // Properties

    #region Methods
    SensorData FetchAll();

    SensorData FetchAll(ISession pSession);
    #endregion // Methods
    }
  }
