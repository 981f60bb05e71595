/*
 * Edits a WMI sensor's host, management path, query and credential in a panel that is appended to
 * the base editor's controls. When the sensor changes, its values are copied into the controls
 * with UI change events suppressed. When the user edits a control, OnUserChangeThroughUI copies
 * that control's value back into the sensor. Both paths end in UpdateUiState, which disables and
 * clears the credential for a local host. The host combo box also raises a sensor property change
 * when its selection changes, and checks the settings when it loses focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Cysaren.DataModel.Editors;
using Jam.Forms;
using Jam.Net;
using Cysaren.ServerSentinel.Sensors;
using System.Drawing.Drawing2D;

namespace Cysaren.ServerSentinel.SensorControls
{
	public class EditSensorWmi : EditExtendedSensor
	{
		// Members

		private bool mShowManagementPath = true;
		/// <summary>
		/// Filled the first time SentinelControls is read; every later read returns this same
		/// array.
		/// </summary>
		private Control [] mSentinelControl;

		private System.ComponentModel.IContainer components;
		private Jam.Forms.ExtendedPanel extendedPanelWmiOptions;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelWMIOptions;
		private System.Windows.Forms.Label labelUncHost;
		private System.Windows.Forms.TextBox textBoxObjectQuery;
		private System.Windows.Forms.Label labelObjectQuery;
		private System.Windows.Forms.TextBox textBoxManagementPath;
		private System.Windows.Forms.Label labelManagementPath;
		private System.Windows.Forms.Label labelCredential;
		private Cysaren.DataModel.UserControls.ServerComputerComboBox m_HostComboBoxUnc;
		private Cysaren.ServerSentinel.Components.CredentialUserControl credentialUserControl;

		// Constructor

		public EditSensorWmi()
			: base()
		{
			InitializeComponent();
			// Running the setter here sets the field visibility and fixes the panel height once
			// the designer layout exists.
			ShowManagementPath = true;
		}

		// Properties

		protected Cysaren.DataModel.UserControls.ServerComputerComboBox HostComboBox
		{
			get
			{
				return m_HostComboBoxUnc;
			}
		}
		protected Cysaren.ServerSentinel.Components.CredentialUserControl CredentialUserControl
		{
			get
			{
				return credentialUserControl;
			}
		}

		public override Control [] SentinelControls
		{
			get
			{
				if (mSentinelControl == null)
				{
					// Base controls first, then the WMI panel last; for example, three base
					// controls give a four-element array with the panel at index 3.
					mSentinelControl = new Control[base.SentinelControls.Length + 1];
					Array.Copy(base.SentinelControls, mSentinelControl, base.SentinelControls.Length);
					mSentinelControl[mSentinelControl.Length - 1] = extendedPanelWmiOptions;
				}
				return mSentinelControl;
			}
		}

		public bool ShowManagementPath
		{
			get
			{
				return mShowManagementPath;
			}
			set
			{
				mShowManagementPath = value;
				if (mShowManagementPath)
				{
					TextBoxManagementPath.Visible = true;
					labelManagementPath.Visible = true;
					TextBoxObjectQuery.Visible = true;
					labelObjectQuery.Visible = true;
				}
				else
				{
					TextBoxManagementPath.Visible = false;
					labelManagementPath.Visible = false;
					TextBoxObjectQuery.Visible = false;
					labelObjectQuery.Visible = false;
				}
				// Turning AutoSize on briefly measures the height needed by the rows that are now
				// visible. The height is then fixed, so the panel no longer resizes with its
				// content.
				extendedPanelWmiOptions.AutoSize = true;
				int oldHeight = extendedPanelWmiOptions.Height;
				extendedPanelWmiOptions.AutoSize = false;
				extendedPanelWmiOptions.Size = new System.Drawing.Size(extendedPanelWmiOptions.Width, oldHeight);
			}
		}
		protected System.Windows.Forms.TextBox TextBoxObjectQuery
		{
			get
			{
				return textBoxObjectQuery;
			}
		}
		protected System.Windows.Forms.TextBox TextBoxManagementPath
		{
			get
			{
				return textBoxManagementPath;
			}
		}

		// Methods

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);
			WmiSensor s = SentinelObject as WmiSensor;
			if (s == null)
			{
				return;
			}

			// Setting control text below fires TextChanged. The flag makes OnUserChangeThroughUI
			// return early, so these values are not written back into the sensor.
			SuppressUiChangeEvents = true;

			if (s.UncHost != null)
			{
				// Drops a leading pair of backslashes for display, so \\srv01 shows as srv01. A
				// null host leaves the combo text as it was.
				if (s.UncHost.StartsWith("\\\\", StringComparison.CurrentCultureIgnoreCase))
				{
					m_HostComboBoxUnc.Text = s.UncHost.Substring(2, s.UncHost.Length - 2);
				}
				else
				{
					m_HostComboBoxUnc.Text = s.UncHost;
				}
			}

			this.textBoxManagementPath.Text = s.ManagementPath;
			this.textBoxObjectQuery.Text = s.Query;
			this.credentialUserControl.SelectedCredential = s.Credential;
			UpdateUiState(s);
			SuppressUiChangeEvents = false;
		}
		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);
			WmiSensor s = SentinelObject as WmiSensor;
			if (SuppressUiChangeEvents || s == null)
			{
				return;
			}

			// Checks the sender by reference, so only the property bound to that control is
			// written.
			if (pSender == m_HostComboBoxUnc)
			{
				s.UncHost = m_HostComboBoxUnc.Text;
			}
			else if (pSender == textBoxManagementPath)
			{
				s.ManagementPath = this.textBoxManagementPath.Text;
			}
			else if (pSender == textBoxObjectQuery)
			{
				s.Query = this.textBoxObjectQuery.Text;
			}
			else if (pSender == credentialUserControl)
			{
				s.Credential = this.credentialUserControl.SelectedCredential;
			}

			UpdateUiState(s);
		}

		/// <summary>
		/// Pressing Return pushes the sender's current value into the sensor, just as an edit does.
		/// </summary>
		private void TextBoxKeyPress(object pSender, KeyEventArgs pArgs)
		{
			if (pArgs.KeyCode == Keys.Return)
			{
				this.OnUserChangeThroughUI(pSender);
			}
		}

		private void UpdateUiState(WmiSensor pSensor)
		{
			// This also writes to the sensor, so it can change Credential even while the controls
			// are being refreshed from the sensor.
			if (Jam.Net.Network.IsLocalHost(pSensor.UncHost, true))
			{
				this.credentialUserControl.Enabled = false;
				pSensor.Credential = null;
			}
			else
			{
				this.credentialUserControl.Enabled = true;
				pSensor.Credential = this.credentialUserControl.SelectedCredential;
			}
		}

		#region Event handlers

		private void OnHostComboBoxSelectedIndexChanged(object pSender, EventArgs pArgs)
		{
			WmiSensor s = SentinelObject as WmiSensor;
			if (s != null)
			{
				// Uses an empty property name, so no single property is named in the notification.
				s.OnPropertyChanged(String.Empty);
			}
		}
		private void OnHostComboBoxLeave(object sender, EventArgs e)
		{
			WmiSensor s = this.SentinelObject as WmiSensor;
			((ExecutionTask)s).OnPropertyChanged("Leave");
			// Runs after the host field loses focus, once the sensor has been notified.
			base.CheckSettingsValid(false);
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
				/// <summary> 
				/// Required method for Designer support - do not modify 
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
					this.components = new System.ComponentModel.Container();
					System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorWmi));
					System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
					System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
					this.extendedPanelWmiOptions = new Jam.Forms.ExtendedPanel();
					this.tableLayoutPanelWMIOptions = new System.Windows.Forms.TableLayoutPanel();
					this.m_HostComboBoxUnc = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
					this.labelUncHost = new System.Windows.Forms.Label();
					this.textBoxObjectQuery = new System.Windows.Forms.TextBox();
					this.labelObjectQuery = new System.Windows.Forms.Label();
					this.textBoxManagementPath = new System.Windows.Forms.TextBox();
					this.labelManagementPath = new System.Windows.Forms.Label();
					this.labelCredential = new System.Windows.Forms.Label();
					this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
					this.credentialUserControl = new Cysaren.ServerSentinel.Components.CredentialUserControl();
					this.extendedPanelWmiOptions.SuspendLayout();
					this.tableLayoutPanelWMIOptions.SuspendLayout();
					((System.ComponentModel.ISupportInitialize)(this.m_HostComboBoxUnc)).BeginInit();
					this.SuspendLayout();
					// 
					// extendedPanelWmiOptions
					// 
					resources.ApplyResources(this.extendedPanelWmiOptions, "extendedPanelWmiOptions");
					this.extendedPanelWmiOptions.BorderColor = System.Drawing.Color.Gray;
					this.extendedPanelWmiOptions.BufferPaintCornerStyle = CornerStyle.CornerTypeArc;
					this.extendedPanelWmiOptions.CaptionColorOne = Color.White;
					this.extendedPanelWmiOptions.CaptionColorTwo = Color.FromArgb(200, 213, 247);
					this.extendedPanelWmiOptions.CaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
					this.extendedPanelWmiOptions.CaptionSize = 20;
					this.extendedPanelWmiOptions.CaptionTextColor = System.Drawing.Color.Black;
					this.extendedPanelWmiOptions.Controls.Add(this.tableLayoutPanelWMIOptions);
					this.extendedPanelWmiOptions.CornerSquare = 21;
					this.extendedPanelWmiOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
					this.extendedPanelWmiOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
					graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
					this.extendedPanelWmiOptions.GraphicPath = graphicsPath1;
					this.extendedPanelWmiOptions.Name = "extendedPanelWmiOptions";
					this.extendedPanelWmiOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
					graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
					this.extendedPanelWmiOptions.RegionPath = graphicsPath2;
					// 
					// tableLayoutPanelWMIOptions
					// 
					resources.ApplyResources(this.tableLayoutPanelWMIOptions, "tableLayoutPanelWMIOptions");
					this.tableLayoutPanelWMIOptions.Controls.Add(this.m_HostComboBoxUnc, 0, 1);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.labelUncHost, 0, 0);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.textBoxObjectQuery, 0, 11);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.labelObjectQuery, 0, 10);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.textBoxManagementPath, 0, 9);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.labelManagementPath, 0, 8);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.labelCredential, 0, 2);
					this.tableLayoutPanelWMIOptions.Controls.Add(this.credentialUserControl, 0, 3);
					this.tableLayoutPanelWMIOptions.Name = "tableLayoutPanelWMIOptions";
					// 
					// m_HostComboBoxUnc
					// 
					resources.ApplyResources(this.m_HostComboBoxUnc, "m_HostComboBoxUnc");
					this.m_HostComboBoxUnc.DropDownWidthAutoAdjust = false;
					this.m_HostComboBoxUnc.FormattingEnabled = true;
					this.m_HostComboBoxUnc.LowerCase = true;
					this.m_HostComboBoxUnc.Name = "m_HostComboBoxUnc";
					this.m_HostComboBoxUnc.Sorted = true;
					this.m_HostComboBoxUnc.TextChanged += new EventHandler(this.OnUserChangeThroughUIControl);
					this.m_HostComboBoxUnc.SelectedIndexChanged += new EventHandler(this.OnHostComboBoxSelectedIndexChanged);
					this.m_HostComboBoxUnc.Leave += new EventHandler(this.OnHostComboBoxLeave);
					// 
					// labelUncHost
					// 
					resources.ApplyResources(this.labelUncHost, "labelUncHost");
					this.labelUncHost.Name = "labelUncHost";
					// 
					// textBoxObjectQuery
					// 
					this.textBoxObjectQuery.AcceptsReturn = true;
					this.textBoxObjectQuery.AcceptsTab = true;
					resources.ApplyResources(this.textBoxObjectQuery, "textBoxObjectQuery");
					this.textBoxObjectQuery.Name = "textBoxObjectQuery";
					this.toolTip1.SetToolTip(this.textBoxObjectQuery, resources.GetString("textBoxObjectQuery.ToolTip"));
					this.textBoxObjectQuery.TextChanged += new EventHandler(this.OnUserChangeThroughUIControl);
					// 
					// labelObjectQuery
					// 
					resources.ApplyResources(this.labelObjectQuery, "labelObjectQuery");
					this.labelObjectQuery.Name = "labelObjectQuery";
					// 
					// textBoxManagementPath
					// 
					resources.ApplyResources(this.textBoxManagementPath, "textBoxManagementPath");
					this.textBoxManagementPath.Name = "textBoxManagementPath";
					this.toolTip1.SetToolTip(this.textBoxManagementPath, resources.GetString("textBoxManagementPath.ToolTip"));
					this.textBoxManagementPath.TextChanged += new EventHandler(this.OnUserChangeThroughUIControl);
					// 
					// labelManagementPath
					// 
					resources.ApplyResources(this.labelManagementPath, "labelManagementPath");
					this.labelManagementPath.Name = "labelManagementPath";
					// 
					// labelCredential
					// 
					resources.ApplyResources(this.labelCredential, "labelCredential");
					this.labelCredential.Name = "labelCredential";
					// 
					// credentialUserControl
					// 
					resources.ApplyResources(this.credentialUserControl, "credentialUserControl");
					this.credentialUserControl.Name = "credentialUserControl";
					this.credentialUserControl.SelectedCredentialChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
					// 
					// EditSensorWmi
					// 
					resources.ApplyResources(this, "$this");
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
					this.Controls.Add(this.extendedPanelWmiOptions);
					this.Name = "EditSensorWmi";
					this.Controls.SetChildIndex(this.extendedPanelWmiOptions, 0);
					this.extendedPanelWmiOptions.ResumeLayout(false);
					this.extendedPanelWmiOptions.PerformLayout();
					this.tableLayoutPanelWMIOptions.ResumeLayout(false);
					this.tableLayoutPanelWMIOptions.PerformLayout();
					((System.ComponentModel.ISupportInitialize)(this.m_HostComboBoxUnc)).EndInit();
					this.ResumeLayout(false);
				}
		#endregion

	}
}
