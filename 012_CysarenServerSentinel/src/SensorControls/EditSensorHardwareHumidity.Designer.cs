using System;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.SensorControls {
    partial class EditSensorHardwareHumidity {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Control[] sentinelControls = null;

        public override Control[] SentinelControls {
            get {
                if (sentinelControls == null) {
                    sentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, sentinelControls, base.SentinelControls.Length);
                    sentinelControls[sentinelControls.Length - 1] = extendedPanelClewareOptions;
                }
                return sentinelControls;
            }
        }

        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pEventArgs) {
            Cysaren.ServerSentinel.Sensors.HumiditySensor mySensor = SentinelObject as Cysaren.ServerSentinel.Sensors.HumiditySensor;
            base.OnSensorPropertyChanged(pSender, pEventArgs);
            if (mySensor == null) return;

            if (mySensor.Device == null && comboBoxClewareDevices.SelectedDevice != null)
                mySensor.Device = (Cysaren.ServerSentinel.Device.ClewareHumidityDevice)comboBoxClewareDevices.SelectedDevice;
            else if (mySensor.Device != null && comboBoxClewareDevices.SelectedDevice == null)
                comboBoxClewareDevices.SelectSensorBySerial(mySensor.Device.SerialNumber.Value);
        }

        protected override void OnUserChangeThroughUI(object pSender) {
            base.OnUserChangeThroughUI(pSender);
            Cysaren.ServerSentinel.Sensors.HumiditySensor mySensor = SentinelObject as Cysaren.ServerSentinel.Sensors.HumiditySensor;
            if (SuppressUiChangeEvents || mySensor == null) return;

            if (pSender == comboBoxClewareDevices) {
                var mydevice = comboBoxClewareDevices.SelectedDevice;
                if (mydevice != null)
                    mySensor.Device = (Cysaren.ServerSentinel.Device.ClewareHumidityDevice)mydevice;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorHardwareHumidity));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath29 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath28 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelClewareOptions = new Jam.Forms.ExtendedPanel();
            this.labelUsername = new System.Windows.Forms.Label();
            this.comboBoxClewareDevices = new ComboBoxClewareDevices(this.components);
            this.extendedPanelClewareOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelClewareOptions);
            this.Name = "EditSensorHardwareHumidity";
            this.Controls.SetChildIndex(this.extendedPanelClewareOptions, 0);
            // 
            // extendedPanelClewareOptions
            // 
            resources.ApplyResources(this.extendedPanelClewareOptions, "extendedPanelClewareOptions");
            this.extendedPanelClewareOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelClewareOptions.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Sharp;
            this.extendedPanelClewareOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelClewareOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelClewareOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelClewareOptions.CaptionSize = 20;
            this.extendedPanelClewareOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelClewareOptions.Controls.Add(this.labelUsername);
            this.extendedPanelClewareOptions.Controls.Add(this.comboBoxClewareDevices);
            this.extendedPanelClewareOptions.CornerSquare = 13;
            graphicsPath28.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelClewareOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelClewareOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            this.extendedPanelClewareOptions.GraphicPath = graphicsPath28;
            this.extendedPanelClewareOptions.Name = "extendedPanelClewareOptions";
            this.extendedPanelClewareOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath29.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelClewareOptions.RegionPath = graphicsPath29;
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // comboBoxClewareDevices
            // 
            this.comboBoxClewareDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClewareDevices.DropDownWidthAutoAdjust = false;
            this.comboBoxClewareDevices.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxClewareDevices, "comboBoxClewareDevices");
            this.comboBoxClewareDevices.Name = "comboBoxClewareDevices";
            this.comboBoxClewareDevices.SelectedIndexChanged += new System.EventHandler(this.PropertyChangedThroughUI);
            this.comboBoxClewareDevices.VisibleChanged += new EventHandler(comboBoxClewareDevices_VisibleChanged);
            // 
            // EditSensorHardwareHumidity
            // 
            this.extendedPanelClewareOptions.ResumeLayout(false);
            this.extendedPanelClewareOptions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void PropertyChangedThroughUI(object sender, EventArgs e) {
            OnUserChangeThroughUI(sender);
        }

        void comboBoxClewareDevices_VisibleChanged(object sender, EventArgs e) {
            if (comboBoxClewareDevices.FillFunc != null && comboBoxClewareDevices.Visible)
                comboBoxClewareDevices.UpdateComboBox();
        }

        private Jam.Forms.ExtendedPanel extendedPanelClewareOptions;
        private System.Windows.Forms.Label labelUsername;
        private ComboBoxClewareDevices comboBoxClewareDevices;

    }
}
