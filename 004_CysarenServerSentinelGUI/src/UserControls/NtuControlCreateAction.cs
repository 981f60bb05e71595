/*
 * A WinForms row control lets the user pick one action for the condition being edited in its
 * owning NtuControlCondition, and asks that owner to add or remove rows. The options button and
 * the define-new path both open a WPF action editor, which is found by reflection in the loaded
 * assembly named ServerSentinel and given the action plus the owner's sensor and condition
 * contexts. After the define-new editor returns anything but false, the condition's associated
 * actions are rebuilt from every row's selected action. ConditionForm must be set before any
 * button is used, because the handlers dereference it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Interop;
using Cysaren.DataModel;
using Cysaren.DataModel.UserControls;
using Jam.Forms;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.Properties;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
    public class NtuControlCreateAction : UserControl
    {
        /// <summary>
        /// This is the owning condition control. It stays null after the parameterless constructor
        /// until it is assigned.
        /// </summary>
        private NtuControlCondition _ConditionForm;
        public NtuControlCondition ConditionForm
        {
            get { return _ConditionForm; }
            set { _ConditionForm = value; }
        }

        public IList<Action> ActionsAvailable
        {
            get { return actionComboBox1.ActionsAvailable; }
            set { actionComboBox1.ActionsAvailable = value; }
        }
        public Action SelectedAction
        {
            get { return actionComboBox1.SelectedAction; }
            set
            {
                // A null assignment is ignored: the combo box keeps its previous selection and
                // ActionChanged is not raised.
                if (value == null) return;
                actionComboBox1.SelectedAction = value;
                //SelectionChanged handled by ActionComboBox not involved at this point in time
                if (SelectedAction != null)
                {
                    // Options are disabled only for a non-editable action whose exact type is
                    // ActionSetStatus. A subclass of it, or any other non-editable action, keeps
                    // the button enabled.
                    if (SelectedAction.NonEditable && SelectedAction.GetType() == typeof (ActionSetStatus))
                        buttonOptions.Enabled = false;
                    else
                        buttonOptions.Enabled = true;
                }

                // Every non-null assignment ends by raising ActionChanged, with a null sender and
                // null event args.
                ActionChanged(null, null);
            }
        }

        private NotifyCollectionChangedEventHandler _ActionsChangedEventhandler;

        public NotifyCollectionChangedEventHandler ActionsChangedEventhandler
        {
            get
            {
                // The delegate is created once and cached, so each read returns the same instance.
                // That lets a caller detach it from a collection with -= after attaching it with
                // +=.
                if (_ActionsChangedEventhandler == null)
                    _ActionsChangedEventhandler = ActionsChangedEventhandler_handler;
                return _ActionsChangedEventhandler;
            }
        }

        private void ActionsChangedEventhandler_handler(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any collection change, whatever its kind, only re-applies the current selection to
            // the combo box.
            RefreshActions();
        }

        [Localizable(true)]
        public string DefineNewString
        {
            get { return actionComboBox1.DefineNewString; }
            set { actionComboBox1.DefineNewString = value; }
        }

        public event EventHandler DefineNewAction
        {
            // Subscriptions go straight onto the combo box's event, so this control never raises
            // the event itself.
            add { actionComboBox1.DefineNewAction += value; }
            remove { actionComboBox1.DefineNewAction -= value; }
        }


        public NtuControlCreateAction()
        {
            InitializeComponent();
            ((Bitmap)buttonOptions.Image).MakeTransparent(Color.Magenta);
            toolTip1.ToolTipTitle = Resources.ConditionControl_NewControl_Condition_Definition;
            // This control's own handler is hooked here, so the combo box's define-new request
            // opens the type creation flow.
            DefineNewAction += actionComboBox1_DefineNewAction;
        }
        public NtuControlCreateAction(NtuControlCondition pConditionForm)
            : this()
        {
            ConditionForm = pConditionForm;
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Removal is left to the owner, which receives this row instance.
            ConditionForm.RemoveActionControl(this);
        }

        /// <summary>
        /// Informs an action has been changed
        /// </summary>
        public event EventHandler ActionChanged;

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The owner creates and places the new row; this control only forwards the click.
            ConditionForm.AddNewActionControl();
        }

        private void buttonOptions_Click(object sender, EventArgs e)
        {
            Type viewType;
            Type vmType;

            object viewModel;
            System.Windows.Window view;

            bool? dialogResult;
            bool okayStored = false;

            // With nothing selected, the options button starts define-new instead of opening the
            // editor.
            if (SelectedAction == null)
            {
                OnDefineNewAction();
                return;
            }
            // Single throws unless exactly one loaded assembly has the simple name ServerSentinel.
            // GetType returns null when a type name is not found in that assembly.
            var oAssembly = AppDomain.CurrentDomain.GetAssemblies().Single(x => x.GetName().Name.Equals("ServerSentinel"));

            viewType =
                oAssembly.GetType("Cysaren.ServerSentinel.GUI.ActionsOverview.ActionEditorView");

            vmType =
                oAssembly.GetType("Cysaren.ServerSentinel.GUI.ActionsOverview.ActionEditorViewModel");

            // The selected action is passed as the only constructor argument of the view model.
            viewModel = Activator.CreateInstance(vmType, SelectedAction);
            view = (System.Windows.Window)Activator.CreateInstance(viewType);
            view.DataContext = viewModel;
            // Both context properties are set by reflection, so they must exist on the view model
            // type and be writable.
            vmType.GetProperty("SensorContext").SetValue(viewModel, ConditionForm.SensorContext);
            vmType.GetProperty("ConditionContext").SetValue(viewModel, ConditionForm.ConditionToEdit);

            //Workaround to allow "dialog to become the owner by wpf window(s)"
            var wih = new WindowInteropHelper(view);
            // The hosting form's Win32 handle becomes the WPF window's owner, which keeps the
            // dialog above that form. ParentForm must be non-null here.
            wih.Owner = ParentForm.Handle;

            dialogResult = view.ShowDialog();

            // okayStored is false, so the refresh runs when ShowDialog returns true or null and is
            // skipped only on an explicit false.
            if (dialogResult != okayStored)
            {
                RefreshActions();
                ConditionForm.Refresh();
                actionComboBox1.UpdateItems();
            }
        }

        private void actionComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The parent is cast to this same control type, which matches only when one row sits
            // inside another. Otherwise the cast gives null and this step is skipped.
            var thisControl = Parent as NtuControlCreateAction;
            if (thisControl != null)
                thisControl.SelectedAction = actionComboBox1.SelectedObject;
            // When no action was selected before, the handler returns without taking the combo
            // box's new value.
            if (SelectedAction == null)
                return;
            if (actionComboBox1.SelectedItem != null)
                SelectedAction = actionComboBox1.SelectedObject;
            else
                SelectedAction = null;
        }

        public void OnDefineNewAction()
        {
            DialogResult result;
            Action newAction;
            Type viewType;
            Type vmType;

            object viewModel;
            System.Windows.Window view;

            bool? dialogResult;
            bool okayStored = false;

            // The dialog is a shared instance, so its filter and caption are set again on every
            // call.
            TypeCreationDialog typeCreationDialog = TypeCreationDialog.Instance;
            typeCreationDialog.InstantiableTypeFilter = new Type[] {typeof(Action)};
            TypeCreationDialog.Instance.Text = Resources.SelectAction;

            result = TypeCreationDialog.Instance.ShowDialog();

            // Both tests must pass. A null or non-Action created instance, or any result other
            // than OK, falls through to the null assignment at the end.
            if ((newAction = TypeCreationDialog.Instance.CreatedInstance as Action) != null && result == DialogResult.OK)
            {
                // Defaults are applied before the editor is built, so the view model receives the
                // action with its templates already filled.
                AssignDefaultSettingsTo(newAction);

                var oAssembly = AppDomain.CurrentDomain.GetAssemblies().Single(x => x.GetName().Name.Equals("ServerSentinel"));

                viewType =
                    oAssembly.GetType("Cysaren.ServerSentinel.GUI.ActionsOverview.ActionEditorView");

                vmType =
                    oAssembly.GetType("Cysaren.ServerSentinel.GUI.ActionsOverview.ActionEditorViewModel");

                viewModel = Activator.CreateInstance(vmType, newAction);
                view = (System.Windows.Window) Activator.CreateInstance(viewType);
                view.DataContext = viewModel;
                vmType.GetProperty("SensorContext").SetValue(viewModel, ConditionForm.SensorContext);
                vmType.GetProperty("ConditionContext").SetValue(viewModel, ConditionForm.ConditionToEdit);

                //Workaround to allow "dialog to become the owner by wpf window(s)"
                var wih = new WindowInteropHelper(view);
                wih.Owner = this.ParentForm.Handle;

                dialogResult = view.ShowDialog();

                // As in the options path, only an explicit false result skips the update.
                if (dialogResult != okayStored)
                {
                    SelectedAction = newAction;
                    // The list is cleared and rebuilt in ActionControlList order, skipping rows
                    // without a selection. For example, rows holding A, nothing and B give [A, B].
                    ConditionForm.ConditionToEdit.AssociatedActions.Clear();
                    foreach (var actionControl in ConditionForm.ActionControlList)
                    {
                        if (actionControl.SelectedAction != null)
                            ConditionForm.ConditionToEdit.AssociatedActions.Add(actionControl.SelectedAction);
                    }
                }
                // Returning here bypasses the null assignment below, whether or not the editor was
                // confirmed.
                return;
            }
            SelectedAction = null;
        }

        /// <summary>
        /// Only ActionNotification and ActionNotificationEmail instances receive values from
        /// Settings.Template; any other action type is left unchanged.
        /// </summary>
        public static void AssignDefaultSettingsTo(Action pAction)
        {
            if (pAction == null)
                throw new ArgumentNullException("pAction");
            var ActionNotification = pAction as ActionNotification;
            if (ActionNotification != null)
                ActionNotification.MessageTemplate = Settings.Template.NotificationBodyTemplate;
            var ActionNotificationWeb = pAction as ActionNotificationEmail;
            if (ActionNotificationWeb != null)
            {
                ActionNotificationWeb.SubjectTemplate = Settings.Template.NotificationSubjectTemplate;
                ActionNotificationWeb.MailFrom = Settings.Template.EmailFrom;
            }
        }


        public void RefreshActions()
        {
            // SelectedAction reads from the combo box itself, so this writes the combo box's own
            // selection back through its setter.
            actionComboBox1.SelectedAction = SelectedAction;
        }

        private void actionComboBox1_DefineNewAction(object sender, EventArgs e)
        {
            OnDefineNewAction();
        }


        /// <summary>
        /// Add is hidden rather than disabled, while Remove stays visible and only changes its
        /// enabled state.
        /// </summary>
        public void EnableButtons(bool pRemove, bool pAdd)
        {
            buttonAdd.Visible = pAdd;
            buttonRemove.Enabled = pRemove;
        }

        #region Vom Designer generiert

        protected override void Dispose(bool disposing)
        {
            // The components container holds toolTip1, so disposing the container also releases
            // the tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonOptions;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private ActionComboBoxExtended actionComboBox1;
        private System.Windows.Forms.Label labelAction;
        /// <summary>
        /// This box is wired to the same SelectedIndexChanged handler as actionComboBox1, so its
        /// index changes run that handler too.
        /// </summary>
        private System.Windows.Forms.ComboBox alwaysDisabledComboBox;

        /// <summary>
        /// actionComboBox1 starts with seven items loaded from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtuControlCreateAction));
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonOptions = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.actionComboBox1 = new Cysaren.DataModel.UserControls.ActionComboBoxExtended();
            this.labelAction = new System.Windows.Forms.Label();
            this.alwaysDisabledComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.actionComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.Plus_3_24;
            this.buttonAdd.Name = "buttonAdd";
            this.toolTip1.SetToolTip(this.buttonAdd, resources.GetString("buttonAdd.ToolTip"));
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.toolTip1.SetToolTip(this.buttonRemove, resources.GetString("buttonRemove.ToolTip"));
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonOptions
            // 
            resources.ApplyResources(this.buttonOptions, "buttonOptions");
            this.buttonOptions.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.SyncSmallRed;
            this.buttonOptions.Name = "buttonOptions";
            this.toolTip1.SetToolTip(this.buttonOptions, resources.GetString("buttonOptions.ToolTip"));
            this.buttonOptions.UseVisualStyleBackColor = true;
            this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // actionComboBox1
            // 
            resources.ApplyResources(this.actionComboBox1, "actionComboBox1");
            this.actionComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.actionComboBox1.DropDownWidthAutoAdjust = true;
            this.actionComboBox1.FormattingEnabled = true;
            this.actionComboBox1.Items.AddRange(new object[] {
            resources.GetString("actionComboBox1.Items"),
            resources.GetString("actionComboBox1.Items1"),
            resources.GetString("actionComboBox1.Items2"),
            resources.GetString("actionComboBox1.Items3"),
            resources.GetString("actionComboBox1.Items4"),
            resources.GetString("actionComboBox1.Items5"),
            resources.GetString("actionComboBox1.Items6")});
            this.actionComboBox1.Name = "actionComboBox1";
            this.toolTip1.SetToolTip(this.actionComboBox1, resources.GetString("actionComboBox1.ToolTip"));
            this.actionComboBox1.SelectedIndexChanged += new System.EventHandler(this.actionComboBox1_SelectedIndexChanged);
            // 
            // labelAction
            // 
            resources.ApplyResources(this.labelAction, "labelAction");
            this.labelAction.Name = "labelAction";
            // 
            // alwaysDisabledComboBox
            // 
            resources.ApplyResources(this.alwaysDisabledComboBox, "alwaysDisabledComboBox");
            this.alwaysDisabledComboBox.FormattingEnabled = true;
            this.alwaysDisabledComboBox.Name = "alwaysDisabledComboBox";
            this.alwaysDisabledComboBox.SelectedIndexChanged += new System.EventHandler(this.actionComboBox1_SelectedIndexChanged);
            // 
            // NtuControlCreateAction
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionComboBox1);
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.buttonOptions);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.alwaysDisabledComboBox);
            this.Name = "NtuControlCreateAction";
            ((System.ComponentModel.ISupportInitialize)(this.actionComboBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Vom Designer generiert
    }
}
