/*
 * Shows a dialog telling the user either that the evaluation version has expired or that the
 * installation is corrupted, with a clickable link to the application's website. Instance hands
 * out a single cached form, and ResetInstance replaces it with a new one. SetExpiredMode fills the
 * headline and message labels for the chosen case.
 */
namespace Cysaren.ServerSentinel.GUI
{
	#region imports

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Resources;
	using System.Globalization;
	using System.ServiceProcess;
	using System.Drawing;

	using Cysaren.ServerSentinel.Configuration;
	using Cysaren.ServerSentinel.Diagnostics;
	using Jam.Utils;

	#endregion

	public class EvaluationExpired : Form
	{
		#region members

		private static Form m_Instance = null;

		private IContainer components;
		private Label labelDaysExpired;
		private LinkLabel linkLabel1;
		private Button button1;
		private Label labelHeadline;
		private Label labelSupport;

		#endregion

		#region properties

		/// <summary>
		/// The form is created lazily in expired mode on first access, and the same form is
		/// returned until ResetInstance replaces it.
		/// </summary>
		public static Form Instance
		{
			get {
				if (m_Instance == null)
					m_Instance = new EvaluationExpired();
				return m_Instance;
			}
		}

		#endregion

		#region methods

		public static void ResetInstance(bool pExpiredMode)
		{
			m_Instance = new EvaluationExpired(pExpiredMode);
		}

		public void SetExpiredMode(bool pValue)
		{
			// Only the expired branch sets labelSupport, so in corrupted mode that label keeps the
			// text from the form's resources.
			if (!pValue)
			{
				this.labelHeadline.Text = Properties.Resources.VersionCorrupted;
				this.labelDaysExpired.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.VersionCorruptedMessage, AssemblyHelper.Product, ApplicationSettings.EMailAddress);
			}
			else
			{
				this.labelHeadline.Text = Properties.Resources.VersionExpired;
				this.labelDaysExpired.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.VersionExpiredMessage, AssemblyHelper.Company);
				this.labelSupport.Text = Properties.Resources.PleaseVisitOurWebsite;
			}
			this.linkLabel1.Text = ApplicationSettings.ApplicationUrl;
		}

		public EvaluationExpired() : this(true)
		{
		}

		public EvaluationExpired(bool pExpiredMode)
		{
			this.InitializeComponent();
			this.Text = AssemblyHelper.Title;

			if (ApplicationSettings.IsBrandingVersion)
				this.Icon = ApplicationSettings.ApplicationIcon;
			
			this.SetExpiredMode(pExpiredMode);
		}
		#endregion

		#region handlers
		
		void OnLinkLabelLinkClicked(object pSender, LinkLabelLinkClickedEventArgs pArgs)
		{
			// The link text is the URL itself, so starting it hands the address to the shell to
			// open.
			Process.Start(this.linkLabel1.Text);
		}

		void OnButtonOkClick(object pSender, EventArgs pArgs)
		{
			this.Close();
        }
		#endregion

		#region methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each control's text, size and position come from the form's resource file, keyed by
		/// control name, and the OK button also responds to the Enter key.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EvaluationExpired));
			this.labelDaysExpired = new Label();
			this.linkLabel1 = new LinkLabel();
			this.button1 = new Button();
			this.labelHeadline = new Label();
			this.labelSupport = new Label();
			this.SuspendLayout();
			// 
			// labelDaysExpired
			// 
			resources.ApplyResources(this.labelDaysExpired, "labelDaysExpired");
			this.labelDaysExpired.Name = "labelDaysExpired";
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabStop = true;
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkLabelLinkClicked);
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Image = Properties.Resources.ok16;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.OnButtonOkClick);
			// 
			// labelHeadline
			// 
			resources.ApplyResources(this.labelHeadline, "labelHeadline");
			this.labelHeadline.Name = "labelHeadline";
			// 
			// labelSupport
			// 
			resources.ApplyResources(this.labelSupport, "labelSupport");
			this.labelSupport.Name = "labelSupport";
			// 
			// EvaluationExpired
			// 
			this.AcceptButton = this.button1;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.labelSupport);
			this.Controls.Add(this.labelHeadline);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.labelDaysExpired);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "EvaluationExpired";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
