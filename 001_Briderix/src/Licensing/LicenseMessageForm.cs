/*
 * Shows a license message in a fixed dialog with an optional system icon and optional links that
 * open trial or purchase pages for a product code. The constructor adjusts the designer layout
 * from InitializeComponent. It hides links, widens the text when there is no icon, and sizes the
 * text box and form to the message's line count, scaled by screen DPI. The message sits in a
 * read-only text box; a mouse-up there moves focus to the icon box, whose key handler copies the
 * selection on Ctrl+C.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Security;

namespace Licensing
{
    internal class LicenseMessageForm : Form
    {
        /// <summary>
        /// The code passed to GetTrialUrl and GetPurchaseUrl when a link is clicked.
        /// </summary>
        private string productCode;
        private MessageBoxIcon messageIcon;
        private IContainer components;
        private Button okButton;
        internal Label MessageLabel;
        private PictureBox iconPictureBox;
        private PictureBox backgroundPictureBox;
        private LinkLabel purchaseLinkLabel;
        private LinkLabel trialLinkLabel;
        private TextBox messageTextBox;

        internal LicenseMessageForm(string message, MessageBoxIcon icon, string product, bool showTrial, bool showPurchase)
		{
			productCode = product;
			messageIcon = icon;
			InitializeComponent();
			// DPI ratios relative to 96; at 144 DPI both ratios are 1.5.
			Graphics graphics = CreateGraphics();
			float xdpiRatio = graphics.DpiX / 96f;
			float ydpiRatio = graphics.DpiY / 96f;
			graphics.Dispose();
			// Keeps the selection highlighted after MouseUp moves focus to the icon box.
			messageTextBox.HideSelection = false;
			if (!showTrial)
			{
				trialLinkLabel.Enabled = (trialLinkLabel.Visible = false);
				// The purchase link takes the trial link's slot, so no gap is left at the left
				// edge.
				purchaseLinkLabel.Location = trialLinkLabel.Location;
            }
            if (!showPurchase)
            {
                purchaseLinkLabel.Enabled = purchaseLinkLabel.Visible = false;
            }
			if (!Application.RenderWithVisualStyles)
			{
				Application.EnableVisualStyles();
        	}
			if (messageIcon == MessageBoxIcon.None)
			{
				// Without an icon, the text box starts at the icon's x and gains the gap as extra
				// width: at 96 DPI, 288 + (53 - 15) = 326.
				messageTextBox.Width = (int)((float)(messageTextBox.Width + (messageTextBox.Location.X - iconPictureBox.Location.X)) * xdpiRatio);
				messageTextBox.Location = new Point(iconPictureBox.Location.X, messageTextBox.Location.Y);
			}
            AssemblyProductAttribute assemblyProductAttribute = (AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
            // The window title comes from the assembly's AssemblyProduct attribute.
            this.Text = assemblyProductAttribute.Product;
            messageTextBox.Text = message;
            // The line count is the line index of the last character plus one. num2 is the
            // non-client part of the text box's height.
            int num = messageTextBox.GetLineFromCharIndex(messageTextBox.TextLength) + 1;
            int num2 = messageTextBox.Height - messageTextBox.ClientSize.Height;
            // Example at 96 DPI with a 13-pixel font, three lines, y of 16 and no border
            // difference: 13 * 3 + 3 = 42. The form height on the next line is then 24 + 16 + 42 +
            // 48 + 26 = 156, which matches MinimumSize.
            messageTextBox.Height = (int)((float)messageTextBox.Font.Height * ydpiRatio) * num + 3 + num2;
            this.Height = 24 + messageTextBox.Location.Y + messageTextBox.Height + 48 + 26;
            // Pins the 48-pixel footer strip to the bottom of the resized client area.
            backgroundPictureBox.Location = new Point(0, base.ClientSize.Height - 48);
            okButton.Enabled = true;
        }

        /// <summary>
        /// Draws only four kinds of icon. MessageBoxIcon aliases such as Information, Error, Stop
        /// and Warning share these values, and None draws nothing.
        /// </summary>
        private void IconPictureBox_Paint(object sender, PaintEventArgs e)
		{
            switch (messageIcon)
            {
                case MessageBoxIcon.Asterisk:
                    e.Graphics.DrawIcon(SystemIcons.Information, 0, 0);
                    break;
                case MessageBoxIcon.Hand:
                    e.Graphics.DrawIcon(SystemIcons.Error, 0, 0);
                    break;
                case MessageBoxIcon.Exclamation:
                    e.Graphics.DrawIcon(SystemIcons.Exclamation, 0, 0);
                    break;
                case MessageBoxIcon.Question:
                    e.Graphics.DrawIcon(SystemIcons.Question, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Maps numeric product code strings to their purchase page. Unknown codes, and null, get
        /// the site's home page.
        /// </summary>
        internal static string GetPurchaseUrl(string product)
        {
            string result = string.Empty;
            string text = product;
            switch (text)
            {
                case "3010":
                    result = "http://www.vendor.example/sockets-net-purchase.aspx";
                    break;
                case "3020":
                    result = "http://www.vendor.example/emulation-net-purchase.aspx";
                    break;
                case "3030":
                    result = "http://www.vendor.example/ftp-net-purchase.aspx";
                    break;
                case "3040":
                    result = "http://www.vendor.example/mail-net-purchase.aspx";
                    break;
                case "3042":
                    result = "http://www.vendor.example/email-validation-purchase.aspx";
                    break;
                case "3080":
                    result = "http://www.vendor.example/telnet-net-purchase.aspx";
                    break;
                case "3122":
                    result = "http://www.vendor.example/zip-net-purchase.aspx";
                    break;
                case "3130":
                    result = "http://www.vendor.example/sftp-ssh-net-purchase.aspx";
                    break;
                case "3550":
                    result = "http://www.vendor.example/snmp-net-purchase.aspx";
                    break;
                case "4110":
                    result = "http://www.vendor.example/ajax-javascript-purchase.aspx";
                    break;
                case "4310":
                    result = "http://www.vendor.example/file-upload-purchase.aspx";
                    break;
                default:
                    result = "http://www.vendor.example";
                    break;
            }
            return result;
        }

		/// <summary>
		/// Marks the link visited and opens the page with the system's default handler for the URL.
		/// </summary>
		[SecurityCritical]
		private void PurchaseLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			purchaseLinkLabel.LinkVisited = true;
			Process.Start(GetPurchaseUrl(productCode));
		}

		/// <summary>
		/// Same mapping as GetPurchaseUrl, but to trial pages, with the same home-page fallback.
		/// </summary>
		internal static string GetTrialUrl(string product)
		{
			string result = string.Empty;
			string text = product;
			switch (text)
			{
			case "3010":
				result = "http://www.vendor.example/sockets-net-trial.aspx";
				break;
			case "3020":
				result = "http://www.vendor.example/emulation-net-trial.aspx";
				break;
			case "3030":
				result = "http://www.vendor.example/ftp-net-trial.aspx";
				break;
			case "3040":
				result = "http://www.vendor.example/mail-net-trial.aspx";
				break;
			case "3042":
				result = "http://www.vendor.example/email-validation-trial.aspx";
				break;
			case "3080":
				result = "http://www.vendor.example/telnet-net-trial.aspx";
				break;
			case "3122":
				result = "http://www.vendor.example/zip-net-trial.aspx";
				break;
			case "3130":
				result = "http://www.vendor.example/sftp-ssh-net-trial.aspx";
				break;
			case "3550":
				result = "http://www.vendor.example/snmp-net-trial.aspx";
				break;
			case "4110":
				result = "http://www.vendor.example/ajax-javascript-trial.aspx";
				break;
			case "4310":
				result = "http://www.vendor.example/file-upload-trial.aspx";
				break;
			default:
				result = "http://www.vendor.example";
				break;
			}
			return result;
		}

		[SecurityCritical]
		private void TrialLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			trialLinkLabel.LinkVisited = true;
			Process.Start(GetTrialUrl(productCode));
		}

		/// <summary>
		/// Moving focus to the icon box lets its PreviewKeyDown handler see Ctrl+C while the text
		/// selection stays visible.
		/// </summary>
		private void MessageTextBox_MouseUp(object sender, MouseEventArgs e)
		{
			iconPictureBox.Focus();
		}

		/// <summary>
		/// Copies the selected message text on Ctrl+C. Any exception, such as one caused by an
		/// empty selection or a busy clipboard, is ignored.
		/// </summary>
		private void IconPictureBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			try
			{
				if (e.Control && e.KeyCode == Keys.C)
				{
					Clipboard.SetText(messageTextBox.SelectedText);
				}
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout for a 350 by 171 client area, with a 48-pixel footer holding the links
		/// and the OK button. The constructor resizes the form afterwards, and the bottom anchors
		/// keep the footer controls in place.
		/// </summary>
		[SecuritySafeCritical]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(LicenseMessageForm));
			okButton = new Button();
			MessageLabel = new Label();
			iconPictureBox = new PictureBox();
			backgroundPictureBox = new PictureBox();
			purchaseLinkLabel = new LinkLabel();
			trialLinkLabel = new LinkLabel();
			messageTextBox = new TextBox();
			((ISupportInitialize)iconPictureBox).BeginInit();
			((ISupportInitialize)backgroundPictureBox).BeginInit();
			SuspendLayout();
			okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(254, 135);
			okButton.Name = "OK1";
			okButton.Size = new Size(88, 26);
			okButton.TabIndex = 0;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			MessageLabel.AutoSize = true;
			MessageLabel.BackColor = Color.White;
			MessageLabel.Location = new Point(63, 16);
			MessageLabel.Margin = new Padding(6);
			MessageLabel.MaximumSize = new Size(278, 0);
			MessageLabel.MinimumSize = new Size(278, 0);
			MessageLabel.Name = "lblMessage";
			MessageLabel.Size = new Size(278, 13);
			MessageLabel.TabIndex = 1;
			MessageLabel.TextAlign = ContentAlignment.MiddleLeft;
			iconPictureBox.Location = new Point(15, 12);
			iconPictureBox.Name = "pb_MessageBoxIcon";
			iconPictureBox.Size = new Size(32, 32);
			iconPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			iconPictureBox.TabIndex = 2;
			iconPictureBox.TabStop = false;
			iconPictureBox.Paint += new PaintEventHandler(IconPictureBox_Paint);
			iconPictureBox.PreviewKeyDown += new PreviewKeyDownEventHandler(IconPictureBox_PreviewKeyDown);
			backgroundPictureBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			backgroundPictureBox.BackColor = SystemColors.Control;
			backgroundPictureBox.Location = new Point(0, 124);
			backgroundPictureBox.Name = "pictureBoxBackground";
			backgroundPictureBox.Size = new Size(352, 48);
			backgroundPictureBox.TabIndex = 3;
			backgroundPictureBox.TabStop = false;
			purchaseLinkLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			purchaseLinkLabel.AutoSize = true;
			purchaseLinkLabel.BackColor = SystemColors.Control;
			purchaseLinkLabel.Location = new Point(109, 142);
			purchaseLinkLabel.Name = "linkLabel1";
			purchaseLinkLabel.Size = new Size(92, 13);
			purchaseLinkLabel.TabIndex = 4;
			purchaseLinkLabel.TabStop = true;
			purchaseLinkLabel.Text = "Purchase License";
			purchaseLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(PurchaseLinkLabel_LinkClicked);
			trialLinkLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			trialLinkLabel.AutoSize = true;
			trialLinkLabel.BackColor = SystemColors.Control;
			trialLinkLabel.Location = new Point(12, 142);
			trialLinkLabel.Name = "linkLabel2";
			trialLinkLabel.Size = new Size(78, 13);
			trialLinkLabel.TabIndex = 5;
			trialLinkLabel.TabStop = true;
			trialLinkLabel.Text = "Download Trial";
			trialLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(TrialLinkLabel_LinkClicked);
			messageTextBox.BackColor = SystemColors.Window;
			messageTextBox.BorderStyle = BorderStyle.None;
			messageTextBox.Cursor = Cursors.IBeam;
			messageTextBox.Location = new Point(53, 16);
			messageTextBox.Multiline = true;
			messageTextBox.Name = "txtMessage";
			messageTextBox.ReadOnly = true;
			messageTextBox.Size = new Size(288, 28);
			messageTextBox.TabIndex = 6;
			messageTextBox.MouseUp += new MouseEventHandler(MessageTextBox_MouseUp);
			AcceptButton = okButton;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = Color.White;
			ClientSize = new Size(350, 171);
			Controls.Add(messageTextBox);
			Controls.Add(trialLinkLabel);
			Controls.Add(purchaseLinkLabel);
			Controls.Add(okButton);
			Controls.Add(MessageLabel);
			Controls.Add(backgroundPictureBox);
			Controls.Add(iconPictureBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(6, 156);
			Name = "MessageBox";
			RightToLeft = RightToLeft.No;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			((ISupportInitialize)iconPictureBox).EndInit();
			((ISupportInitialize)backgroundPictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
