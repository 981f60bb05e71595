/*
 * Shows stored credentials in a drop-down with add and edit buttons, and reports which one the
 * user picked. The list is rebuilt from WatchConfig.Instance.CredentialRepository, sorted by
 * DisplayName, with a placeholder string first. It is rebuilt in the constructor, on every
 * visibility change and after a confirmed dialog. Add and edit open a WPF window whose types are
 * looked up by name in the loaded Jam.UI assembly, owned by the parent form. Each selection change
 * updates the edit button and raises SelectedCredentialChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.Components {
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    public class CredentialUserControl : UserControl {
        /// <summary>
        /// Backing delegate for SelectedCredentialChanged, invoked directly by
        /// cb_Users_SelectedIndexChanged.
        /// </summary>
        private EventHandler SelectedCredentialChangedHandlers;
        private IContainer components;
        private ComboBox cb_Users;
        private Button btn_Edit;
        private Button btn_Add;
        private Panel panel1;
        /// <summary>
        /// Placeholder item kept at index 0; it is a string, not a Credential, so selecting it
        /// makes SelectedCredential null.
        /// </summary>
        private static readonly string SELECT = Resources.itb;

        private bool _IsDesignMode
        {
            get {
                // In the constructor the control has no site yet, so DesignMode and the
                // designer-host lookup still report false; the LicenseManager check covers that
                // case.
                bool ret = DesignMode || GetService(typeof (System.ComponentModel.Design.IDesignerHost)) != null ||
                           LicenseManager.UsageMode == LicenseUsageMode.Designtime;
                return ret;
            }
        }

/// <summary>
/// Hidden keeps the designer from writing this runtime-only value into generated code.
/// </summary>
[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Credential SelectedCredential {
            get {
                // Yields null both for the placeholder and when nothing is selected.
                return cb_Users.SelectedItem as Credential;
            }
            set {
                if (value == null) {
                    // Null maps back to the placeholder, so the getter and setter round-trip null.
                    cb_Users.SelectedItem = SELECT;
                } else {
                    cb_Users.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// 选定的授权演示
        /// </summary>
        public event EventHandler SelectedCredentialChanged {
            add {
                EventHandler eventHandler = this.SelectedCredentialChangedHandlers;

                EventHandler eventHandler2;
                do {
                    eventHandler2 = eventHandler;
                    // Lock-free add: if another thread replaced the delegate after the snapshot
                    // was read, CompareExchange returns the newer value and the loop retries with
                    // it.
                    eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.SelectedCredentialChangedHandlers,
                        (EventHandler)global::System.Delegate.Combine(eventHandler2, value), eventHandler);
                }
                while (eventHandler != eventHandler2);
            }
            remove {
                EventHandler eventHandler = this.SelectedCredentialChangedHandlers;

                EventHandler eventHandler2;
                do {
                    eventHandler2 = eventHandler;
                    eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.SelectedCredentialChangedHandlers,
                        (EventHandler)global::System.Delegate.Remove(eventHandler2, value), eventHandler);
                }
                while (eventHandler != eventHandler2);
            }
        }

        public CredentialUserControl() {
            this.InitializeComponent();
            // Must follow InitializeComponent, because cb_Users only exists after it runs.
            this.RefreshCredentials();
        }

        private void RefreshCredentials() {
            if (this._IsDesignMode) {
                return;
            }

            // Captured before Items.Clear, which drops the current selection.
            Credential selected = this.SelectedCredential;
            // The query is deferred, so it runs over the repository twice, once in ToArray and
            // again in SingleOrDefault.
            IOrderedEnumerable<Credential> credentials = WatchConfig.Instance.CredentialRepository.OfType<Credential>()
                .OrderBy(credential => credential.DisplayName);
            this.cb_Users.Items.Clear();
            this.cb_Users.Items.Add(SELECT);
            this.cb_Users.Items.AddRange(credentials.ToArray());

            // The previous credential is looked up by Guid, and SingleOrDefault throws if two
            // repository credentials share that Guid.
            if (selected == null) {
                this.cb_Users.SelectedItem = this.cb_Users.Items.First();
            } else {
                // Matches by Guid so that a reloaded instance of the same credential is
                // reselected; falls back to the placeholder if the previously selected credential is
                // no longer in the repository.
                this.cb_Users.SelectedItem = (object) credentials.SingleOrDefault(credential => credential.Guid == selected.Guid) ?? SELECT;
            }
        }

        private void btn_Add_Click(object sender, EventArgs e) {
            // Single throws unless exactly one loaded assembly is named Jam.UI. The window and
            // view-model types are found by name, so no compile-time reference is needed.
            System.Reflection.Assembly ui = AppDomain.CurrentDomain.GetAssemblies()
                .Single(assembly => assembly.GetName().Name.Equals("Jam.UI"));
            System.Type viewType = ui.GetType("Jam.UI.Page.Credential.CredentialEditWindow");
            System.Type viewModelType = ui.GetType("Jam.UI.ViewModels.Page.Credentials.CredentialEditWindowViewModel");
            // The dialog edits a new blank Credential held by the view model.
            object viewModel = Activator.CreateInstance(viewModelType, new Credential());
            System.Windows.Window credentialWin = (System.Windows.Window) Activator.CreateInstance(viewType);
            credentialWin.DataContext = viewModel;
            System.Windows.Interop.WindowInteropHelper win = new System.Windows.Interop.WindowInteropHelper(credentialWin);
            // Hands the WinForms parent's handle to the WPF window so the modal dialog is owned by
            // that form. ParentForm must not be null here.
            win.Owner = this.ParentForm.Handle;
            bool? result = credentialWin.ShowDialog();
            // Only an explicit false skips the refresh; true and null both continue.
            if (result == false)
                return;
            // Refreshing first puts the new credential in the list before it is selected.
            RefreshCredentials();
            // The view model's Credential property is read through reflection, because the type is
            // only known at run time.
            var credentialAfter = (Credential) viewModel.GetType().GetProperty("Credential").GetValue(viewModel);
            SelectedCredential = credentialAfter;
        }

        private void btn_Edit_Click(object sender, EventArgs e) {
            System.Reflection.Assembly ui = AppDomain.CurrentDomain.GetAssemblies()
                .Single(assembly => assembly.GetName().Name.Equals("Jam.UI"));
            System.Type viewType = ui.GetType("Jam.UI.Page.Credential.CredentialEditWindow");
            System.Type viewModelType = ui.GetType("Jam.UI.ViewModels.Page.Credentials.CredentialEditWindowViewModel");
            // The edit button is disabled while the placeholder is selected, so the view model
            // normally gets a real credential.
            object viewModel = Activator.CreateInstance(viewModelType, SelectedCredential);
            System.Windows.Window credentialWin = (System.Windows.Window) Activator.CreateInstance(viewType);
            credentialWin.DataContext = viewModel;

            System.Windows.Interop.WindowInteropHelper win = new System.Windows.Interop.WindowInteropHelper(credentialWin);
            win.Owner = this.ParentForm.Handle;
            bool? result = credentialWin.ShowDialog();
            if (result == false)
                return;
            // The refresh reselects the edited credential by Guid.
            RefreshCredentials();
        }

        private void cb_Users_SelectedIndexChanged(object sender, EventArgs e) {
            // Editing only makes sense for a real credential, so the placeholder disables the
            // button.
            this.btn_Edit.Enabled = this.SelectedCredential != null;
            if (SelectedCredentialChangedHandlers != null) {
                SelectedCredentialChangedHandlers(this, new EventArgs());
            }
        }

        private void CredentialUserControl_VisibleChanged(object sender, EventArgs e) {
            // Rebuilds the list whenever visibility changes, so credentials added elsewhere appear
            // when the control is shown again.
            this.RefreshCredentials();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.cb_Users = new ComboBox();
            this.btn_Add = new Button();
            this.btn_Edit = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.cb_Users.Anchor =
                ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.cb_Users.DisplayMember = "DisplayName";
            this.cb_Users.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_Users.FormattingEnabled = true;
            this.panel1.Controls.Add(this.cb_Users);
            this.panel1.Controls.Add(this.btn_Edit);
            this.panel1.Controls.Add(this.btn_Add);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 23);
            this.panel1.TabIndex = 3;
            this.btn_Add.Anchor =
                ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Add.BackgroundImage = global::Cysaren.ServerSentinel.Properties.Resources.ioz;
            this.btn_Add.BackgroundImageLayout = ImageLayout.Center;
            this.btn_Add.Location = new System.Drawing.Point(180, 0);
            this.btn_Add.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(23, 23);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new EventHandler(this.btn_Add_Click);
            this.btn_Edit.Anchor =
                ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Edit.BackgroundImage = global::Cysaren.ServerSentinel.Properties.Resources.irw;
            this.btn_Edit.BackgroundImageLayout = ImageLayout.Center;
            this.btn_Edit.Location = new System.Drawing.Point(206, 0);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(23, 23);
            this.btn_Edit.TabIndex = 2;
            this.btn_Edit.UseVisualStyleBackColor = true;
            this.btn_Edit.Click += new EventHandler(this.btn_Edit_Click);
            this.cb_Users.Location = new System.Drawing.Point(0, 1);
            this.cb_Users.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.cb_Users.Name = "cb_Users";
            this.cb_Users.Size = new System.Drawing.Size(177, 21);
            this.cb_Users.TabIndex = 0;
            this.cb_Users.SelectedIndexChanged += new EventHandler(this.cb_Users_SelectedIndexChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "CredentialUserControl";
            this.Size = new System.Drawing.Size(228, 23);
            this.VisibleChanged += new EventHandler(this.CredentialUserControl_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
