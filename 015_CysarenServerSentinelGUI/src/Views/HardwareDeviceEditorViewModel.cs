/*
 * Edits one hardware device and stores it in the shared repository. The constructor picks which
 * object to edit from its Guid, and the save command later uses that same Guid to choose between
 * adding and updating.
 */
namespace Cysaren.ServerSentinel.GUI.Views
{
    using System;
    using System.Reflection;
    using System.Windows.Input;
    using DataModel.Attributes;
    using DataModel.Service;
    using Devices;
    using Cysaren.UI.Commands;

    public class HardwareDeviceEditorViewModel
    {
        private IDevice device;
        private readonly string helpTopic;

        public IDevice Device
        {
            get { return this.device; }
            set { this.device = value; }
        }

        public string HelpTopic
        {
            get { return this.helpTopic; }
        }

        public ICommand SaveCommand
        {
            get { return this.saveCommand; }
        }
        private readonly ICommand saveCommand;

        public HardwareDeviceEditorViewModel(IDevice pDevice)
        {
            // An empty Guid marks a device not yet stored, so the given object is used as is;
            // otherwise the stored copy is loaded by runtime type and Guid.
            if (pDevice.Guid == Guid.Empty)
                this.Device = pDevice;
            else
                this.Device = WatchConfig.Instance.HardwareDeviceRepository.Get(pDevice.GetType(), pDevice.Guid);
            // The device's runtime type must carry SentinelObjectAttribute, or reading HelpUrl
            // here throws.
            this.helpTopic = this.Device.GetType().GetCustomAttribute<SentinelObjectAttribute>().HelpUrl;
            this.saveCommand = new DelegateCommand(this.save, null);
        }

        private void save()
        {
            // Stored devices are updated; new ones are added.
            if (this.Device.Guid != Guid.Empty)
                WatchConfig.Instance.HardwareDeviceRepository.Update(this.Device);
            else
                WatchConfig.Instance.HardwareDeviceRepository.Add(this.Device);
        }
    }
}
