/*
 * Builds the humidity sensor editor and points its device drop-down at the Cleware humidity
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
    public partial class EditSensorHardwareHumidity : EditExtendedSensor {
        public EditSensorHardwareHumidity()
            : base() {
            InitializeComponent();
            comboBoxClewareDevices.FillFunc =
                () => WatchConfig.Instance.HardwareDeviceRepository.OfType<ClewareHumidityDevice>();
            // Fills the list now; the VisibleChanged handler refills it when the combo box becomes
            // visible.
            comboBoxClewareDevices.UpdateComboBox();
        }
    }
}
