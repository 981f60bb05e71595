/*
 * Editor control that binds a contact sensor to a Cleware device, a port and an aggregation mode
 * chosen in three combo boxes. When a sensor property changes, OnSensorPropertyChanged pushes the
 * sensor's values into the combos with SuppressUiChangeEvents set. User edits in those combos
 * reach OnUserChangeThroughUI, which writes them back into the sensor. A ClewareContactDevice
 * locks both the port and the aggregation combo. Any other device enables the aggregation combo,
 * and enables the port combo only when the mode is NONE.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.SensorControls
{
	public class EditContactSensor : Cysaren.DataModel.Editors.EditExtendedSensor
	{
		#region Members

		/// <summary>
		/// Cache for SentinelControls, built on the first read and reused afterwards.
		/// </summary>
		private System.Windows.Forms.Control[]	_sentinelControls = null;

        #endregion Members

		#region Constructor

		public EditContactSensor()
		{
			InitializeComponent();
			
			// Concatenates two filtered passes over the repository: all contact devices first,
			// then all IO16 devices. For example, the repository [IO16 A, Contact B, IO16 C] lists
			// as B, A, C.
			this._comboBoxClewareDevices.FillFunc = delegate
			{
				return (new System.Collections.Generic.IEnumerable<ClewareDeviceBase>[] {
    // First, cast all items that are castable
    (from i in WatchConfig.Instance.HardwareDeviceRepository
    where i is ClewareContactDevice
    select i as ClewareContactDevice)
    // now cast to base class
    .Cast<ClewareDeviceBase>(),
    // second sequence: all IO16 devices
    (from i in WatchConfig.Instance.HardwareDeviceRepository
    where i is ClewareIO16Device
    select i as ClewareIO16Device).Cast<ClewareDeviceBase>()
}).SelectMany(x => x);
            };
			// Fills the list once here; the DropDown and VisibleChanged handlers refill it later.
			this._comboBoxClewareDevices.UpdateComboBox();

		}

		#endregion Constructor

		#region Events

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pEventArgs)
		{
			base.OnSensorPropertyChanged(pSender, pEventArgs);

			ContactSensor contactSensor = this.SentinelObject as ContactSensor;
			if (contactSensor != null)
			{
				// Stops the combo selection changes below from reaching OnUserChangeThroughUI and
				// being written back into the sensor; it is cleared at the end of the block.
				SuppressUiChangeEvents = true;

				// On "initial", a sensor without a device adopts the combo's current selection,
				// while a sensor with a device moves the combo to that device's serial.
				if (pEventArgs.PropertyName == "initial")
				{
					ClewareDeviceBase selectedDevice = this._comboBoxClewareDevices.SelectedDevice;
					if (selectedDevice != null)
					{
                        // The cast throws InvalidCastException if the selected device does not
                        // implement IClewareContactDevice.
                        if (contactSensor.Device == null)
                            contactSensor.Device = (IClewareContactDevice) selectedDevice;
                        else
						this._comboBoxClewareDevices.SelectSensorBySerial(contactSensor.Device.SerialNumber.Value);

						contactSensor.Device.SerialNumber = selectedDevice.SerialNumber;

						if (selectedDevice is ClewareContactDevice)
						{
							// For a contact device, the port is taken from the combo and both
							// combos are locked.
							contactSensor.ContactPort = (int) this._enumComboBoxPort.SelectedEnum;
							this._enumComboBoxPort.Enabled = false;
							this._enumComboBoxAggregationMode.Enabled = false;
						}
						else
						{
							this._enumComboBoxPort.Enabled = true;
							this._enumComboBoxAggregationMode.Enabled = true;
							// The aggregation mode is read from the combo; the port combo stays
							// editable only while the mode is NONE.
							contactSensor.AggregationMode = (AggregationMode) this._enumComboBoxAggregationMode.SelectedEnum;

							if (contactSensor.AggregationMode == AggregationMode.NONE)
							{
								this._enumComboBoxPort.Enabled = true;
							}
							else
							{
								this._enumComboBoxPort.Enabled = false;
							}
						}
					}
				}

				// Update device selection
				if (contactSensor.Device != null)
					this._comboBoxClewareDevices.SelectSensorBySerial(contactSensor.Device.SerialNumber.Value);

				// Update port
				this._enumComboBoxPort.SelectedEnum = (SwitchId) contactSensor.ContactPort;

				// Update aggregation mode
				this._enumComboBoxAggregationMode.SelectedEnum = contactSensor.AggregationMode;

				SuppressUiChangeEvents = false;
			}
		}

		/// <summary>
		/// Does nothing while SuppressUiChangeEvents is set, so only real user edits reach the
		/// sensor.
		/// </summary>
		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);

			ContactSensor contactSensor = this.SentinelObject as ContactSensor;

			if ((SuppressUiChangeEvents == false) && (contactSensor != null))
			{
				// The port is written on every edit, even when the port combo is disabled.
				contactSensor.ContactPort = (int) this._enumComboBoxPort.SelectedEnum;

				ClewareDeviceBase selectedDevice = this._comboBoxClewareDevices.SelectedDevice;
				if (selectedDevice != null)
				{
					// Throws InvalidCastException if the selected device does not implement
					// IClewareContactDevice.
					contactSensor.Device = (IClewareContactDevice) selectedDevice;

					if (selectedDevice is ClewareContactDevice)
					{
						this._enumComboBoxPort.Enabled = false;
						this._enumComboBoxAggregationMode.Enabled = false;
					}
					else
					{
						this._enumComboBoxPort.Enabled = true;
						this._enumComboBoxAggregationMode.Enabled = true;
						contactSensor.AggregationMode = (AggregationMode) this._enumComboBoxAggregationMode.SelectedEnum;
						if (contactSensor.AggregationMode == AggregationMode.NONE)
						{
							this._enumComboBoxPort.Enabled = true;
						}
						else
						{
							this._enumComboBoxPort.Enabled = false;
						}

					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the list on each drop-down, so devices added to the repository since the last
		/// fill appear.
		/// </summary>
		private void comboBoxClewareDevices1_DropDown(object sender, EventArgs e)
		{
			this._comboBoxClewareDevices.UpdateComboBox();
		}

		private void comboBoxClewareDevices1_VisibleChanged(object sender, EventArgs e)
		{
			// The null check covers VisibleChanged firing during InitializeComponent, before the
			// constructor assigns FillFunc.
			if ((this._comboBoxClewareDevices.FillFunc != null) && (this._comboBoxClewareDevices.Visible == true))
			{
				this._comboBoxClewareDevices.UpdateComboBox();
			}
		}

		#endregion Events

		#region Designer Code

		protected override void Dispose(bool disposing)
		{
			if ((disposing == true) && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditContactSensor));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			this._extendedPanel = new Jam.Forms.ExtendedPanel();
			this._labelAggregation = new System.Windows.Forms.Label();
			this._enumComboBoxAggregationMode = new Jam.Forms.EnumComboBox();
			this._labelDevice = new System.Windows.Forms.Label();
			this._comboBoxClewareDevices = new Cysaren.ServerSentinel.ComboBoxClewareDevices(this.components);
			this._labelPort = new System.Windows.Forms.Label();
			this._enumComboBoxPort = new Jam.Forms.EnumComboBox();
			this._extendedPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _extendedPanel
			// 
			this._extendedPanel.BorderColor = System.Drawing.Color.Gray;
			this._extendedPanel.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Cut;
			this._extendedPanel.CaptionColorOne = System.Drawing.Color.White;
			this._extendedPanel.CaptionColorTwo = System.Drawing.Color.FromArgb(((int) (((byte) (200)))), ((int) (((byte) (213)))), ((int) (((byte) (247)))));
			this._extendedPanel.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._extendedPanel.CaptionSize = 20;
			resources.ApplyResources(this._extendedPanel, "extendedPanelContactSensorOptions");
			this._extendedPanel.CaptionTextColor = System.Drawing.Color.Black;
			this._extendedPanel.Controls.Add(this._labelAggregation);
			this._extendedPanel.Controls.Add(this._enumComboBoxAggregationMode);
			this._extendedPanel.Controls.Add(this._labelDevice);
			this._extendedPanel.Controls.Add(this._comboBoxClewareDevices);
			this._extendedPanel.Controls.Add(this._labelPort);
			this._extendedPanel.Controls.Add(this._enumComboBoxPort);
			this._extendedPanel.CornerSquare = 13;
			this._extendedPanel.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this._extendedPanel.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this._extendedPanel.GraphicPath = graphicsPath1;
			this._extendedPanel.Name = "extendedPanelContactSensorOptions";
			this._extendedPanel.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this._extendedPanel.RegionPath = graphicsPath2;
			// 
			// _labelAggregation
			// 
			resources.ApplyResources(this._labelAggregation, "labelAggregation");
			this._labelAggregation.Name = "labelAggregation";
			// 
			// _enumComboBoxAggregationMode
			// 
			resources.ApplyResources(this._enumComboBoxAggregationMode, "enumComboBoxAggregationMode");
			this._enumComboBoxAggregationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._enumComboBoxAggregationMode.DropDownWidthAutoAdjust = false;
			this._enumComboBoxAggregationMode.EnumType = typeof(Cysaren.ServerSentinel.Sensors.AggregationMode);
			this._enumComboBoxAggregationMode.FormattingEnabled = true;
			this._enumComboBoxAggregationMode.Name = "enumComboBoxAggregationMode";
			this._enumComboBoxAggregationMode.SelectedEnumAsText = null;
			this._enumComboBoxAggregationMode.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// _labelDevice
			// 
			resources.ApplyResources(this._labelDevice, "label2");
			this._labelDevice.Name = "label2";
			// 
			// _comboBoxClewareDevices
			// 
			resources.ApplyResources(this._comboBoxClewareDevices, "comboBoxClewareDevices1");
			this._comboBoxClewareDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxClewareDevices.DropDownWidthAutoAdjust = false;
			this._comboBoxClewareDevices.FormattingEnabled = true;
			this._comboBoxClewareDevices.Name = "comboBoxClewareDevices1";
			this._comboBoxClewareDevices.DropDown += new System.EventHandler(this.comboBoxClewareDevices1_DropDown);
			this._comboBoxClewareDevices.VisibleChanged += new System.EventHandler(this.comboBoxClewareDevices1_VisibleChanged);
			this._comboBoxClewareDevices.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// _labelPort
			// 
			resources.ApplyResources(this._labelPort, "label1");
			this._labelPort.Name = "label1";
			// 
			// _enumComboBoxPort
			// 
			resources.ApplyResources(this._enumComboBoxPort, "enumComboBoxPort");
			this._enumComboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._enumComboBoxPort.DropDownWidthAutoAdjust = false;
			this._enumComboBoxPort.EnumType = typeof(Cysaren.ServerSentinel.Cleware.SwitchId);
			this._enumComboBoxPort.FormattingEnabled = true;
			this._enumComboBoxPort.Name = "enumComboBoxPort";
			this._enumComboBoxPort.SelectedEnumAsText = null;
			this._enumComboBoxPort.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// EditContactSensor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._extendedPanel);
			this.Name = "EditContactSensor";
			this.Controls.SetChildIndex(this._extendedPanel, 0);
			this._extendedPanel.ResumeLayout(false);
			this._extendedPanel.PerformLayout();
			this.ResumeLayout(false);

        }

		#region Controls

		private Jam.Forms.ExtendedPanel					_extendedPanel;
		private ComboBoxClewareDevices					_comboBoxClewareDevices;
		private System.ComponentModel.IContainer		components;
		private System.Windows.Forms.Label				_labelPort;
		private System.Windows.Forms.Label				_labelDevice;
		private Jam.Forms.EnumComboBox					_enumComboBoxAggregationMode;
		private Jam.Forms.EnumComboBox					_enumComboBoxPort;
		private System.Windows.Forms.Label				_labelAggregation;

		#endregion Controls

		#endregion Designer Code

		#region Properties

		/// <summary>
		/// Appends the panel after the base controls. For example, 3 base controls give an array of
		/// 4 with the panel at index 3. Once cached, later changes to base.SentinelControls are not
		/// picked up.
		/// </summary>
		public override System.Windows.Forms.Control[] SentinelControls
		{
			get
			{
				if (this._sentinelControls == null)
				{
					this._sentinelControls = new System.Windows.Forms.Control[base.SentinelControls.Length + 1];

					Array.Copy(base.SentinelControls, this._sentinelControls, base.SentinelControls.Length);

					this._sentinelControls[this._sentinelControls.Length - 1] = this._extendedPanel;
				}

				return this._sentinelControls;
			}
		}
		
		#endregion Properties
	}
}
