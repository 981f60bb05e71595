/*
 * Edits the TCP port kept in the service's WCF config-test setting and, when it changes, offers to
 * restart the Windows service so the new port takes effect. LoadSettings copies the stored port
 * into the numeric box, and SaveSettings compares the box with the stored value and returns at
 * once when they match. Otherwise a Yes/No/Cancel prompt decides what happens: Yes saves and
 * restarts the service, No only saves, and Cancel leaves the setting as it was. An
 * InvalidOperationException raised anywhere on that path is shown to the user as a warning instead
 * of reaching the caller.
 */
using Cysaren.ServerSentinel.Configuration;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using System;
using System.Configuration;
using System.Windows.Forms;
using System.ServiceProcess;
using System.ComponentModel;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public partial class UserControlServiceSettings : UserControl
    {
        private static readonly ILog Logger = LogManager.GetLogger<UserControlServiceSettings>();

        private IContainer components;
        private NumericUpDown numUpDownTcpPort;
        private Label label1;
        /// <summary>
        /// Controller for the sentinel service, read from application settings once when the
        /// control is built and reused by every restart.
        /// </summary>
        private readonly ServiceController m_SctrlSentinelService = Cysaren.ServerSentinel.Configuration.ApplicationSettings.ServiceController;

        public UserControlServiceSettings()
        {
            InitializeComponent();

        }

        public void LoadSettings()
        {
            // Overwrites the designer's initial value; a stored port outside the box's range of 1
            // to 65535 makes NumericUpDown throw ArgumentOutOfRangeException.
            this.numUpDownTcpPort.Value = (int)ServerSentinel.Configuration.Settings.Service.WcfSettings.ConfigTestTcpPort;
        }

        public void SaveSettings()
        {
            // The box is limited to 1 to 65535, so the decimal always fits in an int.
            int liPort = (int)numUpDownTcpPort.Value;
            // An unchanged port means no prompt, no save and no restart.
            if (ServerSentinel.Configuration.Settings.Service.WcfSettings.ConfigTestTcpPort == liPort)
            {
                return;
            }

            try
            {
                DialogResult ldrAnswer = MessageBox.Show(UserControlServiceSettingsResource.Notification_ServiceRestart_Message.FormatStringInv(Application.ProductName), UserControlServiceSettingsResource.Notification_ServiceRestart_Header.FormatStringInv(Application.ProductName), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (ldrAnswer)
                {
                    case DialogResult.Yes:
                    {
                        // The new value is written and saved before the restart begins.
                        SaveSettingsInternal();

                        this.RestartSentinelService();
                        break;
                    }

                    case DialogResult.No:
                    {
                        SaveSettingsInternal();

                        break;
                    }

                    case DialogResult.Cancel:
                    {
                        // no action
                        break;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // Uses the exception text as the message and the product name as the caption.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
       
        }

        private void SaveSettingsInternal()
        {
            // Writes the box value into the shared settings object and then persists it with Save.
            ServerSentinel.Configuration.Settings.Service.WcfSettings.ConfigTestTcpPort = (int)numUpDownTcpPort.Value;
            ServerSentinel.Configuration.Settings.Service.WcfSettings.Save();
        }

        /// <summary>
        /// Stops the service if it runs and starts it again, so it reads the new port.
        /// </summary>
        private void RestartSentinelService()
        {
            // The same one-minute timeout is passed to both the stop call and the start call.
            var timeout = TimeSpan.FromMinutes(1);
            // Refresh makes Status report the service's current state rather than a value cached
            // in the controller.
            m_SctrlSentinelService.Refresh();
            if (m_SctrlSentinelService.Status != ServiceControllerStatus.Stopped)
            {
                Jam.ServiceProcess.ServiceControllerExtensions.Stop(m_SctrlSentinelService, timeout);
            }
            Jam.ServiceProcess.ServiceControllerExtensions.Start(m_SctrlSentinelService, timeout);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlServiceSettings));
            this.numUpDownTcpPort = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownTcpPort)).BeginInit();
            this.SuspendLayout();
            // 
            // numUpDownTcpPort
            // 
            resources.ApplyResources(this.numUpDownTcpPort, "numUpDownTcpPort");
            this.numUpDownTcpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numUpDownTcpPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownTcpPort.Name = "numUpDownTcpPort";
            this.numUpDownTcpPort.Value = new decimal(new int[] {
            55200,
            0,
            0,
            0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // UserControlServiceSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numUpDownTcpPort);
            this.Name = "UserControlServiceSettings";
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownTcpPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
