/*
 * Reports a change to a collection of sensors. It pairs the affected Sensor with the
 * NotifyCollectionChangedAction that occurred, and both are fixed at construction and exposed
 * read-only.
 */
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Sensors;
using System;
using System.Collections.Specialized;

namespace Cysaren.ServerSentinel.Model
{
    public class SensorEventArgs : EventArgs
    {
        #region "Fields"
            private Sensor _sensor;
            private NotifyCollectionChangedAction _action;
        #endregion
        
        #region "Properties"
            public Sensor Sensor
            {
                get { return this._sensor; }
            }

            public NotifyCollectionChangedAction Action
            {
                get { return this._action; }
            }
        #endregion

        #region "Construct"
            /// <summary>
            /// No null check is made, so Sensor may be null, for example when the action is Reset.
            /// </summary>
            public SensorEventArgs(Sensor pSensor, NotifyCollectionChangedAction pAction)
            {
                _sensor = pSensor;
                _action = pAction;
            }
        #endregion
    }
}
