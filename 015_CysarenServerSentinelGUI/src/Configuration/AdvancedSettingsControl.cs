/*
 * Moves the wait time, the restart thresholds and the SOS flag between these controls and two
 * settings stores, showing the wait time in seconds while ApplicationSettings keeps milliseconds.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
	public partial class AdvancedSettingsControl : UserControl, IConfigureSettings
	{
		public AdvancedSettingsControl()
		{
			InitializeComponent();
		}

		public void LoadSettings()
		{
			// Divides stored milliseconds by 1000, e.g. 60000 shows as 60; a result outside the
			// control's 1 to 1000 range makes the assignment throw.
			this.numericUpDownTimeout.Value = (ApplicationSettings.MaximumWaitTime / 1000);
			this.numericUpDownServiceRestart.Value = Settings.Service.General.RestartThresholdSize;
			this.timespanPicker.TimeSpan = Settings.Service.General.RestartThresholdTime;
			this.checkBoxUseSOS.Checked = ApplicationSettings.UseSOS;
		}

		public void SaveSettings()
		{
			// Multiplies back by 1000, so 60 on screen is saved as 60000.
			ApplicationSettings.MaximumWaitTime = ((int)this.numericUpDownTimeout.Value * 1000);
			Settings.Service.General.RestartThresholdSize = (int)this.numericUpDownServiceRestart.Value;
			Settings.Service.General.RestartThresholdTime = this.timespanPicker.TimeSpan;
			ApplicationSettings.UseSOS = this.checkBoxUseSOS.Checked;
		}
	}
}
