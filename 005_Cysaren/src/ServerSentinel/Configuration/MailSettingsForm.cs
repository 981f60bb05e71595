/*
 * Dialog for editing mail notification settings held in an embedded MailSettingsControl, which
 * loads the stored values once the designer layout is built. Save and Cancel close the dialog with
 * OK or Cancel, and their Click handlers save or reload the control's settings; the check button
 * sends a test mail and shows the outcome through its icon.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Properties;
namespace Cysaren.ServerSentinel.Configuration
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    public class MailSettingsForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tblLayout;
        private System.Windows.Forms.Label lblRecipientInfo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private MailSettingsControl MailSettingsControl;
        private System.Windows.Forms.Button lblRecipientCheck;

        public MailSettingsForm()
        {
            InitializeComponent();
            Icon = ApplicationSettings.ApplicationIcon;
            // The check button borrows the control's image list; index 0 is the untested state,
            // and TestMail switches it to 1 on success or 2 on failure.
            lblRecipientCheck.ImageList = MailSettingsControl.ImageList;
            lblRecipientCheck.ImageIndex = 0;
            MailSettingsControl.LoadSettings();
        }

        /// <summary>
        /// Wired to the Cancel button, so cancelling discards unsaved edits and reloads the stored settings.
        /// </summary>
        private void EditRecipient(object sender, EventArgs e)
        {
            MailSettingsControl.LoadSettings();
        }
        private void lblCheckRecipient_Click(object sender, EventArgs e)
        {
            // WinForms copies the button's OK result to the form before Click runs, so setting
            // DialogResult back to None keeps the dialog open when the recipient collection is
            // empty.
            if (!(MailSettingsControl.Recipient.Any()))
            {
                MessageBox.Show(Resources.NoRecipientToCheckText, Resources.NoRecipientToCheckTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            MailSettingsControl.SaveSettings();
        }
        private void TestMail(object sender, EventArgs e)
        {
            var check = MailSettingsControl.SendTestMail();
            // Any other result leaves the previous icon in place.
            if (check == MailSendResult.Failed)
            {
                lblRecipientCheck.ImageIndex = 2;
            }
            if (check == MailSendResult.Success)
            {
                lblRecipientCheck.ImageIndex = 1;
            }
            lblRecipientCheck.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
        /// Lays out three rows: the info label, the settings control spanning three columns, and
        /// then the check, Save and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailSettingsForm));
            btnSave = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            tblLayout = new System.Windows.Forms.TableLayoutPanel();
            MailSettingsControl = new MailSettingsControl();
            lblRecipientInfo = new System.Windows.Forms.Label();
            lblRecipientCheck = new System.Windows.Forms.Button();
            tblLayout.SuspendLayout();
            SuspendLayout();
            // 
            // btnSave
            // 
            btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(btnSave, "btnSave");
            btnSave.Name = global::pg.ihs(54776);
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += lblCheckRecipient_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = global::pg.ihs(54678);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += EditRecipient;
            // 
            // tblLayout
            // 
            resources.ApplyResources(tblLayout, "tblLayout");
            tblLayout.Controls.Add(btnSave, 1, 2);
            tblLayout.Controls.Add(MailSettingsControl, 0, 1);
            tblLayout.Controls.Add(lblRecipientInfo, 0, 0);
            tblLayout.Controls.Add(btnCancel, 2, 2);
            tblLayout.Controls.Add(lblRecipientCheck, 0, 2);
            tblLayout.Name = global::pg.ihs(19313);
            tblLayout.SetColumnSpan(MailSettingsControl, 3);
            // 
            // MailSettingsControl
            // 
            resources.ApplyResources(MailSettingsControl, "MailSettingsControl");
            MailSettingsControl.Credential = null;
            MailSettingsControl.Name = global::pg.ihs(74833);
            MailSettingsControl.Port = new decimal(new int[] { 25, 0, 0, 0 });
            MailSettingsControl.Sender = "";
            MailSettingsControl.Server = global::pg.ihs(74843);
            MailSettingsControl.UseTLS = false;
            MailSettingsControl.UseSSL = false;
            // 
            // lblRecipientInfo
            // 
            tblLayout.SetColumnSpan(lblRecipientInfo, 3);
            resources.ApplyResources(lblRecipientInfo, "lblRecipientInfo");
            lblRecipientInfo.Name = global::pg.ihs(74921);
            // 
            // lblRecipientCheck
            // 
            resources.ApplyResources(lblRecipientCheck, "lblRecipientCheck");
            lblRecipientCheck.Image = global::Cysaren.ServerSentinel.Properties.Resources.Text_16x16_16;
            lblRecipientCheck.Name = global::pg.ihs(74919);
            lblRecipientCheck.Click += TestMail;
            lblRecipientCheck.UseVisualStyleBackColor = true;
            // 
            // MailSettingsForm
            // 
            AcceptButton = btnSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(tblLayout);
            Name = global::pg.ihs(74932);
            ShowInTaskbar = false;
            tblLayout.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
