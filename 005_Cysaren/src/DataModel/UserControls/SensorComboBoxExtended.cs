/*
 * Extends SensorComboBox with a text entry that stands for no sensor and with the option to leave
 * one sensor out of the list. AddAllItems adds NoneString before the base adds the sensors, and
 * PrependDelta reports that one extra entry. ItemIsExcludedFromList drops the sensor whose Id
 * matches ExcludeSensor. Changing NoneString or ExcludeSensor rebuilds the items.
 */
using Cysaren.ServerSentinel.Sensors;
using System.ComponentModel;

namespace Cysaren.DataModel.UserControls
{
    public class SensorComboBoxExtended : SensorComboBox
    {
        private string noneString = "<none>";

        private Sensor excludeSensor;

        [Description("Set this property to alter the display name of the special entry 'none'")]
        [Localizable(true)]
        public string NoneString
        {
            get
            {
                return this.noneString;
            }
            set
            {
                // Rebuilds on every assignment, even with the same text, so the list shows the new
                // label.
                this.noneString = value;
                this.UpdateItems();
            }
        }

        public Sensor ExcludeSensor
        {
            get
            {
                return this.excludeSensor;
            }
            set
            {
                this.excludeSensor = value;
                // Rebuilds so that the newly excluded sensor leaves the list and a previously
                // excluded one returns.
                this.UpdateItems();
            }
        }

        public override Sensor SelectedSensor
        {
            get
            {
                return base.SelectedSensor;
            }
            set
            {
                // Null cannot be selected as an object, so the none string item is selected
                // instead.
                if (value == null)
                {
                    base.SelectedItem = this.NoneString;
                    return;
                }
                base.SelectedSensor = value;
            }
        }

        public SensorComboBoxExtended()
        {
            base.Sorted = true;
        }

        public bool NoneSelected
        {
            get
            {
                // Tests SelectedObject for null rather than comparing the selected item with
                // NoneString.
                return null == base.SelectedObject;
            }
        }

        protected override void AddAllItems()
        {
            // The none text goes in before the base adds the sensors.
            base.Items.Add(this.NoneString);
            base.AddAllItems();
        }

        protected override bool ItemIsExcludedFromList(Sensor pItem)
        {
            if (null == this.ExcludeSensor)
            {
                return base.ItemIsExcludedFromList(pItem);
            }
            // Matches by Id, so a different Sensor instance with the same Id is also left out.
            if (pItem.Id == this.ExcludeSensor.Id)
            {
                return true;
            }
            return base.ItemIsExcludedFromList(pItem);
        }

        protected override int PrependDelta
        {
            get
            {
                // One, for the single NoneString entry that AddAllItems puts before the sensors.
                return 1;
            }
        }
    }
}
