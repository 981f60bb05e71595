using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Conditions;

namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Marks a sensor that collects events instead of being checked on a schedule; the scheduler leaves
  /// such sensors out, and the service starts and stops them itself.
  /// </summary>
  public interface IEventbasedSensor {
    #region Events
    event EventHandler<CheckEventArgs> AfterCheck;

    event EventHandler<ConditionEventArgs> BeforeCondition;
    #endregion // Events

    #region Methods
    bool LifetimeInitialize();

    void LifetimeDestruct();
    #endregion // Methods
    }
  }
