// Stand-in for the maker's framework, Jam.Forms.RemindMeLater: a hint dialog with a "do not ask
// again" box whose answer is remembered in the registry, so that later calls return it without
// showing the dialog.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Jam.Forms
{
	/// <summary>
	/// A hint dialog: <see cref="Caption"/> as title, <see cref="Text"/> as message, OK and Cancel
	/// buttons and a "do not ask again" box. When <see cref="RegistryReminderKey"/> is set and the box
	/// was ticked, the answer is stored there (Cancel only if <see cref="SaveNegativeResult"/>), and
	/// <see cref="ShowDialog()"/> returns the stored answer without showing the dialog.
	/// </summary>
	public class RemindMeLater : Form
	{
		#region Constants

		private const string cResultValueName = "RemindMeLaterResult";

		#endregion

		#region Fields

		private readonly Label m_messageLabel;
		private readonly PictureBox m_iconBox;
		private readonly CheckBox m_dontAskAgainCheckBox;
		private readonly Button m_buttonOk;
		private readonly Button m_buttonCancel;
		private Icon m_messageIcon;

		#endregion

		#region Construction

		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public RemindMeLater()
		{
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 160);

			m_iconBox = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.CenterImage, Visible = false };
			m_messageLabel = new Label { Location = new Point(12, 12), Size = new Size(396, 90), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
			m_dontAskAgainCheckBox = new CheckBox { Text = "Do not ask again", AutoSize = true, Location = new Point(12, 128), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			m_buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23), Location = new Point(333, 125), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			m_buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(75, 23), Location = new Point(252, 125), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			m_buttonCancel.VisibleChanged += (pSender, pArgs) => this.PlaceButtons();

			this.Controls.Add(m_iconBox);
			this.Controls.Add(m_messageLabel);
			this.Controls.Add(m_dontAskAgainCheckBox);
			this.Controls.Add(m_buttonOk);
			this.Controls.Add(m_buttonCancel);
			this.AcceptButton = m_buttonOk;
			this.CancelButton = m_buttonCancel;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The title of the dialog.
		/// </summary>
		[Localizable(true)]
		public string Caption
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// The message of the dialog.
		/// </summary>
		[Localizable(true)]
		public override string Text
		{
			get { return m_messageLabel == null ? base.Text : m_messageLabel.Text; }
			set
			{
				if (m_messageLabel == null)
					base.Text = value;
				else
					m_messageLabel.Text = value;
			}
		}

		/// <summary>
		/// The icon shown left of the message; null shows none.
		/// </summary>
		[DefaultValue(null)]
		public Icon MessageIcon
		{
			get { return m_messageIcon; }
			set
			{
				m_messageIcon = value;
				m_iconBox.Image = value?.ToBitmap();
				m_iconBox.Visible = value != null;
				int lLeft = value != null ? m_iconBox.Right + 12 : 12;
				m_messageLabel.Width += m_messageLabel.Left - lLeft;
				m_messageLabel.Left = lLeft;
			}
		}

		/// <summary>
		/// The text of the "do not ask again" box.
		/// </summary>
		[Localizable(true)]
		public string TextDoNotAskAgain
		{
			get { return m_dontAskAgainCheckBox.Text; }
			set { m_dontAskAgainCheckBox.Text = value; }
		}

		/// <summary>
		/// Whether a Cancel answer is remembered too (otherwise only OK is).
		/// </summary>
		[DefaultValue(true)]
		public bool SaveNegativeResult { get; set; } = true;

		/// <summary>
		/// The registry key below HKEY_CURRENT_USER where the answer is remembered; null or empty
		/// remembers nothing.
		/// </summary>
		[DefaultValue(null)]
		public string RegistryReminderKey { get; set; }

		/// <summary>The OK button.</summary>
		[Browsable(false)]
		public Button ButtonOk
		{
			get { return m_buttonOk; }
		}

		/// <summary>The Cancel button.</summary>
		[Browsable(false)]
		public Button ButtonCancel
		{
			get { return m_buttonCancel; }
		}

		/// <summary>The "do not ask again" box.</summary>
		[Browsable(false)]
		public CheckBox DontAskAgainCheckBox
		{
			get { return m_dontAskAgainCheckBox; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the remembered answer, or shows the dialog and returns its result.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			return this.ShowDialog(null);
		}

		/// <summary>
		/// Returns the remembered answer, or shows the dialog owned by <paramref name="pOwner"/> and
		/// returns its result.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window pOwner)
		{
			DialogResult lStored = this.ReadStoredResult();
			if (lStored != DialogResult.None)
				return lStored;
			return pOwner == null ? base.ShowDialog() : base.ShowDialog(pOwner);
		}

		/// <summary>
		/// Remembers the answer when the box is ticked.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (!m_dontAskAgainCheckBox.Checked || string.IsNullOrEmpty(this.RegistryReminderKey))
				return;
			if (this.DialogResult == DialogResult.OK || (this.DialogResult == DialogResult.Cancel && this.SaveNegativeResult))
			{
				try
				{
					using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(this.RegistryReminderKey))
						lKey?.SetValue(cResultValueName, this.DialogResult.ToString());
				}
				catch (Exception lException) when (lException is UnauthorizedAccessException || lException is System.Security.SecurityException || lException is System.IO.IOException)
				{
					// The answer is then asked again next time.
				}
			}
		}

		private DialogResult ReadStoredResult()
		{
			if (string.IsNullOrEmpty(this.RegistryReminderKey))
				return DialogResult.None;
			try
			{
				using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(this.RegistryReminderKey))
				{
					if (lKey?.GetValue(cResultValueName) is string lValue && Enum.TryParse(lValue, out DialogResult lResult))
						return lResult;
				}
			}
			catch (Exception lException) when (lException is UnauthorizedAccessException || lException is System.Security.SecurityException || lException is System.IO.IOException)
			{
			}
			return DialogResult.None;
		}

		private void PlaceButtons()
		{
			m_buttonOk.Left = m_buttonCancel.Visible ? m_buttonCancel.Left - m_buttonOk.Width - 6 : m_buttonCancel.Left;
		}

		#endregion
	}
}
