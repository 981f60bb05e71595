namespace Cysaren.ServerSentinel.Configuration
{
    public partial class MailSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Bereinigen, der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MailSettingsControl));
            this.serverComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.credentialLabel = new System.Windows.Forms.Label();
            this.serverLabel = new System.Windows.Forms.Label();
            this.credentialGroupBox = new System.Windows.Forms.GroupBox();
            this.credentialUserControl = new Cysaren.ServerSentinel.Components.CredentialUserControl();
            this.addressGroupBox = new System.Windows.Forms.GroupBox();
            this.recipientLabel = new System.Windows.Forms.Label();
            this.recipientComboBox = new Jam.Forms.ActiveDirectory.ADMailAddressesComboBox();
            this.senderTextBox = new System.Windows.Forms.TextBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.senderLabel = new System.Windows.Forms.Label();
            this.extraLabel = new System.Windows.Forms.Label();
            this.extraTextBox = new System.Windows.Forms.TextBox();
            this.serverGroupBox = new System.Windows.Forms.GroupBox();
            this.encryptionLabel = new System.Windows.Forms.Label();
            this.noteLabel = new System.Windows.Forms.Label();
            this.encryptionComboBox = new Jam.Forms.EnumComboBox();
            this.credentialGroupBox.SuspendLayout();
            this.addressGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
            this.serverGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // serverComboBox
            // 
            this.serverComboBox.DropDownWidthAutoAdjust = false;
            resources.ApplyResources(this.serverComboBox, "gws");
            this.serverComboBox.FormattingEnabled = true;
            this.serverComboBox.LowerCase = false;
            this.serverComboBox.Name = "gws";
            this.serverComboBox.Sorted = true;
            // 
            // credentialLabel
            // 
            resources.ApplyResources(this.credentialLabel, "gwu");
            this.credentialLabel.Name = "gwu";
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "gwv");
            this.serverLabel.Name = "gwv";
            // 
            // credentialGroupBox
            // 
            resources.ApplyResources(this.credentialGroupBox, "gww");
            this.credentialGroupBox.Controls.Add(this.credentialUserControl);
            this.credentialGroupBox.Controls.Add(this.credentialLabel);
            this.credentialGroupBox.Name = "gww";
            this.credentialGroupBox.TabStop = false;
            // 
            // credentialUserControl
            // 
            resources.ApplyResources(this.credentialUserControl, "gxh");
            this.credentialUserControl.Name = "gxh";
            // 
            // addressGroupBox
            // 
            resources.ApplyResources(this.addressGroupBox, "gwx");
            this.addressGroupBox.Controls.Add(this.senderLabel);
            this.addressGroupBox.Controls.Add(this.recipientComboBox);
            this.addressGroupBox.Controls.Add(this.senderTextBox);
            this.addressGroupBox.Controls.Add(this.recipientLabel);
            this.addressGroupBox.Name = "gwx";
            this.addressGroupBox.TabStop = false;
            // 
            // recipientLabel
            // 
            resources.ApplyResources(this.recipientLabel, "gwy");
            this.recipientLabel.Name = "gwy";
            // 
            // recipientComboBox
            // 
            resources.ApplyResources(this.recipientComboBox, "gwz");
            this.recipientComboBox.DropDownWidthAutoAdjust = false;
            this.recipientComboBox.FormattingEnabled = true;
            this.recipientComboBox.Name = "gwz";
            this.recipientComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            // 
            // senderTextBox
            // 
            resources.ApplyResources(this.senderTextBox, "gxa");
            this.senderTextBox.Name = "gxa";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "gxb");
            this.portLabel.Name = "gxb";
            // 
            // portNumericUpDown
            // 
            this.portNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumericUpDown.Minimum = new decimal(new int[] {
            22,
            0,
            0,
            0});
            resources.ApplyResources(this.portNumericUpDown, "gxc");
            this.portNumericUpDown.Name = "gxc";
            this.portNumericUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // senderLabel
            // 
            resources.ApplyResources(this.senderLabel, "gxd");
            this.senderLabel.Name = "gxd";
            // 
            // extraLabel
            // 
            resources.ApplyResources(this.extraLabel, "gxe");
            this.extraLabel.Name = "gxe";
            // 
            // extraTextBox
            // 
            resources.ApplyResources(this.extraTextBox, "gxf");
            this.extraTextBox.Name = "gxf";
            // 
            // serverGroupBox
            // 
            this.serverGroupBox.Controls.Add(this.encryptionLabel);
            this.serverGroupBox.Controls.Add(this.noteLabel);
            this.serverGroupBox.Controls.Add(this.encryptionComboBox);
            this.serverGroupBox.Controls.Add(this.portNumericUpDown);
            this.serverGroupBox.Controls.Add(this.serverLabel);
            this.serverGroupBox.Controls.Add(this.portLabel);
            this.serverGroupBox.Controls.Add(this.serverComboBox);
            resources.ApplyResources(this.serverGroupBox, "gxg");
            this.serverGroupBox.Name = "gxg";
            this.serverGroupBox.TabStop = false;
            // 
            // encryptionLabel
            // 
            resources.ApplyResources(this.encryptionLabel, "gxi");
            this.encryptionLabel.Name = "gxi";
            // 
            // noteLabel
            // 
            resources.ApplyResources(this.noteLabel, "gxj");
            this.noteLabel.Name = "gxj";
            // 
            // encryptionComboBox
            // 
            this.encryptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encryptionComboBox.DropDownWidthAutoAdjust = false;
            this.encryptionComboBox.EnumType = typeof(LumiSoft.Net.SslMode);
            this.encryptionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.encryptionComboBox, "gwt");
            this.encryptionComboBox.Name = "gwt";
            this.encryptionComboBox.SelectedEnumAsText = null;
            // 
            // MailSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.credentialGroupBox);
            this.Controls.Add(this.serverGroupBox);
            this.Controls.Add(this.addressGroupBox);
            this.Name = "gxw";
            this.credentialGroupBox.ResumeLayout(false);
            this.credentialGroupBox.PerformLayout();
            this.addressGroupBox.ResumeLayout(false);
            this.addressGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
            this.serverGroupBox.ResumeLayout(false);
            this.serverGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComboBox;
        private Jam.Forms.EnumComboBox encryptionComboBox;
        private System.Windows.Forms.Label credentialLabel;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.GroupBox credentialGroupBox;
        private System.Windows.Forms.GroupBox addressGroupBox;
        private System.Windows.Forms.Label recipientLabel;
        private Jam.Forms.ActiveDirectory.ADMailAddressesComboBox recipientComboBox;
        private System.Windows.Forms.TextBox senderTextBox;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.NumericUpDown portNumericUpDown;
        private System.Windows.Forms.Label senderLabel;
        private System.Windows.Forms.Label extraLabel;
        private System.Windows.Forms.TextBox extraTextBox;
        private System.Windows.Forms.GroupBox serverGroupBox;
        private Cysaren.ServerSentinel.Components.CredentialUserControl credentialUserControl;
        private System.Windows.Forms.Label encryptionLabel;
        private System.Windows.Forms.Label noteLabel;
    }
}
