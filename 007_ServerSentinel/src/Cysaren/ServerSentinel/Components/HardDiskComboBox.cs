#region Using

using System;
using System.ComponentModel;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Management.CIMV2;

#endregion

namespace Cysaren.ServerSentinel.Components
{
    public partial class HardDiskComboBox : JamComboBox
    {
        #region Class Variables...

        /// <summary>
        /// One logger shared by every instance of the control.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(HardDiskComboBox));
        private HardDiskList lDrives;
        private IListHarddisks wmInterface;
        private IContainer components;

        #endregion Class Variables...

        #region Event Handlers...

        /// <summary>
        /// The list is reloaded every time it drops down, so the entries reflect the disks present
        /// at that moment rather than when the control was created.
        /// </summary>
        private void HardDiskComboBox_DropDown(object sender, EventArgs e)
        {
            Load();
        }

        #endregion Event Handlers...

        #region Constructor...

        public HardDiskComboBox()
        {
            InitializeComponent();
        }

        public HardDiskComboBox(IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            this.DropDown += new EventHandler(this.HardDiskComboBox_DropDown);

            InitializeComponent();
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Setting a new source drops the cached list, so the next SelectItem call loads again from
        /// the new source instead of matching against disks from the old one.
        /// </summary>
        public IListHarddisks WMIObject
        {
            get { return wmInterface; }
            set
            {
                wmInterface = value;
                lDrives = null;
            }
        }

        #endregion Properties...

        #region Methods...

        /// <summary>
        /// Selects the entry whose InstanceName matches WMIObject.DiskName, case-insensitively
        /// under the current culture. The list is loaded first if nothing is cached. If there are
        /// no entries, the selection is left as it is. If DiskName is null or empty, the first
        /// entry is selected. If no entry matches, the selection is cleared. WMIObject must be set
        /// before calling, because it is dereferenced once entries exist.
        /// </summary>
        public void SelectItem()
        {
            if (lDrives == null)
                Load();

            // Load may still leave the list null, so it is checked again before use.
            if (lDrives == null || lDrives.IsEmpty())
                return;

            if (WMIObject.DiskName.IsNullOrEmpty())
            {
                SelectedIndex = 0;
                return;
            }

            foreach (HardDiskInfo item in lDrives)
            {
                // The first matching entry wins, so a later entry with the same instance name is
                // never selected.
                if (item.InstanceName.Equals(WMIObject.DiskName, StringComparison.CurrentCultureIgnoreCase))
                {
                    SelectedItem = item;
                    return;
                }
            }

            SelectedItem = null;
        }

        /// <summary>
        /// Lists the disks of WMIObject.Host (Win32_DiskDrive, each with the logical drives on its
        /// partitions) into the drop-down. InstanceName is the disk's PNPDeviceID, the value the
        /// SMART sensor stores as DiskName. A failure is logged and leaves the list empty.
        /// </summary>
        private void Load()
        {
            lDrives = new HardDiskList();
            Items.Clear();

            if (wmInterface == null)
                return;

            // The WMI session takes the host name without the UNC prefix, as the SMART sensor does.
            string host = wmInterface.Host;
            if (host != null && host.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
                host = host.Substring(2);

            try
            {
                var session = new WmiSession(host, wmInterface.Credential);
                foreach (Win32_DiskDrive drive in session.Query<Win32_DiskDrive>().ToList())
                {
                    var info = new HardDiskInfo
                    {
                        DeviceID = drive.DeviceID,
                        Caption = drive.Caption,
                        InstanceName = drive.PNPDeviceID
                    };

                    foreach (Win32_DiskPartition partition in session.AssociatorsOf(drive).WithResultClass<Win32_DiskPartition>().ToList())
                        foreach (Win32_LogicalDisk logicalDisk in session.AssociatorsOf(partition).WithResultClass<Win32_LogicalDisk>().ToList())
                            info.LogicalDrives.Add(logicalDisk.DeviceID);

                    // Two disks of one model show the same caption; the flag tells them apart.
                    info.Duplicate = lDrives.Exists(x => string.Equals(x.Caption, info.Caption, StringComparison.CurrentCultureIgnoreCase));

                    lDrives.Add(info);
                    Items.Add(info);
                }
            }
            catch (Exception exc)
            {
                logger.Error(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unable to list the disks of host '{0}'.", host), exc);
            }
        }

        #endregion Methods...

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on the explicit Dispose path; on the finalizer
            // path managed objects may already be gone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HardDiskComboBox
            // 
            this.DropDown += new System.EventHandler(this.HardDiskComboBox_DropDown);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
