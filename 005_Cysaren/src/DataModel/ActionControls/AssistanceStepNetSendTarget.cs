/*
 * Wizard step that shows and edits the target computer of a net-send notification action. When an
 * action is assigned through EditObject, a single target computer is shown in the combo box, and a
 * list of several computers disables the box. ApplySettings later writes the combo text back into
 * the action only while the box is enabled and not empty. Title and SubTitle come from resources,
 * and InitializeComponent builds the panel that holds the label and the combo box.
 */
#region Using Directives

using System.Windows.Forms;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;

#endregion

namespace Cysaren.DataModel.ActionControls
{
    public class AssistanceStepNetSendTarget : AssistanceStepActionNameDescription
    {
        #region Constructors

        #region Initialize the User Control

        /// <summary>
        /// Initializes a new instance of the <see cref="AssistanceStepNetSendTarget"/> class.
        /// </summary>
        public AssistanceStepNetSendTarget()
        {
            InitializeComponent();
        }

        #endregion

        #endregion

        private System.ComponentModel.IContainer components = null;

        private global::Cysaren.DataModel.UserControls.ServerComputerComboBox m_comboBoxComputerName;

        private System.Windows.Forms.Label labelSMTPComputerName;

        private System.Windows.Forms.Panel m_panelComputer;

        #region Base Class Overrides

        public override string Title
        {
            get
            {
                return Cysaren.ServerSentinel.Properties.Resources._questionNetSendComputerText_;
            }
        }

        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.Properties.Resources._questionNetSendComputerDescription_;
            }
        }

        #endregion Base Class Overrides

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;
                var action = value as ActionNotificationNetSend;
                if (action == null)
                    return;
                // With exactly one computer its name is shown for editing; with zero computers the
                // combo keeps its current text and stays enabled.
                if (action.ComputerArray.Length == 1)
                    m_comboBoxComputerName.Text = action.ComputerArray[0];

                // Disabling the box is what later stops ApplySettings from replacing a list of
                // several computers with a single name, so a two-entry ComputerArray stays
                // untouched.
                if (action.ComputerArray.Length > 1)
                {
                    m_comboBoxComputerName.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Apply all of the Pane's settings
        /// </summary>
        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            var action = pEditObject as ActionNotificationNetSend;
            if (action == null)
                return;
            // Enabled serves as the marker that the action held at most one computer when it was
            // loaded; an empty combo text also leaves Computers unchanged.
            if(m_comboBoxComputerName.Enabled)
            {
                if (!string.IsNullOrEmpty(m_comboBoxComputerName.Text))
                {
                    action.Computers = m_comboBoxComputerName.Text;
                }
            }
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepNetSendTarget));
            this.m_comboBoxComputerName = new global::Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.labelSMTPComputerName = new System.Windows.Forms.Label();
            this.m_panelComputer = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxComputerName)).BeginInit();
            this.m_panelComputer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_comboBoxComputerName
            // 
            resources.ApplyResources(this.m_comboBoxComputerName, "m_comboBoxComputerName");
            this.m_comboBoxComputerName.DropDownWidthAutoAdjust = false;
            this.m_comboBoxComputerName.FormattingEnabled = true;
            this.m_comboBoxComputerName.Name = "m_comboBoxComputerName";
            // 
            // labelSMTPComputerName
            // 
            resources.ApplyResources(this.labelSMTPComputerName, "labelSMTPComputerName");
            this.labelSMTPComputerName.Name = "labelSMTPComputerName";
            // 
            // m_panelComputer
            // 
            resources.ApplyResources(this.m_panelComputer, "m_panelComputer");
            this.m_panelComputer.Controls.Add(this.labelSMTPComputerName);
            this.m_panelComputer.Controls.Add(this.m_comboBoxComputerName);
            this.m_panelComputer.Name = "m_panelComputer";
            // 
            // AssistanceStepNetSendTarget
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelComputer);
            this.Name = "AssistanceStepNetSendTarget";
            this.Controls.SetChildIndex(this.m_panelComputer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxComputerName)).EndInit();
            this.m_panelComputer.ResumeLayout(false);
            this.m_panelComputer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

    }
}
