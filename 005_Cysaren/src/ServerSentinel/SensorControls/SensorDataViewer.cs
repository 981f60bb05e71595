/*
 * A form that lists sensor data snapshots from one sensor, newest first, and shows the selected
 * snapshot in a property grid. The constructor that takes a sensor subscribes to that sensor's
 * change event. Each event queues an insert onto the UI thread through BeginInvoke. Picking a list
 * entry pushes it into the grid through the SensorData property, and Clear empties the list. The
 * static Instance is created lazily, and each viewer built for a sensor replaces it.
 */
using Jam.Diagnostics;
using Cysaren.ServerSentinel.Sensors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Components;

namespace Cysaren.ServerSentinel.SensorControls
{
    public class SensorDataViewer: Form
    {
        private static SensorDataViewer _instance;
        private IContainer components;
        private Button bnCancel;
        private SentinelPropertyGrid pgSensorData;
        private Label label1;
        private Label sharedLabel1;
        private Button bnClear;
        private ListBox lbData;

        public static SensorDataViewer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SensorDataViewer();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        public SensorData SensorData
        {
            get { return pgSensorData.SelectedObject as SensorData; }
            // Null is ignored, so the grid keeps showing its last item. The getter returns null
            // when the grid holds something other than SensorData.
            set { if (value != null) pgSensorData.SelectedObject = value; }
        }

        private void SensorPropertySensorDataChanged(Object pSender, EventArgs pE)
        {
            // Reads the sensor's current SensorData reference at event time, so the queued insert
            // adds that object rather than whatever the sensor holds later.
            SensorData data = ((Sensor) pSender).SensorData;
            // BeginInvoke needs a window handle, so events raised before the form has a handle are
            // dropped, not queued.
            if (IsHandleCreated)
            {
                // Inserting at index 0 keeps the newest entry on top.
                BeginInvoke(new EventHandler((s, e) => lbData.Items.Insert(0, data)));
            }
        }

        public SensorDataViewer()
        {
            InitializeComponent();
        }

        public SensorDataViewer(Sensor pSensor) : this()
        {
            pSensor.PropertySensorDataChanged += SensorPropertySensorDataChanged;
            lbData.DisplayMember = "DisplayValue";
            lbData.FormatString = "PST";
            // Replaces any earlier viewer held in Instance.
            Instance = this;
        }

        private void BnCancelClick(Object pSender, EventArgs pE)
        {
            Close();
        }

        private void DataViewerKeyDown(Object sender, KeyEventArgs pE)
        {
            switch (pE.KeyData)
            {
                // KeyPreview is set, so Escape reaches this handler even when a child control has
                // focus.
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        private void BnClearOnClick(Object pSender, EventArgs pE)
        {
            lbData.Items.Clear();
        }

        private void LbDataSelectedIndexChanged(Object sender, EventArgs pE)
        {
            ListBox data = (ListBox) sender;
            // SelectedIndex is -1 when nothing is selected, for example after Clear. Skipping that
            // case leaves the grid on its last item.
            if (data.SelectedIndex != -1)
                SensorData = lbData.Items[data.SelectedIndex] as SensorData;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SensorDataViewer));
            bnCancel = new Button();
            label1 = new Label();
            sharedLabel1 = new Label();
            bnClear = new Button();
            pgSensorData = new SentinelPropertyGrid();
            lbData = new ListBox();
            SuspendLayout();
            // 
            // bnCancel
            // 
            resources.ApplyResources(bnCancel, "bnCancel");
            bnCancel.Name = "bnCancel";
            bnCancel.UseVisualStyleBackColor = true;
            bnCancel.Click += BnCancelClick;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // sharedLabel1
            // 
            resources.ApplyResources(sharedLabel1, "sharedLabel1");
            sharedLabel1.Name = "sharedLabel1";
            // 
            // bnClear
            // 
            resources.ApplyResources(bnClear, "bnClear");
            bnClear.Name = "bnClear";
            bnClear.UseVisualStyleBackColor = true;
            bnClear.Click += BnClearOnClick;
            // 
            // pgSensorData
            // 
            resources.ApplyResources(pgSensorData, "pgSensorData");
            pgSensorData.CommandsActiveLinkColor = SystemColors.ActiveCaption;
            pgSensorData.CommandsDisabledLinkColor = SystemColors.ControlDark;
            pgSensorData.CommandsLinkColor = SystemColors.ActiveCaption;
            pgSensorData.Name = "pgSensorData";
            pgSensorData.ToolbarVisible = false;
            // 
            // lbData
            // 
            resources.ApplyResources(lbData, "lbData");
            lbData.FormattingEnabled = true;
            lbData.Name = "lbData";
            lbData.SelectedIndexChanged += LbDataSelectedIndexChanged;
            // 
            // SensorDataViewer
            // 
            AcceptButton = bnCancel;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lbData);
            Controls.Add(bnClear);
            Controls.Add(sharedLabel1);
            Controls.Add(label1);
            Controls.Add(bnCancel);
            Controls.Add(pgSensorData);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SensorDataViewer";
            ShowInTaskbar = false;
            KeyDown += DataViewerKeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
