/*
 * Edits a disk sensor. When the sensor reports the "initial" property change, it fills the server
 * box, credential control, drive list and drive text from the sensor. Later user edits are written
 * back to the sensor. Volumes on the target host are read over WMI from Win32_Volume, and
 * Win32_LogicalDisk is used when that class is reported invalid; only entries with DriveType 3 are
 * kept. SuppressUiChangeEvents is set while either direction is being synchronised. SetValues runs
 * after each sync so that a local host never carries a credential.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cysaren.DataModel.UserControls;
using Jam.Forms;
using Jam.Net;
using Cysaren.ServerSentinel.Components;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.DataModel.Editors
{
	public partial class EditSensorDisk : EditExtendedSensor
	{
		/// <summary>
		/// List-box entry for one volume. Its display text puts the drive name or the label in
		/// brackets, whichever reads better, e.g. Name "C:\" with Label "System" shows "[C:\]
		/// System".
		/// </summary>
		private class VolumeListItem
		{
			private string _Name;
			private string _Label;

			public string Name
			{
				get { return _Name; }
				set { _Name = value; }
			}

			public string Label
			{
				get { return _Label; }
				set { _Label = value; }
			}

			public override string ToString()
			{
				// An empty label shows only the bracketed name. A name starting with two
				// backslashes shows the bracketed label followed by the name.
				if (string.IsNullOrEmpty(Label))
					return string.Format(CultureInfo.CurrentCulture, @"[{0}]", Name);
				else if (Name.StartsWith(@"\\", StringComparison.Ordinal))
					return string.Format(CultureInfo.CurrentCulture, @"[{0}] {1}", Label, Name);
				else
					return string.Format(CultureInfo.CurrentCulture, @"[{0}] {1}", Name, Label);
			}
		}

		/// <summary>
		/// Sorts names beginning with two backslashes after all others, and orders the rest
		/// ordinally, e.g. "D:\" comes before "\\x".
		/// </summary>
		private class Sorter : IComparer<string>
		{
			public int Compare(string x, string y)
			{
				if (x.StartsWith(@"\\", StringComparison.Ordinal) && !y.StartsWith(@"\\", StringComparison.Ordinal))
					return 1;
				else if (!x.StartsWith(@"\\", StringComparison.Ordinal) && y.StartsWith(@"\\", StringComparison.Ordinal))
					return -1;
				else
					return string.Compare(x, y, StringComparison.Ordinal);
			}
		}

		# region Fields (12) 

		private Control[] _ControlsForChecks;
		private System.ComponentModel.IContainer components;
		private Panel buPanel;
		private ExtendedPanel loPath;
		private TextBox loDrive;
		private ExtendedPanel loServer;
		private Label lbChooseDrive;
		private ServerComputerComboBox inServer;
		private Label lbChooseServer;
		private ListBox inDrive;
		private Button buChooseDrive;
		private CredentialUserControl loCredential;

		# endregion Fields 

        # region Constructors (1) 

		public EditSensorDisk()
		{
			InitializeComponent();
        }

        #endregion Constructors 

		# region Properties (1) 

		public override Control[] SentinelControls
		{
			get
			{
				if (_ControlsForChecks == null)
				{
					// Built once and cached: the base controls, then loServer in the
					// second-to-last slot and loPath in the last.
					_ControlsForChecks = new Control[base.SentinelControls.Length + 2];
					Array.Copy(base.SentinelControls, _ControlsForChecks, base.SentinelControls.Length);
					_ControlsForChecks[_ControlsForChecks.Length - 1] = loPath;
					_ControlsForChecks[_ControlsForChecks.Length - 2] = loServer;
				}

				return _ControlsForChecks;
			}
		}

		# endregion Properties 
		
		#region Methods (6) 

		// Protected Methods (2) 

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);

			DiskSensor _Sensor = SentinelObject as DiskSensor;

			// Only the "initial" notification loads the UI; any other property change goes no
			// further than the base class.
			if (pArgs.PropertyName != @"initial" || _Sensor == null)
				return;

			SuppressUiChangeEvents = true;

			if (_Sensor.Host != null)
			{
				// Removes a leading double backslash for display, so "\\srv01" appears as "srv01".
				if (_Sensor.Host.StartsWith("\\\\", StringComparison.CurrentCultureIgnoreCase))
					inServer.Text = _Sensor.Host.Substring(2, _Sensor.Host.Length - 2);
				else
					inServer.Text = _Sensor.Host;
			}

			loCredential.SelectedCredential = _Sensor.Credential;
			SetValues(_Sensor);
			// The list is refreshed before the selection is made. The first item whose name starts
			// with the sensor path is selected, or none if no item matches.
			UpdateDriveList(false);
			loDrive.Text = _Sensor.Path;
			inDrive.SelectedItem = inDrive.Items.OfType<VolumeListItem>().FirstOrDefault(i => i.Name.StartsWith(_Sensor.Path, StringComparison.Ordinal));
			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);

			DiskSensor _Sensor = SentinelObject as DiskSensor;

			// Values set programmatically below raise change events; while the flag is set, this
			// method returns at once, so those nested calls do nothing.
			if (SuppressUiChangeEvents || _Sensor == null)
				return;

			SuppressUiChangeEvents = true;

			if (pSender == inServer)
			{
				_Sensor.Host = inServer.Text;

				// A new server resets the path to the first entry currently in the list, if there
				// is one.
				if (inDrive.Items.Count > 0)
				{
					inDrive.SelectedIndex = 0;
					loDrive.Text = (inDrive.SelectedItem as VolumeListItem).Name;
					_Sensor.Path = loDrive.Text;
				}
			}
			else if (pSender == loCredential)
				_Sensor.Credential = loCredential.SelectedCredential;
			else if (pSender == loDrive)
				_Sensor.Path = loDrive.Text;

			SetValues(_Sensor);
			SuppressUiChangeEvents = false;
		}

		// Private Methods (4) 

		private void inDrive_SelectedIndexChanged(object pSender, EventArgs pArgs)
		{
			// Forwards with the list box as sender. That sender matches none of the branches in
			// OnUserChangeThroughUI, so for this call only SetValues runs there.
			if (inDrive.SelectedItems.Count > 0)
			{
				loDrive.Text = (inDrive.SelectedItems[0] as VolumeListItem).Name;
				OnUserChangeThroughUI(pSender);
			}
		}

		private void SetValues(DiskSensor pSensor)
		{
			// For the local host the credential control is disabled and the sensor's credential is
			// cleared; otherwise the selected credential is copied to the sensor.
			if (Network.IsLocalHost(pSensor.Host, true))
			{
				loCredential.Enabled = false;
				pSensor.Credential = null;
			}
			else
			{
				loCredential.Enabled = true;
				pSensor.Credential = loCredential.SelectedCredential;
			}
		}

		private static IEnumerable<VolumeListItem> FetchVolumes(DiskSensor pSensor)
		{
			string _Target = pSensor.Host;

			// A leading double backslash is removed because WmiSession is given the bare host
			// name.
			if (_Target.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
				_Target = _Target.Substring(2);

			IEnumerable<VolumeListItem> _Volumens;
			WmiSession _Wmi = new WmiSession(_Target, pSensor.Credential);

			try
			{
				// ToList runs the query inside the try block, so a ManagementException is raised
				// here and can trigger the fallback.
				IList<Win32_Volume> _MediumVolumes = _Wmi.Query<Win32_Volume>().Select(i => i.Label, i => i.Name).Where(i => (int)i.DriveType == 3).ToList();

				_Volumens = from _Volume in _MediumVolumes
							select new VolumeListItem
							{
								Name = _Volume.Name,
								Label = _Volume.Label
							};
			}
			catch (ManagementException _Exception)
			{
				// Only InvalidClass falls back to Win32_LogicalDisk, which takes its label from
				// VolumeName; every other WMI error is rethrown.
				if (_Exception.ErrorCode != ManagementStatus.InvalidClass)
					throw;

				IList<Win32_LogicalDisk> _MediumDrives = _Wmi.Query<Win32_LogicalDisk>().Select(i => i.VolumeName, i => i.Name).Where(i => (int)i.DriveType == 3).ToList();

				_Volumens = from _Volume in _MediumDrives
							select new VolumeListItem
							{
								Name = _Volume.Name,
								Label = _Volume.VolumeName
							};
			}

			return _Volumens;
		}

		private void buChooseDrive_Click(object pSender, EventArgs pArgs)
		{
			UpdateDriveList(true);
		}

		# endregion Methods 

		#region methods generated by the visual studio designer



		/// <summary>
		/// Nach Verwendung alle verwendeten Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen, andernfalls "False".</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal.
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung - 
		/// der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorDisk));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
			this.buPanel = new System.Windows.Forms.Panel();
			this.loPath = new Jam.Forms.ExtendedPanel();
			this.inDrive = new System.Windows.Forms.ListBox();
			this.buChooseDrive = new System.Windows.Forms.Button();
			this.loDrive = new System.Windows.Forms.TextBox();
			this.loServer = new Jam.Forms.ExtendedPanel();
			this.loCredential = new Cysaren.ServerSentinel.Components.CredentialUserControl();
			this.lbChooseDrive = new System.Windows.Forms.Label();
			this.inServer = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
			this.lbChooseServer = new System.Windows.Forms.Label();
			this.loPath.SuspendLayout();
			this.loServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inServer)).BeginInit();
			this.SuspendLayout();
			// 
			// buPanel
			// 
			resources.ApplyResources(this.buPanel, "buPanel");
			this.buPanel.Name = "buPanel";
			// 
			// loPath
			//
			this.loPath.BorderColor = System.Drawing.Color.Gray;
			this.loPath.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Round;
			this.loPath.CaptionColorOne = System.Drawing.Color.White;
			this.loPath.CaptionColorTwo = System.Drawing.Color.FromArgb(200, 213, 247);
			this.loPath.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.loPath.CaptionSize = 20;
			resources.ApplyResources(this.loPath, "loPath");
			this.loPath.CaptionTextColor = System.Drawing.Color.Black;
			this.loPath.Controls.Add(this.inDrive);
			this.loPath.Controls.Add(this.buChooseDrive);
			this.loPath.Controls.Add(this.loDrive);
			this.loPath.CornerSquare = 15;
			this.loPath.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.loPath.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.loPath.GraphicPath = graphicsPath1;
			this.loPath.Name = "loPath";
			this.loPath.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.loPath.RegionPath = graphicsPath2;
			// 
			// inDrive
			//
			resources.ApplyResources(this.inDrive, "inDrive");
			this.inDrive.FormattingEnabled = true;
			this.inDrive.Name = "inDrive";
			this.inDrive.SelectedIndexChanged += new System.EventHandler(this.inDrive_SelectedIndexChanged);
			// 
			// buChooseDrive
			// 
			resources.ApplyResources(this.buChooseDrive, "buChooseDrive");
			this.buChooseDrive.BackgroundImage = Resources.jcd;
			this.buChooseDrive.FlatAppearance.BorderSize = 0;
			this.buChooseDrive.Name = "buChooseDrive";
			this.buChooseDrive.UseVisualStyleBackColor = true;
			this.buChooseDrive.Click += new System.EventHandler(this.buChooseDrive_Click);
			// 
			// loDrive
			// 
			resources.ApplyResources(this.loDrive, "loDrive");
			this.loDrive.Name = "loDrive";
			this.loDrive.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// loServer
			//
			this.loServer.BorderColor = System.Drawing.Color.Gray;
			this.loServer.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Round;
			this.loServer.CaptionColorOne = System.Drawing.Color.White;
			this.loServer.CaptionColorTwo = System.Drawing.Color.FromArgb(200, 213, 247);
			this.loServer.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.loServer.CaptionSize = 20;
			resources.ApplyResources(this.loServer, "loServer");
			this.loServer.CaptionTextColor = System.Drawing.Color.Black;
			this.loServer.Controls.Add(this.loCredential);
			this.loServer.Controls.Add(this.lbChooseDrive);
			this.loServer.Controls.Add(this.inServer);
			this.loServer.Controls.Add(this.lbChooseServer);
			this.loServer.CornerSquare = 15;
			this.loServer.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.loServer.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.loServer.GraphicPath = graphicsPath3;
			this.loServer.Name = "loServer";
			this.loServer.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.loServer.RegionPath = graphicsPath4;
			// 
			// loCredential
			// 
			resources.ApplyResources(this.loCredential, "loCredential");
			this.loCredential.Name = "loCredential";
			this.loCredential.SelectedCredentialChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// lbChooseDrive
			// 
			resources.ApplyResources(this.lbChooseDrive, "lbChooseDrive");
			this.lbChooseDrive.Name = "lbChooseDrive";
			// 
			// inServer
			// 
			resources.ApplyResources(this.inServer, "inServer");
			this.inServer.DropDownWidthAutoAdjust = false;
			this.inServer.FormattingEnabled = true;
			this.inServer.LowerCase = true;
			this.inServer.Name = "inServer";
			this.inServer.Sorted = true;
			this.inServer.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			this.inServer.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// lbChooseServer
			// 
			resources.ApplyResources(this.lbChooseServer, "lbChooseServer");
			this.lbChooseServer.Name = "lbChooseServer";
			// 
			// EditSensorDisk
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.loServer);
			this.Controls.Add(this.loPath);
			this.Name = "EditSensorDisk";
			this.Controls.SetChildIndex(this.loPath, 0);
			this.Controls.SetChildIndex(this.loServer, 0);
			this.loPath.ResumeLayout(false);
			this.loPath.PerformLayout();
			this.loServer.ResumeLayout(false);
			this.loServer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.inServer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
