/*
 * A Windows Forms editor for a SMART sensor: a host box, a disk list and a credential picker,
 * placed in one panel that is added to the base editor's controls. Values flow in two directions.
 * When the sensor reports a property change, its values are copied into the controls while UI
 * change events are suppressed. When the user edits a control, the change path writes that value
 * back to the sensor. After either direction, the credential state is recomputed, so a local host
 * never keeps a credential.
 */
namespace Cysaren.ServerSentinel.SensorControls
{
    using Cysaren.DataModel.Editors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using system = Cysaren.ServerSentinel.Sensors;
    using Jam.Forms;
    using Cysaren.DataModel;
    using Jam.Net;
    using Cysaren.DataModel.UserControls;

    public class EditSensorSmart : EditExtendedSensor
    {
        /// <summary>
        /// Built on first read and then reused, so later changes to the base list are not picked
        /// up.
        /// </summary>
        private Control[] m_SentinelControls;
        private IContainer components;
        private Label labelDiskname;
        private ExtendedPanel extendedPanelWmiDiskOptions;
        private global::Cysaren.ServerSentinel.Components.HardDiskComboBox hardDiskComboBox;
        private ServerComputerComboBox m_HostComboBoxUnc;
        private Label labelHost;
        private Label labelUsername;
        private ToolTip m_Tooltip;
        private global::Cysaren.ServerSentinel.Components.CredentialUserControl credentialUserControl;

        public EditSensorSmart()
        {
            this.InitializeComponent();
        }

        public override Control[] SentinelControls
        {
            get
            {
                // For example, if the base has 3 controls, the array gets 4 slots, with the panel
                // at index 3.
                if (this.m_SentinelControls == null)
                {
                    this.m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, this.m_SentinelControls, base.SentinelControls.Length);
                    this.m_SentinelControls[this.m_SentinelControls.Length - 1] = this.extendedPanelWmiDiskOptions;
                }
                return this.m_SentinelControls;
            }
        }

        /// <summary>
        /// Called after every sensor-to-UI and UI-to-sensor sync. Switching to a local host
        /// disables the picker and clears the sensor's credential, but the picker's own selection
        /// is kept. Switching back to a remote host therefore restores that selection into the
        /// sensor.
        /// </summary>
        private void UpdateCredentialState(system.SmartSensor setup)
        {
            bool isLocalHost = Network.IsLocalHost(setup.Host, true);
            if (isLocalHost)
            {
                this.credentialUserControl.Enabled = false;
                setup.Credential = null;
            }
            else
            {
                this.credentialUserControl.Enabled = true;
                setup.Credential = this.credentialUserControl.SelectedCredential;
            }
        }

        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);
            system.SmartSensor sensor = base.SentinelObject as system.SmartSensor;
            if (sensor != null)
            {
                // Setting the host box's Text raises TextChanged, which is wired to the change
                // path. The flag makes OnUserChangeThroughUI ignore these writes, so they do not
                // echo back into the sensor.
                base.SuppressUiChangeEvents = true;
                if (pArgs.PropertyName.Equals("initial"))
                {
                    this.hardDiskComboBox.WMIObject = sensor;
                }
                if (sensor.Host == null)
                {
                    // This default is written into the sensor itself, not just shown in the box.
                    sensor.Host = "localhost";
                }
                // A host stored with a leading backslash is shown without its first two
                // characters, e.g. "\\srv01" shows as "srv01"; the check tests both leading
                // characters.
                if (sensor.Host.StartsWith("\\\\", StringComparison.CurrentCultureIgnoreCase))
                {
                    this.m_HostComboBoxUnc.Text = sensor.Host.Substring(2, sensor.Host.Length - 2);
                }
                else
                {
                    this.m_HostComboBoxUnc.Text = sensor.Host;
                }
                // The picker is filled first because UpdateCredentialState reads the credential
                // back from it for a remote host.
                this.credentialUserControl.SelectedCredential = sensor.Credential;
                this.UpdateCredentialState(sensor);
                base.SuppressUiChangeEvents = false;
                // Runs after the flag is cleared, so a selection it makes can reach the change
                // path.
                this.hardDiskComboBox.SelectItem();
            }
        }

        private void OnHostSelectedIndexChanged(object sender, EventArgs e)
        {
            system.SmartSensor pSmartSensor = base.SentinelObject as system.SmartSensor;
            if (pSmartSensor != null)
            {
                // The disk list cached for the old host is dropped. A change with an empty property
                // name then makes the editor refresh from the sensor and list the new host's disks.
                this.hardDiskComboBox.WMIObject = pSmartSensor;
                pSmartSensor.OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Copies the edited control's value into the sensor, unless a sensor-to-UI sync is
        /// running. A host change clears DiskName, because the old disk belongs to the previous
        /// host.
        /// </summary>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);
            system.SmartSensor sensor = base.SentinelObject as system.SmartSensor;
            if ((!base.SuppressUiChangeEvents) && (sensor != null))
            {
                global::Cysaren.ServerSentinel.Components.HardDiskInfo item;

                // A selection that is not a HardDiskInfo, including no selection, leaves DiskName
                // unchanged.
                if (pSender == this.hardDiskComboBox && ((item = this.hardDiskComboBox.SelectedItem as global::Cysaren.ServerSentinel.Components.HardDiskInfo) != null))
                {
                    sensor.DiskName = item.InstanceName;
                }
                if (pSender == this.m_HostComboBoxUnc)
                {
                    sensor.Host = this.m_HostComboBoxUnc.Text;
                    sensor.DiskName = string.Empty;
                    this.hardDiskComboBox.SelectedItem = null;
                }
                else if (pSender == this.credentialUserControl)
                {
                    sensor.Credential = this.credentialUserControl.SelectedCredential;
                }
                this.UpdateCredentialState(sensor);
            }
        }

        /// <summary>
        /// Leaving the disk list, or pressing Enter in it, commits the current selection again
        /// through the change path.
        /// </summary>
        private void OnLeave(object sender, EventArgs e)
        {
            this.OnUserChangeThroughUI(sender);
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.OnUserChangeThroughUI(sender);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. It also wires the host box's TextChanged and the disk list's
        /// SelectedIndexChanged and DragLeave into the change path, and the host's
        /// SelectedIndexChanged into OnHostSelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.Drawing2D.GraphicsPath path;
            System.Drawing.Drawing2D.GraphicsPath path2;
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditSensorSmart));
            path = new System.Drawing.Drawing2D.GraphicsPath();
            path2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.labelDiskname = new Label();
            this.extendedPanelWmiDiskOptions = new ExtendedPanel();
            this.credentialUserControl = new global::Cysaren.ServerSentinel.Components.CredentialUserControl();
            this.hardDiskComboBox = new global::Cysaren.ServerSentinel.Components.HardDiskComboBox(this.components);
            this.labelHost = new Label();
            this.m_HostComboBoxUnc = new ServerComputerComboBox();
            this.labelUsername = new Label();
            this.m_Tooltip = new ToolTip(this.components);
            this.extendedPanelWmiDiskOptions.SuspendLayout();
            ((ISupportInitialize)this.m_HostComboBoxUnc).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.labelDiskname, "labelDiskname");
            this.labelDiskname.Name = "labelDiskname";
            this.extendedPanelWmiDiskOptions.BorderColor = Color.Gray;
            this.extendedPanelWmiDiskOptions.BufferPaintCornerStyle = CornerStyle.Round;
            this.extendedPanelWmiDiskOptions.CaptionColorOne = Color.White;
            this.extendedPanelWmiDiskOptions.CaptionColorTwo = Color.FromArgb(200, 0xd5, 0xf7);
            this.extendedPanelWmiDiskOptions.CaptionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.extendedPanelWmiDiskOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelWmiDiskOptions, "extendedPanelWmiDiskOptions");
            this.extendedPanelWmiDiskOptions.CaptionTextColor = Color.Black;
            this.extendedPanelWmiDiskOptions.Controls.Add(this.credentialUserControl);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.hardDiskComboBox);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelDiskname);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelHost);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.m_HostComboBoxUnc);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelUsername);
            this.extendedPanelWmiDiskOptions.CornerSquare = 13;
            this.extendedPanelWmiDiskOptions.DirectionCtrlColor = Color.DarkGray;
            this.extendedPanelWmiDiskOptions.DirectionCtrlHoverColor = Color.Orange;
            path.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiDiskOptions.GraphicPath = path;
            this.extendedPanelWmiDiskOptions.Name = "extendedPanelWmiDiskOptions";
            this.extendedPanelWmiDiskOptions.PufferPaintBorderColor = Color.Gray;
            path2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiDiskOptions.RegionPath = path2;
            resources.ApplyResources(this.credentialUserControl, "credentialUserControl");
            this.credentialUserControl.Name = "credentialUserControl";
            this.credentialUserControl.SelectedCredentialChanged += new EventHandler(this.OnUserChangeThroughUIControl);
            resources.ApplyResources(this.hardDiskComboBox, "hardDiskComboBox");
            this.hardDiskComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.hardDiskComboBox.FormattingEnabled = true;
            this.hardDiskComboBox.Name = "hardDiskComboBox";
            this.m_Tooltip.SetToolTip(this.hardDiskComboBox, resources.GetString("hardDiskComboBox.ToolTip"));
            this.hardDiskComboBox.WMIObject = null;
            this.hardDiskComboBox.SelectedIndexChanged += new EventHandler(this.OnUserChangeThroughUIControl);
            this.hardDiskComboBox.DragLeave += new EventHandler(this.OnUserChangeThroughUIControl);
            this.hardDiskComboBox.KeyUp += new KeyEventHandler(this.OnKeyUp);
            this.hardDiskComboBox.Leave += new EventHandler(this.OnLeave);
            resources.ApplyResources(this.labelHost, "labelHost");
            this.labelHost.Name = "labelHost";
            resources.ApplyResources(this.m_HostComboBoxUnc, "m_HostComboBoxUnc");
            this.m_HostComboBoxUnc.DropDownWidthAutoAdjust = false;
            this.m_HostComboBoxUnc.FormattingEnabled = true;
            this.m_HostComboBoxUnc.LowerCase = true;
            this.m_HostComboBoxUnc.Name = "m_HostComboBoxUnc";
            this.m_HostComboBoxUnc.Sorted = true;
            this.m_HostComboBoxUnc.TextChanged += new EventHandler(this.OnUserChangeThroughUIControl);
            this.m_HostComboBoxUnc.SelectedIndexChanged += new EventHandler(this.OnHostSelectedIndexChanged);
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.extendedPanelWmiDiskOptions);
            base.Name = "EditSensorSmart";
            base.Controls.SetChildIndex(this.extendedPanelWmiDiskOptions, 0);
            this.extendedPanelWmiDiskOptions.ResumeLayout(false);
            this.extendedPanelWmiDiskOptions.PerformLayout();
            ((ISupportInitialize)this.m_HostComboBoxUnc).EndInit();
            base.ResumeLayout(false);
        }
    }
}
