/*
 * A settings panel that edits the SMTP notification setup: sender, recipients, server, port,
 * encryption mode and a stored credential. The public properties read and write the child controls
 * directly, so they always reflect what is on screen. LoadSettings copies `Settings.Template` into
 * the controls. If no recipients are stored, it first fills them with the current Windows user's
 * first directory mail address. SaveSettings writes the controls back and persists the template.
 * SendTestMail validates the on-screen values, which may be unsaved, and sends one message with
 * them, showing the outcome in a message box.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using Jam.ActiveDirectory;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Components;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;
using Jam.Utils;
using LumiSoft.Net;

namespace Cysaren.ServerSentinel.Configuration
{
    public partial class MailSettingsControl : UserControl
    {
        static readonly ILog log = LogManager.GetLogger(typeof(MailSettingsControl));
        /// <summary>
        /// True only while MailUtils.SendMail runs. A call arriving during that window gets
        /// InProgress instead of starting a second send.
        /// </summary>
        bool isSendingTestMail;
        System.Windows.Forms.ImageList imageList;

        public Cysaren.ServerSentinel.Net.Credential Credential
        {
            get { return this.credentialUserControl.SelectedCredential; }
            set { this.credentialUserControl.SelectedCredential = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                // Built on the first read with three 24-pixel images scaled from 32-pixel
                // resources, stored under the keys below. After the setter assigns null, the next
                // read builds a fresh list.
                if (this.imageList == null)
                {
                    this.imageList = new System.Windows.Forms.ImageList();
                    this.imageList.ImageSize = new System.Drawing.Size(24, 24);
                    this.imageList.TransparentColor = System.Drawing.Color.Transparent;
                    this.imageList.Images.Add("PictureGlobalUnknown", Properties.Resources.bullet_yellow_32.ResizeImage(24));
                    this.imageList.Images.Add("PictureGlobalFailed", Properties.Resources.cb_off_32.ResizeImage(24));
                    this.imageList.Images.Add("PictureGlobalCheck", Properties.Resources.cb_32.ResizeImage(24));
                }

                return this.imageList;
            }
            set { this.imageList = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] Recipient
        {
            get
            {
                string s = this.recipientComboBox.Text;
                if (string.IsNullOrEmpty(s))
                    return new string[0];

                // Empty entries are dropped, so the trailing separator that the setter appends,
                // and doubled separators, produce no blank addresses.
                string[] lst = s.Split(ActionNotificationEmail.GetSplitChars(), StringSplitOptions.RemoveEmptyEntries);

                return lst;
            }
            set
            {
                // Clearing first means a null array leaves the field empty. Each address is
                // followed by the first split character, so two addresses become "a" + sep + "b" +
                // sep.
                recipientComboBox.Text = string.Empty;

                var emails = value;
                if (emails == null)
                    return;

                for (int i = 0; i < emails.Length; i++)
                {
                    string tester = emails[i];
                    recipientComboBox.Text = recipientComboBox.Text + tester + ActionNotificationEmail.GetSplitChars()[0];
                }
            }
        }

        public string Sender
        {
            get { return senderTextBox.Text; }
            set { senderTextBox.Text = value; }
        }

        public string Server
        {
            get { return serverComboBox.Text; }
            set { serverComboBox.Text = value; }
        }

        public decimal Port
        {
            get { return portNumericUpDown.Value; }
            set { portNumericUpDown.Value = value; }
        }

        public bool UseSSL
        {
            // True only when SSL is the selected mode.
            get { return (SslMode)encryptionComboBox.SelectedEnum == SslMode.SSL; }
            set
            {
                // Assigning false changes nothing, so setting both UseSSL and UseTLS to false
                // keeps the current selection. Setting both to true leaves whichever was assigned
                // last.
                if (value)
                    encryptionComboBox.SelectedEnum = SslMode.SSL;
            }
        }

        public bool UseTLS
        {
            get { return (SslMode)encryptionComboBox.SelectedEnum == SslMode.TLS; }
            set
            {
                if (value)
                    encryptionComboBox.SelectedEnum = SslMode.TLS;
            }
        }

        public MailSettingsControl()
        {
            InitializeComponent();
        }

        public void LoadSettings()
        {
            // The fallback lookup runs only when the template has no recipients. The address it
            // finds is stored in the template in memory; it is written to disk only by
            // SaveSettings.
            if (string.IsNullOrEmpty(Settings.Template.EmailRecipients))
            {
                var windowsIdentity = WindowsIdentity.GetCurrent();
                var windowsPrincipal = new WindowsPrincipal(windowsIdentity);

                var name = windowsPrincipal.Identity.Name;
                // Strips a domain prefix: "DOMAIN\jdoe" has its backslash at index 6, and
                // Substring(7, 4) yields "jdoe". A name without a backslash is used whole.
                var index = name.IndexOf(@"\", StringComparison.OrdinalIgnoreCase);
                name = (index <= -1 ? name : name.Substring(index + 1, name.Length - (index + 1)));

                try
                {
                    // Only domain members are looked up. A server-down error is logged and the
                    // recipients stay empty; any other exception propagates to the caller.
                    if (ADUtils.IsUserPartOfDomain)
                    {
                        StringCollectionEx emailKollection = ADCache.DefaultInstance.GetMailAddressesOfUser(name);
                        if (emailKollection != null && emailKollection.Count > 0)
                            Settings.Template.EmailRecipients = emailKollection[0];
                    }
                }
                catch (ActiveDirectoryServerDownException ex)
                {
                    log.Error(ex.Message, ex);
                }
            }

            this.senderTextBox.Text = Settings.Template.EmailFrom;
            this.recipientComboBox.Text = Settings.Template.EmailRecipients;
            this.serverComboBox.Text = Settings.Template.SmtpServer;
            // The up-down accepts 22 to 65535, so a stored port outside that range makes this
            // assignment throw.
            this.portNumericUpDown.Value = (decimal)Settings.Template.SmtpPort;
            var UseCredentialId = Settings.Template.SmtpCredentialId;
            // Without a stored id the credential selection is left untouched. SingleOrDefault
            // yields null when no repository entry has the id and throws if more than one does.
            if (UseCredentialId.HasValue)
            {
                Credential = WatchConfig.Instance.CredentialRepository.OfType<Cysaren.ServerSentinel.Net.Credential>().SingleOrDefault((credential) => credential.Id == Settings.Template.SmtpCredentialId);
            }

            this.encryptionComboBox.SelectedEnum = Settings.Template.SmtpEncryptionMode;
        }

        public void SaveSettings()
        {
            Settings.Template.EmailFrom = senderTextBox.Text;
            Settings.Template.EmailRecipients = this.recipientComboBox.Text;
            Settings.Template.SmtpServer = this.serverComboBox.Text;
            Settings.Template.SmtpPort = (int)this.portNumericUpDown.Value;
            // No selected credential is stored as a null id, which LoadSettings then skips.
            Settings.Template.SmtpCredentialId = (Credential == null ? (long?)null : Credential.Id);
            Settings.Template.SmtpEncryptionMode = (SslMode)encryptionComboBox.SelectedEnum;

            Settings.Template.Save();
        }

        public MailSendResult SendTestMail()
        {
            MailSendResult result;

            // Returns before the try, so the cursor and the flag are left as they are.
            if (this.isSendingTestMail)
                return MailSendResult.InProgress;

            try
            {
                // The finally block restores the cursor and clears the flag on every path below,
                // including the early validation returns.
                Cursor.Current = Cursors.WaitCursor;

                if (!MailHelpers.IsValidEmailAddressLumi(this.Sender))
                {
                    MessageBox.Show(Properties.Resources.AllRequiredFieldsAreMissing, Properties.Resources.EmailValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    result = MailSendResult.Failed;
                    return result;
                }

                // All returns true for an empty sequence, so an empty recipient field passes this
                // check.
                if (!this.Recipient.All(MailHelpers.IsValidEmailAddressLumi))
                {
                    MessageBox.Show(Properties.Resources.InvalidRecipientEmailAddress, Properties.Resources.EmailValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    result = MailSendResult.Failed;
                    return result;
                }

                try
                {
                    this.isSendingTestMail = true;

                    // Recipient re-splits the combo box text here. A missing credential passes
                    // null username and password, and the encryption flags come from the combo box
                    // selection.
                    MailUtils.SendMail(this.Sender,
                                       this.Recipient, new string[0], new string[0],
                                       Properties.Resources.MailReportSubjectOutput,
                                       string.Empty, string.Empty,
                                       new StringCollectionEx(), this.Server, (int)this.Port, Credential?.Username, Credential?.PasswordPlain, this.UseSSL, this.UseTLS, null,
                                       PriorityFlag.Normal, SensitivityFlag.None, false, string.Empty);

                    MessageBox.Show(Properties.Resources.TestMailSentSuccessfully, Properties.Resources.VfmUserInterfaceNameSString, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    result = MailSendResult.Success;
                }
                catch (Exception exception)
                {
                    log.Error($"{nameof(MailSettingsControl.SendTestMail)} threw an exception.", exception);
                    MessageBox.Show(Properties.Resources.SendingTestMailFailed + Environment.NewLine + exception.Message, Properties.Resources.WaiErrorDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    result = MailSendResult.Failed;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                this.isSendingTestMail = false;
            }

            return result;
        }
    }
}
