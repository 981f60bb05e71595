/*
 * Combo box of Sensor objects built on BaseComboBox. It exposes the base selection and source list
 * under sensor-specific property names and turns sorting on.
 */
using Jam.Forms;
using Cysaren.ServerSentinel.Sensors;
using System.Collections.Generic;
using System.ComponentModel;

namespace Cysaren.DataModel.UserControls
{
    public class SensorComboBox : BaseComboBox<Sensor>
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Sensor SelectedSensor
        {
            get
            {
                return base.SelectedObject;
            }
            set
            {
                base.SelectedObject = value;
            }
        }

        public IList<Sensor> SensorsAvailable
        {
            get
            {
                return base.AvailableObjects;
            }
            set
            {
                base.AvailableObjects = value;
            }
        }

        public SensorComboBox()
        {
            base.Sorted = true;
        }
    }
}
