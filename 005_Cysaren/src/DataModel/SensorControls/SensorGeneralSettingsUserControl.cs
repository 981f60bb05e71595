/*
 * A WinForms panel for editing a sensor's name, enabled state and the sensor it depends on, with a
 * preview of its trigger description. Assigning SentinelObject fills every control through
 * OnSensorPropertyChanged, using "LifetimeOperation" as the key for refreshing everything. User
 * edits go back the other way: control events go to OnUserChangeThroughUIControl, then
 * OnUserChangeThroughUI writes to the sensor. SuppressUiChangeEvents is held true while controls
 * are filled, so that filling them is not written back. The dependency list comes from the
 * WatchConfig sensor repository and is reloaded each time the repository raises Changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Cysaren.DataModel.Service;
using System.Data.SqlClient;
using Cysaren.ServerSentinel.SensorControls;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Properties;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.DataModel.SensorControls
{

    public class SensorGeneralSettingsUserControl : UserControl
    {

        #region Fields

        /// <summary>
        /// Holds one dialog per assigned sensor, built during the full refresh. It stays null until
        /// a sensor is set, and then the button click does nothing.
        /// </summary>
        private SensorTriggerConfigurationDialog _SensorTriggerConfigurationDialog;
        /// <summary>
        /// True only while OnSensorPropertyChanged is copying sensor values into the controls.
        /// </summary>
        private bool _SuppressUiChangeEvents;
        private Sensor _Sensor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _lblSensorName;
        private Cysaren.DataModel.UserControls.SensorComboBoxExtended _cboSensorDependency;
        private System.Windows.Forms.Label _lblPreviewHeadLine_Sensor;
        private System.Windows.Forms.TextBox _txtSensorName;
        private System.Windows.Forms.Label _lblSensorDependency;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel _tlpSensorSettings;
        private System.Windows.Forms.CheckBox _chkEnabled;
        private SentinelHelpProvider sentinelHelpProvider1;
        private System.Windows.Forms.Label _lblPreviewSignaled;
        private System.Windows.Forms.Button button1;

        #endregion

        /// <summary>
        /// True if any of three design-time checks passes. The constructor and Dispose use it to
        /// skip the repository while the control is hosted in the designer.
        /// </summary>
        public bool IsInDesignMode {
            get {
                if (DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime) {
                    return true;
                }

                if (GetService(typeof(IDesignerHost)) != null) {
                    return true;
                }

                return false;
            }
        }

        protected bool SuppressUiChangeEvents {
            get { return _SuppressUiChangeEvents; }
            set { _SuppressUiChangeEvents = value; }
        }

        public virtual Sensor SentinelObject {
            get { return _Sensor; }
            // The setter stores the sensor first, because the refresh and UpdateControlsState read
            // it back through the getter.
            set {
                _Sensor = value;

                if (_Sensor != null)
                {
                    // This stops the sensor from being offered as a dependency of itself.
                    _cboSensorDependency.ExcludeSensor = _Sensor;

                    OnSensorPropertyChanged(this, new PropertyChangedEventArgs("LifetimeOperation"));

                    // Event-based sensors have the trigger configuration button hidden. All other
                    // sensors show it.
                    if (_Sensor is IEventbasedSensor)
                    {
                        button1.Visible = false;
                    }
                    else
                    {
                        button1.Visible = true;
                    }
                }
                else
                {
                    // With a null sensor only the name box is cleared. The other controls keep
                    // their old values but are disabled by UpdateControlsState.
                    _txtSensorName.Text = String.Empty;
                }

                UpdateControlsState();
            }
        }

        #region Constructors

        public SensorGeneralSettingsUserControl()
        {
            InitializeComponent();

            if (IsInDesignMode)
                return;

            // This runs only at runtime, after the designer layout has been applied.
            AutoScaleDimensions = new SizeF(6F, 13F);

            // The combo box gets a list snapshot, not the live repository, so the Changed handler
            // below has to replace it.
            this._cboSensorDependency.SensorsAvailable = WatchConfig.Instance.SensorRepository.ToList();
            // The dependency list is reloaded whenever the repository changes. This handler is
            // removed in Dispose.
            WatchConfig.Instance.SensorRepository.Changed += new EventHandler<SensorRepositoryChangedEventArgs>(SensorRepository_ChangedEventHandler);
        }
        #endregion


        #region Events

        /// <summary>
        /// The preview label changes only when the dialog returns OK. Cancel leaves the earlier
        /// description.
        /// </summary>
        private void OnButtonSignaled_Click(object pSender, EventArgs pArgs)
        {
            if (_SensorTriggerConfigurationDialog == null)
            {
                return;
            }

            DialogResult result = _SensorTriggerConfigurationDialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                this._lblPreviewSignaled.Text = _SensorTriggerConfigurationDialog.Description;
            }
        }

        /// <summary>
        /// Events raised while the control is being filled, or before any sensor is assigned, are
        /// ignored.
        /// </summary>
        protected virtual void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            if (this.SuppressUiChangeEvents)
            {
                return;
            }

            if (this.SentinelObject != null)
            {
                this.OnUserChangeThroughUI(pSender);
            }
        }

        /// <summary>
        /// The target property is chosen by which control raised the event. For example, unchecking
        /// _chkEnabled sets State to Deactivated.
        /// </summary>
        protected virtual void OnUserChangeThroughUI(object pSender)
        {
            if (pSender == this._chkEnabled)
            {
                this.SentinelObject.State = this._chkEnabled.Checked ? SensorState.Activated : SensorState.Deactivated;
            }
            else if (pSender == this._txtSensorName)
            {
                this.SentinelObject.Name = this._txtSensorName.Text;
            }
            else if (pSender == this._cboSensorDependency)
            {
                this.SentinelObject.DependsOnSensor = this._cboSensorDependency.SelectedSensor;
            }
        }

        /// <summary>
        /// A property name other than "LifetimeOperation" refreshes only the matching controls. The
        /// property name must be non-null, because it is compared with Equals.
        /// </summary>
        protected virtual void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            bool updateAllProperties = "LifetimeOperation".Equals(pArgs.PropertyName);

            SuppressUiChangeEvents = true;

            if (updateAllProperties || pArgs.PropertyName.Equals("Name"))
            {
                _txtSensorName.Text = this.SentinelObject.Name;
            }

            if (updateAllProperties)
            {
                // The dialog must be rebuilt before the description is read below, or the label
                // would show text for the previous sensor.
                this._SensorTriggerConfigurationDialog = new SensorTriggerConfigurationDialog(this.SentinelObject);
            }

            if (updateAllProperties || pArgs.PropertyName.Equals("Name"))
            {
                this._lblPreviewSignaled.Text = this._SensorTriggerConfigurationDialog.Description;
            }

            if (updateAllProperties || pArgs.PropertyName.Equals("State"))
            {
                this._chkEnabled.Checked = this.SentinelObject.State == SensorState.Activated;
            }

            if (updateAllProperties || pArgs.PropertyName.Equals("DependsOnSensor"))
            {
                this._cboSensorDependency.SelectedSensor = this.SentinelObject.DependsOnSensor;
            }
                
            SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Also called from the SentinelObject setter after the refresh.
        /// </summary>
        protected virtual void UpdateControlsState()
        {
            if (this.SentinelObject != null)
            {
                // EventCollector sensors get the signaled tooltip. Every other lifetime operation
                // gets the throttle tooltip.
                if (this.SentinelObject.LifetimeOperation == LifetimeOperation.EventCollector)
                {
                    toolTip1.SetToolTip(this._lblPreviewSignaled, Cysaren.ServerSentinel.Properties.Resources.SensorUserControl_ToolTip_Signaled);
                }
                else
                {
                    toolTip1.SetToolTip(this._lblPreviewSignaled, Cysaren.ServerSentinel.Properties.Resources.SensorUserControl_ToolTip_ThrottleValueChange);
                }
            }

            // enable/disable the rest of the panel depending if we have a sensor object 
            _chkEnabled.Enabled = _txtSensorName.Enabled = _cboSensorDependency.Enabled = this._Sensor != null;
        }

        /// <summary>
        /// The repository handler is removed here so that the repository stops calling into a
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // A new delegate with the same target and method matches the subscribed one, so -=
                // removes the handler.
                if (!IsInDesignMode)
                    WatchConfig.Instance.SensorRepository.Changed -= new EventHandler<SensorRepositoryChangedEventArgs>(SensorRepository_ChangedEventHandler);
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Initialization

        /// <summary>
        /// Lays out the panel and connects TextChanged, CheckStateChanged and SelectedIndexChanged
        /// to OnUserChangeThroughUIControl, and the button's Click to OnButtonSignaled_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorGeneralSettingsUserControl));
            this.components = new System.ComponentModel.Container();
            this._lblSensorName = new System.Windows.Forms.Label();
            this._lblSensorDependency = new System.Windows.Forms.Label();
            this._txtSensorName = new System.Windows.Forms.TextBox();
            this._lblPreviewHeadLine_Sensor = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._chkEnabled = new System.Windows.Forms.CheckBox();
            this._tlpSensorSettings = new System.Windows.Forms.TableLayoutPanel();
            this._cboSensorDependency = new Cysaren.DataModel.UserControls.SensorComboBoxExtended();
            this._lblPreviewSignaled = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.sentinelHelpProvider1 = new SentinelHelpProvider();
            this._tlpSensorSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cboSensorDependency)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblSensorName
            // 
            resources.ApplyResources(this._lblSensorName, "_lblSensorName");
            this.sentinelHelpProvider1.SetHelpKeyword(this._lblSensorName, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._lblSensorName, System.Windows.Forms.HelpNavigator.Topic);
            this._lblSensorName.Name = "_lblSensorName";
            this.sentinelHelpProvider1.SetShowHelp(this._lblSensorName, true);
            // 
            // _lblSensorDependency
            // 
            resources.ApplyResources(this._lblSensorDependency, "_lblSensorDependency");
            this.sentinelHelpProvider1.SetHelpKeyword(this._lblSensorDependency, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._lblSensorDependency, System.Windows.Forms.HelpNavigator.Topic);
            this._lblSensorDependency.Name = "_lblSensorDependency";
            this.sentinelHelpProvider1.SetShowHelp(this._lblSensorDependency, true);
            // 
            // _txtSensorName
            // 
            resources.ApplyResources(this._txtSensorName, "_txtSensorName");
            this._tlpSensorSettings.SetColumnSpan(this._txtSensorName, 2);
            this.sentinelHelpProvider1.SetHelpKeyword(this._txtSensorName, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._txtSensorName, System.Windows.Forms.HelpNavigator.Topic);
            this._txtSensorName.Name = "_txtSensorName";
            this.sentinelHelpProvider1.SetShowHelp(this._txtSensorName, true);
            this.toolTip1.SetToolTip(this._txtSensorName, resources.GetString("_txtSensorName.ToolTip"));
            this._txtSensorName.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // _lblPreviewHeadLine_Sensor
            // 
            this._lblPreviewHeadLine_Sensor.AutoEllipsis = true;
            resources.ApplyResources(this._lblPreviewHeadLine_Sensor, "_lblPreviewHeadLine_Sensor");
            this._tlpSensorSettings.SetColumnSpan(this._lblPreviewHeadLine_Sensor, 2);
            this.sentinelHelpProvider1.SetHelpKeyword(this._lblPreviewHeadLine_Sensor, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._lblPreviewHeadLine_Sensor, System.Windows.Forms.HelpNavigator.Topic);
            this._lblPreviewHeadLine_Sensor.Name = "_lblPreviewHeadLine_Sensor";
            this.sentinelHelpProvider1.SetShowHelp(this._lblPreviewHeadLine_Sensor, true);
            // 
            // _chkEnabled
            // 
            resources.ApplyResources(this._chkEnabled, "_chkEnabled");
            this._chkEnabled.BackColor = System.Drawing.Color.Transparent;
            this.sentinelHelpProvider1.SetHelpKeyword(this._chkEnabled, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._chkEnabled, System.Windows.Forms.HelpNavigator.Topic);
            this._chkEnabled.Name = "_chkEnabled";
            this.sentinelHelpProvider1.SetShowHelp(this._chkEnabled, true);
            this.toolTip1.SetToolTip(this._chkEnabled, resources.GetString("_chkEnabled.ToolTip"));
            this._chkEnabled.UseVisualStyleBackColor = false;
            this._chkEnabled.CheckStateChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // _tlpSensorSettings
            // 
            resources.ApplyResources(this._tlpSensorSettings, "_tlpSensorSettings");
            this._tlpSensorSettings.Controls.Add(this._lblSensorName, 0, 0);
            this._tlpSensorSettings.Controls.Add(this._txtSensorName, 0, 1);
            this._tlpSensorSettings.Controls.Add(this._lblSensorDependency, 0, 2);
            this._tlpSensorSettings.Controls.Add(this._cboSensorDependency, 1, 5);
            this._tlpSensorSettings.Controls.Add(this._chkEnabled, 1, 0);
            this._tlpSensorSettings.Controls.Add(this.button1, 1, 2);
            this._tlpSensorSettings.Controls.Add(this._lblPreviewHeadLine_Sensor, 0, 4);
            this._tlpSensorSettings.Controls.Add(this._lblPreviewSignaled, 0, 3);
            this.sentinelHelpProvider1.SetHelpKeyword(this._tlpSensorSettings, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._tlpSensorSettings, System.Windows.Forms.HelpNavigator.Topic);
            this._tlpSensorSettings.Name = "_tlpSensorSettings";
            this.sentinelHelpProvider1.SetShowHelp(this._tlpSensorSettings, true);
            // 
            // _cboSensorDependency
            // 
            resources.ApplyResources(this._cboSensorDependency, "_cboSensorDependency");
            this._tlpSensorSettings.SetColumnSpan(this._cboSensorDependency, 2);
            this._cboSensorDependency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboSensorDependency.ExcludeSensor = null;
            this._cboSensorDependency.FormattingEnabled = true;
            this._cboSensorDependency.Items.AddRange(new object[] {
            resources.GetString("_cboSensorDependency.Items"),
            resources.GetString("_cboSensorDependency.Items1"),
            resources.GetString("_cboSensorDependency.Items2"),
            resources.GetString("_cboSensorDependency.Items3"),
            resources.GetString("_cboSensorDependency.Items4"),
            resources.GetString("_cboSensorDependency.Items5"),
            resources.GetString("_cboSensorDependency.Items6"),
            resources.GetString("_cboSensorDependency.Items7"),
            resources.GetString("_cboSensorDependency.Items8"),
            resources.GetString("_cboSensorDependency.Items9"),
            resources.GetString("_cboSensorDependency.Items10"),
            resources.GetString("_cboSensorDependency.Items11"),
            resources.GetString("_cboSensorDependency.Items12")});
            this._cboSensorDependency.Name = "_cboSensorDependency";
            this._cboSensorDependency.SensorsAvailable = null;
            this.sentinelHelpProvider1.SetShowHelp(this._cboSensorDependency, true);
            this._cboSensorDependency.Sorted = true;
            this._cboSensorDependency.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.sentinelHelpProvider1.SetHelpKeyword(this._cboSensorDependency, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._cboSensorDependency, System.Windows.Forms.HelpNavigator.Topic);
            // 
            // _lblPreviewSignaled
            // 
            resources.ApplyResources(this._lblPreviewSignaled, "_lblPreviewSignaled");
            this._tlpSensorSettings.SetColumnSpan(this._lblPreviewSignaled, 2);
            this.sentinelHelpProvider1.SetHelpKeyword(this._lblPreviewSignaled, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this._lblPreviewSignaled, System.Windows.Forms.HelpNavigator.Topic);
            this._lblPreviewSignaled.Name = "_lblPreviewSignaled";
            this.sentinelHelpProvider1.SetShowHelp(this._lblPreviewSignaled, true);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.sentinelHelpProvider1.SetHelpKeyword(this.button1, "Server_Sentinel.chm::/Choosing_a_Monitored_Event.htm");
            this.sentinelHelpProvider1.SetHelpNavigator(this.button1, System.Windows.Forms.HelpNavigator.Topic);
            this.button1.Name = "button1";
            this.sentinelHelpProvider1.SetShowHelp(this.button1, true);
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnButtonSignaled_Click);
            // 
            // sentinelHelpProvider1
            // 
            this.sentinelHelpProvider1.HelpNamespace = "././Server_Sentinel.chm";
            // 
            // SensorGeneralSettingsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tlpSensorSettings);
            this.sentinelHelpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "SensorGeneralSettingsUserControl";
            this.sentinelHelpProvider1.SetShowHelp(this, true);
            this._tlpSensorSettings.ResumeLayout(false);
            this._tlpSensorSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cboSensorDependency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Any repository change reloads the whole dependency list from a fresh snapshot.
        /// </summary>
        void SensorRepository_ChangedEventHandler(object sender, SensorRepositoryChangedEventArgs e)
        {
            this._cboSensorDependency.SensorsAvailable = WatchConfig.Instance.SensorRepository.ToList();
        }

        #endregion

    }

}
