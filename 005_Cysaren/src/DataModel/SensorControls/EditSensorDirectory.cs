/*
 * Edits a directory sensor's scan path and, unless it is hidden at construction, its credential.
 * OnSensorPropertyChanged copies the sensor's values into the controls while
 * SuppressUiChangeEvents is set. OnUserChangeThroughUI writes control edits back to the sensor and
 * returns early while that flag is set, so loading values is not written back as a user edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.DataModel.SensorControls
{
	public partial class EditSensorDirectory : Editors.EditExtendedSensor
	{
		private Control[] sentinelControls;

		#region CTOR
		public EditSensorDirectory()
			: base()
		{
			InitializeComponent();

			// When SpaceObServer use is configured and SpaceObServer is installed, the credential
			// box is hidden and the panel shrinks by its height, so no blank gap remains.
			if (Cysaren.ServerSentinel.Configuration.ApplicationSettings.UseSOS && Cysaren.ServerSentinel.Utils.SpaceObServerHelper.Instance.IsSpaceObServerInstalled)
			{
				this.credentialGroupBox.Visible = false;
				this.extendedPanel.Height = this.extendedPanel.Height - this.credentialGroupBox.Height;
			}
		}
		#endregion

		#region .Overrides
		public override Control[] SentinelControls
		{
			get
			{
				// Built on first access and cached afterwards: the base controls, then
				// extendedPanel as the last element.
				if (sentinelControls == null)
				{
					sentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy(base.SentinelControls, sentinelControls, base.SentinelControls.Length);
					sentinelControls[sentinelControls.Length - 1] = extendedPanel;
				}

				return sentinelControls;
			}
		}

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);

			ServerSentinel.Sensors.DirectorySensor lsensor = SentinelObject as ServerSentinel.Sensors.DirectorySensor;
			if (lsensor == null)
				return;

			this.SuppressUiChangeEvents = true;

			this.pathEdit.TextBox.Text = lsensor.ScanPath;
			this.credentialUserControl.SelectedCredential = lsensor.Credential;

			this.SuppressUiChangeEvents = false;

			return;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);

			ServerSentinel.Sensors.DirectorySensor lsensor = SentinelObject as ServerSentinel.Sensors.DirectorySensor;
			if (this.SuppressUiChangeEvents || lsensor == null)
				return;

			// Senders are matched by reference, and any other sender changes nothing.
			if (pSender == this.pathEdit)
			{
				lsensor.ScanPath = this.pathEdit.TextBox.Text;
				return;
			}

			if (pSender == this.credentialUserControl)
			{
				lsensor.Credential = this.credentialUserControl.SelectedCredential;
				return;
			}
		}
		#endregion

		#region .Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion
	}
}
