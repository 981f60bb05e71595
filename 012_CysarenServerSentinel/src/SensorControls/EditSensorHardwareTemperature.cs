/*
 * Builds the temperature sensor editor and points its device drop-down at the Cleware temperature
 * devices in the shared hardware repository.
 */
using System.Linq;
using System.Windows.Forms;
using Jam.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Properties;
using Jam.Utils;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.SensorControls {
    public partial class EditSensorHardwareTemperature : EditExtendedSensor {
        public EditSensorHardwareTemperature()
            : base() {
            InitializeComponent();
            comboBoxClewareDevices.FillFunc =
                () => WatchConfig.Instance.HardwareDeviceRepository.OfType<ClewareTemperatureDevice>();
            // Fills the list now; the Click and VisibleChanged handlers refill it later.
            comboBoxClewareDevices.UpdateComboBox();
        }
    }
}
