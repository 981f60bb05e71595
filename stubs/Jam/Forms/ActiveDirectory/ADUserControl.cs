// Stand-in for the maker's framework, Jam.Forms.ActiveDirectory.ADUserControl: choice of the account
// a service runs under: the local system account, a directory (domain) account, or an account given
// by name and password without the directory. Where no directory is reachable (AccessibleAD false)
// the domain choice is disabled and the other two work.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jam.ActiveDirectory;

namespace Jam.Forms.ActiveDirectory
{
	/// <summary>
	/// Three choices (<see cref="UserOption"/>) with the name and password fields of the two account
	/// choices. <see cref="ValidateData"/> checks the input and, for a directory account, sets
	/// <see cref="ADObject"/>.
	/// </summary>
	public class ADUserControl : UserControl
	{
		#region Fields

		private readonly Label m_messageLabel;
		private readonly RadioButton m_localSystemRadioButton;
		private readonly RadioButton m_withADRadioButton;
		private readonly RadioButton m_withoutADRadioButton;
		private readonly TextBox m_adLogonNameTextBox;
		private readonly TextBox m_adPasswordTextBox;
		private readonly TextBox m_usernameTextBox;
		private readonly TextBox m_passwordTextBox;
		private bool m_accessibleAD = true;

		#endregion

		#region Construction

		/// <summary>
		/// Creates the control with the local system account chosen.
		/// </summary>
		public ADUserControl()
		{
			this.SuspendLayout();
			m_messageLabel = new Label { Location = new Point(3, 3), AutoSize = true, Visible = false };
			m_localSystemRadioButton = new RadioButton { Text = "Local system account", Location = new Point(3, 22), AutoSize = true, Checked = true };
			m_withADRadioButton = new RadioButton { Text = "Domain account (Active Directory)", Location = new Point(3, 46), AutoSize = true };
			m_adLogonNameTextBox = this.AddField("Logon name:", 70, false);
			m_adPasswordTextBox = this.AddField("Password:", 96, true);
			m_withoutADRadioButton = new RadioButton { Text = "Other account (without Active Directory)", Location = new Point(3, 124), AutoSize = true };
			m_usernameTextBox = this.AddField("User name:", 148, false);
			m_passwordTextBox = this.AddField("Password:", 174, true);
			foreach (RadioButton lButton in new[] { m_localSystemRadioButton, m_withADRadioButton, m_withoutADRadioButton })
			{
				lButton.CheckedChanged += (pSender, pArgs) => this.UpdateFields();
				this.Controls.Add(lButton);
			}
			this.Controls.Add(m_messageLabel);
			this.Size = new Size(360, 200);
			this.ResumeLayout(false);
			this.UpdateFields();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The chosen account kind. <see cref="ADUserDialogOption.TypeName"/> chooses the directory account.
		/// </summary>
		[DefaultValue(ADUserDialogOption.UseLocalSystem)]
		public ADUserDialogOption UserOption
		{
			get
			{
				if (m_withADRadioButton.Checked)
					return ADUserDialogOption.UseWithAD;
				return m_withoutADRadioButton.Checked ? ADUserDialogOption.UseWithoutAD : ADUserDialogOption.UseLocalSystem;
			}
			set
			{
				switch (value)
				{
					case ADUserDialogOption.UseWithAD:
					case ADUserDialogOption.TypeName:
						m_withADRadioButton.Checked = true;
						break;
					case ADUserDialogOption.UseWithoutAD:
						m_withoutADRadioButton.Checked = true;
						break;
					default:
						m_localSystemRadioButton.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Whether a directory can be used; false disables the directory account (choosing the
		/// account without directory instead if it was chosen).
		/// </summary>
		[DefaultValue(true)]
		public bool AccessibleAD
		{
			get { return m_accessibleAD; }
			set
			{
				m_accessibleAD = value;
				if (!value && m_withADRadioButton.Checked)
					m_withoutADRadioButton.Checked = true;
				this.UpdateFields();
			}
		}

		/// <summary>
		/// The directory account set by <see cref="ValidateData"/> (or by the caller); null when no
		/// directory account is chosen.
		/// </summary>
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ADObject ADObject { get; set; }

		/// <summary>
		/// A text shown above the choices; empty shows none.
		/// </summary>
		[Localizable(true)]
		public string Message
		{
			get { return m_messageLabel.Text; }
			set
			{
				m_messageLabel.Text = value ?? string.Empty;
				m_messageLabel.Visible = !string.IsNullOrEmpty(value);
			}
		}

		/// <summary>
		/// The user name of the account without directory (e.g. "MACHINE\user").
		/// </summary>
		public string UsernameWithoutAD
		{
			get { return m_usernameTextBox.Text; }
			set { m_usernameTextBox.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// The password of the account without directory.
		/// </summary>
		public string PasswordWithoutAD
		{
			get { return m_passwordTextBox.Text; }
			set { m_passwordTextBox.Text = value ?? string.Empty; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks the input of the chosen account: the local system account needs none; the others need
		/// a name (the directory account also a reachable directory). A directory account is stored in
		/// <see cref="ADObject"/>. Shows what is missing and returns false if the input is incomplete.
		/// </summary>
		public bool ValidateData()
		{
			switch (this.UserOption)
			{
				case ADUserDialogOption.UseWithAD:
					this.ADObject = null;
					if (!m_accessibleAD)
						return this.Refuse("No Active Directory domain can be reached.", m_withoutADRadioButton);
					if (m_adLogonNameTextBox.Text.Trim().Length == 0)
						return this.Refuse("Please enter the logon name of the domain account.", m_adLogonNameTextBox);
					this.ADObject = new ADObject(m_adLogonNameTextBox.Text.Trim(), m_adPasswordTextBox.Text);
					return true;
				case ADUserDialogOption.UseWithoutAD:
					this.ADObject = null;
					if (m_usernameTextBox.Text.Trim().Length == 0)
						return this.Refuse("Please enter the user name of the account.", m_usernameTextBox);
					return true;
				default:
					this.ADObject = null;
					return true;
			}
		}

		private bool Refuse(string pMessage, Control pFocus)
		{
			MessageBox.Show(this, pMessage, this.FindForm()?.Text ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
			pFocus.Focus();
			return false;
		}

		private TextBox AddField(string pLabel, int pTop, bool pPassword)
		{
			Label lLabel = new Label { Text = pLabel, Location = new Point(24, pTop + 3), Size = new Size(90, 16) };
			TextBox lTextBox = new TextBox { Location = new Point(120, pTop), Size = new Size(230, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, UseSystemPasswordChar = pPassword };
			this.Controls.Add(lLabel);
			this.Controls.Add(lTextBox);
			return lTextBox;
		}

		private void UpdateFields()
		{
			m_withADRadioButton.Enabled = m_accessibleAD;
			m_adLogonNameTextBox.Enabled = m_adPasswordTextBox.Enabled = m_withADRadioButton.Checked;
			m_usernameTextBox.Enabled = m_passwordTextBox.Enabled = m_withoutADRadioButton.Checked;
		}

		#endregion
	}
}
