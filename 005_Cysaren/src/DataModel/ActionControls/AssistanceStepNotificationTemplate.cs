/*
 * Wizard step that edits the message template of a notification action in a multi-line variable
 * editor. The action's Tag may hold an ActionTestContext; in that case the EditObject setter
 * builds a template variable context from the sensor, sensor data, condition and action types.
 * When a sensor is known, the setter then fills the editor with the template after putting the
 * type names into its positional slots. ApplySettings copies the editor text back into
 * MessageTemplate unchanged. Focus entering and leaving the editor raises the two events of
 * IRequireReturnKey.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Cysaren.DataModel.Editors.Grid;
using Cysaren.ExtensionMethods;
using Jam.Utils;
using Jam.Forms.UserControls;
using Cysaren.ServerSentinel.Actions;


#endregion

namespace Cysaren.DataModel.ActionControls
{
    public class AssistanceStepNotificationTemplate : AssistanceStep, Jam.Forms.IRequireReturnKey
    {
        #region Constructors

        public AssistanceStepNotificationTemplate()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public override string Title
        {
            get { return Cysaren.ServerSentinel.Properties.Resources._questionActionTestTemplateParametersText_; }
        }

        public override string SubTitle
        {
            get { return Cysaren.ServerSentinel.Properties.Resources._questionActionTestTemplateParametersDescription; }
        }

        /// <summary>
        /// This step is always valid for the Wizard.
        /// </summary>
        public override bool ValidToGoOn
        {
            get
            {
                return true;
            }
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Its Text is filled by the EditObject setter and read back by ApplySettings, so it is the
        /// only place the edited template lives between the two calls.
        /// </summary>
        private global::Jam.Forms.TemplateEngine.VariableTextEditor m_variableContainerToolStrip;

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;
                Cysaren.ServerSentinel.Actions.Action actionClass;
                // These types stay null unless the Tag holds an ActionTestContext; a null
                // sensorClassType later stops the editor text from being set, so the editor keeps
                // whatever it showed before.
                Type sensorClassType = null;
                Type sensorDataType = null;
                Type conditionTypeType = null;
                Type actionType = null;

                if ((actionClass = value as Cysaren.ServerSentinel.Actions.Action) == null)
                    return;

                if (actionClass.Tag is ActionTestContext)
                {
                    var testContext = actionClass.Tag as ActionTestContext;
                    // Hands the test context the shared engine held by TemplateEngineWrapper
                    // before the variable context is built.
                    testContext.TemplateEngine = TemplateEngineWrapper.TemplateEngine;
                    // Both sensor types are read together, so sensorDataType is set whenever
                    // sensorClassType is; the later Replace calls on both names rely on that
                    // pairing.
                    if (testContext.Sensor.IsNotNull())
                    {
                        sensorClassType = testContext.Sensor.GetType();
                        sensorDataType = testContext.Sensor.SensorData.GetType();
                    }
                    actionType = actionClass.GetType();
                    // A missing condition only leaves conditionTypeType null; the variable context
                    // is still created.
                    if(testContext.Condition.IsNotNull())
                    {
                        conditionTypeType = testContext.Condition.GetType();
                    }
                    m_variableContainerToolStrip.TemplateVariableContext = TemplateEngineWrapper.CreateTemplateContext(sensorClassType, sensorDataType, conditionTypeType, actionType, true);
                }

                // An Action that is not an ActionNotification casts to null and returns at the
                // null check below.
                var action = value as ActionNotification;
                // This case is chosen by comparing the action's full type name as text, not by a
                // type check, so it applies only to a type with exactly that name and only when a
                // sensor is known; it returns early so the general substitution below does not
                // also run.
                if(action != null && action.GetType().FullName == "Jam.ServerSentinel.Actions.ActionNotificationOutput" && sensorClassType != null)
                {
                    string template = action.MessageTemplate;
                    // Rewrites the positional placeholders before filling them; the sensor and
                    // sensor data type names are inserted before the " = " text.
                    template = template.Replace("{0} = SensorType", "{" + Cysaren.DataModel.Helper.ProgramHints._SENSOR_TYPE + "} = ");
                    template = template.Replace("{1}", "{" + Cysaren.DataModel.Helper.ProgramHints._SENSOR_DATA + "} = ");
                    // A {0} that was not followed by " = SensorType" is still present at this
                    // point and receives the sensor type name.
                    m_variableContainerToolStrip.Text = template.Replace("{0}", sensorClassType.Name).Replace("{1}", sensorDataType.Name);
                    return;
                }

                if (action == null) 
                    return;

                // For example, "Sensor {0} reported {1}" with a sensor type named CpuSensor and a
                // data type named CpuData becomes "Sensor CpuSensor reported CpuData".
                if (sensorClassType != null)
                {
                    // Positional slot {0} receives the sensor type name and {1} the sensor data
                    // type name; any other brace in the template is kept as it is.
                    m_variableContainerToolStrip.Text = action.MessageTemplate.Replace("{0}", sensorClassType.Name)
                        .Replace("{1}", sensorDataType.Name);
                }
            }
        }

        public event EventHandler KeyEnterRequiredForInput;

        public event EventHandler KeyEnterNoMoreRequired;

        protected void OnKeyEnterRequiredForInput()
        {
            // With no subscribers the event field is null, so nothing is raised.
            if (this.KeyEnterRequiredForInput != null)
            {
                this.KeyEnterRequiredForInput(this, new EventArgs());
            }
        }

        protected void OnKeyEnterNoMoreRequired()
        {
            if (this.KeyEnterNoMoreRequired != null)
            {
                this.KeyEnterNoMoreRequired(this, new EventArgs());
            }
        }

        /// <summary>
        /// Apply all of the Pane's settings
        /// </summary>
        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            var notificationTemplate = pEditObject as ActionNotification;
            if(notificationTemplate == null)
                return;
            // Copies the editor text verbatim, so type names filled in by the EditObject setter
            // are stored in MessageTemplate as plain text.
            notificationTemplate.MessageTemplate = m_variableContainerToolStrip.Text;
        }

        private void VariableTextEditorEnter(object sender, EventArgs e)
        {
            // Wired to the editor's Enter event in InitializeComponent, so subscribers are told
            // each time the multi-line editor gains focus.
            this.OnKeyEnterRequiredForInput();
        }

        private void VariableTextEditorLeave(object sender, EventArgs e)
        {
            // Paired with VariableTextEditorEnter so subscribers learn when the editor has lost
            // focus again.
            this.OnKeyEnterNoMoreRequired();
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepNotificationTemplate));
            this.label1 = new System.Windows.Forms.Label();
            this.m_variableContainerToolStrip = new global::Jam.Forms.TemplateEngine.VariableTextEditor();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_variableContainerToolStrip
            // 
            resources.ApplyResources(this.m_variableContainerToolStrip, "m_variableContainerToolStrip");
            this.m_variableContainerToolStrip.MultiLine = true;
            this.m_variableContainerToolStrip.Name = "m_variableContainerToolStrip";
            this.m_variableContainerToolStrip.Enter += new System.EventHandler(this.VariableTextEditorEnter);
            this.m_variableContainerToolStrip.Leave += new System.EventHandler(this.VariableTextEditorLeave);
            // 
            // AssistanceStepNotificationTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_variableContainerToolStrip);
            this.Name = "AssistanceStepNotificationTemplate";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code

    }
}
