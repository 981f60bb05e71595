using System;
using Cysaren.ServerSentinel.Sensors;
using Jam.Utils;
using System.ComponentModel;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// Carries a checked sensor together with flags telling the caller how to handle the result.
    /// All flags start false; the DefaultValue of true on PersistResult only informs the designer
    /// and does not set the field.
    /// </summary>
    public class CheckEventArgs : EventArgs
    {
        #region Fields (6) 

        /// <summary>
        /// Backing field for the property
        /// </summary>
        private readonly Sensor FSensor;

        /// <summary>
        /// Backing field for the property
        /// </summary>
        private bool FPersistResult;

        /// <summary>
        /// Backing field for the property
        /// </summary>
        private bool FPersistDirectly;

        /// <summary>
        /// Backing field for the property
        /// </summary>
        private bool FHandled;

        /// <summary>
        /// Backing field for the property
        /// </summary>
        private bool FSendStatusChangedNotification;

        /// <summary>
        /// Backing field for the property
        /// </summary>
        private bool FUpdateStatusInformation;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Arguments of a check of pSensor. Handlers veto by clearing a flag: the result is
        /// persisted (asynchronously), the status information updated and a status change
        /// notified unless a handler says otherwise.
        /// </summary>
        public CheckEventArgs(Sensor pSensor)
        {
            FSensor = pSensor;
            FPersistResult = true;
            FPersistDirectly = false;
            FSendStatusChangedNotification = true;
            FUpdateStatusInformation = true;
        }

        #endregion Constructors 

        #region Properties (6) 

        /// <summary>
        /// Gets the sensor for which the result were got
        /// </summary>
        public Sensor Sensor
        {
            // Fixed to the readonly field, so the sensor cannot be replaced after the arguments
            // are created.
            get
            {
                return FSensor;
            }
        }

        /// <summary>
        /// Gets/Sets the value indicating whether the <see cref="SensorStatus"/> will be presisted
        /// </summary>
        [DefaultValue(true)]
        public bool PersistResult
        {
            // True (set by the constructor) unless a handler clears it to veto storage.
            get
            {
                return FPersistResult;
            }
            set
            {
                FPersistResult = value;
            }
        }

        /// <summary>
        /// Gets/Sets the value indicating whether the <see cref="SensorStatus"/> will be presisted directly
        /// </summary>
        [DefaultValue(false)]
        public bool PersistDirectly
        {
            get
            {
                return FPersistDirectly;
            }
            set
            {
                FPersistDirectly = value;
            }
        }

        /// <summary>
        /// Gets/Sets a value indicating whether a sensor status was handled an aggrevated problem must no be build
        /// </summary>
        public bool Handled
        {
            // Plain flag; this class does not read it, so its effect depends on whoever raises the
            // event.
            get
            {
                return FHandled;
            }
            set
            {
                FHandled = value;
            }
        }

        /// <summary>
        /// Gets/Sets a value indicating whether a sensor sould crate a balloon tip and a tray icon tool tip
        /// on sensor status change
        /// </summary>
        public bool SendStatusChangedNotification
        {
            get
            {
                return FSendStatusChangedNotification;
            }
            set
            {
                FSendStatusChangedNotification = value;
            }
        }

        /// <summary>
        /// Gets/Sets a value indicating whether the update status information metod of the sensor should
        /// ge called or not
        /// </summary>
        public bool UpdateStatusInformation
        {
            get
            {
                return FUpdateStatusInformation;
            }
            set
            {
                FUpdateStatusInformation = value;
            }
        }
        #endregion Properties 
    }
}
