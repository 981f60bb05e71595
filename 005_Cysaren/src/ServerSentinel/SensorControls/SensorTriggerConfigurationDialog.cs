/*
 * A modal dialog that hosts a WPF trigger-configuration view inside an ElementHost. All trigger
 * logic lives in the view model taken from that view's DataContext. The constructor that takes a
 * sensor hands the sensor to that view model. OK applies the trigger, Cancel closes without
 * applying, and Description asks the view model for its text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.SensorControls;
using Cysaren.ServerSentinel.Sensors;
using System.Windows;

namespace Cysaren.ServerSentinel.SensorControls
{
    public class SensorTriggerConfigurationDialog : Form
    {
        private IContainer components;
        private System.Windows.Forms.Integration.ElementHost eHostConfigurationView;
        private SensorTriggerConfigurationView_Old configurationView;
        private Button bnCancel;
        private Button bnOk;
        private Label l1;

        public String Description => (configurationView.DataContext as SensorTriggerConfigurationViewModel).CreateDescription();

        public SensorTriggerConfigurationDialog()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it overrides any border style applied from
            // resources.
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        public SensorTriggerConfigurationDialog(Sensor pSensor) : this()
        {
            SensorTriggerConfigurationViewModel viewModel = configurationView.DataContext as SensorTriggerConfigurationViewModel;
            viewModel.Sensor = pSensor;
        }

        private void BnOkOnClick(Object pSender, EventArgs pE)
        {
            SensorTriggerConfigurationViewModel viewModel = configurationView.DataContext as SensorTriggerConfigurationViewModel;
            // The OK button's DialogResult closes the modal dialog after this handler returns, so
            // the trigger is applied before the dialog closes.
            viewModel.ApplyTrigger();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SensorTriggerConfigurationDialog));
            eHostConfigurationView = new System.Windows.Forms.Integration.ElementHost();
            bnCancel = new Button();
            bnOk = new Button();
            l1 = new Label();
            configurationView = new SensorTriggerConfigurationView_Old();
            SuspendLayout();
            // 
            // eHostConfigurationView
            // 
            resources.ApplyResources(eHostConfigurationView, "eHostConfigurationView");
            eHostConfigurationView.Name = "eHostConfigurationView";
            eHostConfigurationView.Child = configurationView;
            // 
            // bnCancel
            // 
            resources.ApplyResources(bnCancel, "bnCancel");
            bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bnCancel.Name = "bnCancel";
            bnCancel.UseVisualStyleBackColor = true;
            // 
            // bnOk
            // 
            resources.ApplyResources(bnOk, "bnOk");
            bnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            bnOk.Name = "bnOk";
            bnOk.UseVisualStyleBackColor = true;
            bnOk.Click += BnOkOnClick;
            // 
            // l1
            // 
            resources.ApplyResources(l1, "l1");
            l1.BorderStyle = BorderStyle.Fixed3D;
            l1.Name = "l1";
            // 
            // SensorTriggerConfigurationDialog
            // 
            AcceptButton = bnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bnCancel;
            Controls.Add(l1);
            Controls.Add(bnOk);
            Controls.Add(bnCancel);
            Controls.Add(eHostConfigurationView);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SensorTriggerConfigurationDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
