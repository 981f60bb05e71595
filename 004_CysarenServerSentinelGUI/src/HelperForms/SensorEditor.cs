namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Cysaren.ExtensionMethods;
    using Cysaren.DataModel;
    using Cysaren.DataModel.Attributes;
    using Cysaren.DataModel.CodeGeneration;
    using Cysaren.DataModel.Sensors;
    using Cysaren.ServerSentinel.GUI.Properties;
    using Cysaren.ServerSentinel.Actions;
    using Cysaren.ServerSentinel.Conditions;
    using Cysaren.ServerSentinel.Configuration;
    using Cysaren.ServerSentinel.GUI.UserControls;
    using Cysaren.ServerSentinel.Sensors;
    using Jam.Utils;
    using Action = Cysaren.ServerSentinel.Actions.Action;

    /// <summary>
    /// Form containing a user control for editing <see cref="Sensor"/>s.
    /// </summary>
    public class SensorEditor : Form
    {
        /// <summary>
        /// Local view of sensor being edited.
        /// </summary>
        private Sensor m_sensor;

        /// <summary>
        /// Result of the initial splitter adjustment by any type of DPI, DPF or system font size (default is false).
        /// </summary>
        private bool m_adjusted;

        /// <summary>
        /// Accumulated scale factor that has been applied to this <see cref="Form"/>.
        /// </summary>
        private SizeF m_sizingScale = new SizeF(1, 1);

        /// <summary>
        /// Singleton instance of <see cref="SensorEditor"/> control.
        /// </summary>
        private static SensorEditor m_instance;

        /// <summary>
        /// Cached instance of framework entity PropertyChangedEventHandler.
        /// </summary>
        private PropertyChangedEventHandler m_sensorPropertyChangedEventHandler;

        /// <summary>
        /// Flag whether an action has been deleted while the editor was shown.
        /// </summary>
        private bool m_deletedAction;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// User control for editing a single <see cref="Sensor"/>.
        /// </summary>
        private UserControlSensorEditor userControlSensorEditor;

        /// <summary>
        /// OK button.
        /// </summary>
        private System.Windows.Forms.Button ButtonOk;

        /// <summary>
        /// Cancel button.
        /// </summary>
        private System.Windows.Forms.Button ButtonCancel;

        /// <summary>
        /// Control to accelerate generation of <see cref="Rule"/>s associated with <see cref="Action"/>s.
        /// </summary>
        private NtuConditionQuickEdit ntuConditionQuickEdit;

        /// <summary>
        /// Container for splitting <see cref="UserControlSensorEditor"/> and <see cref="NtuConditionQuickEdit"/>  in <see cref="SensorEditor"/>.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer;

        /// <summary>
        /// The component provider for Help.
        /// Hooks display name and TAB control name of the control being edited.
        /// </summary>
        private SentinelHelpProvider helpProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorEditor"/> class.
        /// </summary>
        public SensorEditor()
        {
            this.InitializeComponent();
            // Keeps the sensor editor panel at least 270 pixels wide when the splitter is dragged
            // or the form is resized.
            this.splitContainer.Panel1MinSize = 270;
            this.Icon = ApplicationSettings.ApplicationIcon;
        }

        /// <summary>
        /// Gets or sets <see cref="Sensor"/> to be edited.
        /// </summary>
        public Sensor Sensor
        {
            get
            {
                return this.m_sensor;
            }

            set
            {
                // The sub controls are handed the new sensor before the null check, so assigning
                // null also clears them; the caption keeps its last text in that case.
                this.m_sensor = value;
                this.userControlSensorEditor.Sensor = this.m_sensor;
                this.ntuConditionQuickEdit.Sensor = this.m_sensor;

                if (this.m_sensor is null)
                {
                    return;
                }

                this.BuildCaption();
            }
        }

        /// <summary>
        /// Gets singleton instance of <see cref="SensorEditor"/>.
        /// </summary>
        public static SensorEditor Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SensorEditor();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Checks a value for a property of <see cref="SensorData"/> against its limits.
        /// The limits are taken from the <see cref="ValidationAttribute"/> of the property if given, otherwise from the MinValue and MaxValue fields of the property type.
        /// </summary>
        /// <param name="propertyInfo">Property whose value is checked.</param>
        /// <param name="propertyValue">Value to check.</param>
        /// <returns>A message which needs to be displayed to an user, or null if the value is valid.</returns>
        private static string CheckPropertyValue(PropertyInfo propertyInfo, object propertyValue)
        {
            double minValue = 0;
            double maxValue = 0;

            // An empty value is reported as missing before any limit is read, so the parse below
            // never sees an empty string.
            if (string.IsNullOrEmpty(propertyValue.ToString()))
            {
                return "- " + string.Format(CultureInfo.CurrentCulture, Resources.ValidationNoValueTemplate, propertyInfo.Name);
            }

            ValidationAttribute validationAttribute = propertyInfo.GetCustomAttribute<ValidationAttribute>();

            minValue = 0;
            // Without a ValidationAttribute, or without a Minimum in it, the lower limit falls
            // back to the static MinValue field of the property type.
            if (validationAttribute is null ||
               (string.IsNullOrEmpty(validationAttribute.Minimum)))
            {
                // For a property type with no public static MinValue field, InvokeMember throws
                // instead of returning null.
                object minValueObject = propertyInfo.PropertyType.InvokeMember("MinValue", BindingFlags.GetField, null, null, null, CultureInfo.CurrentCulture);
                try
                {
                    if (minValueObject != null)
                    {
                        // A MinValue outside the double range makes the parse overflow, which maps
                        // to double.MinValue. A type such as int gives -2147483648 here.
                        minValue = double.Parse(minValueObject.ToString(), CultureInfo.CurrentCulture);
                    }
                }
                catch (OverflowException)
                {
                    minValue = double.MinValue;
                }
            }
            else
            {
                // The Minimum text of the attribute is parsed with the current culture, so it has
                // to be written in that culture's number format.
                minValue = double.Parse(validationAttribute.Minimum, CultureInfo.CurrentCulture);
            }

            // Same fallback as for the minimum, using the MaxValue field of the property type or
            // double.MaxValue on overflow.
            if (validationAttribute is null ||
               (string.IsNullOrEmpty(validationAttribute.Maximum)))
            {
                object maxValueObject = propertyInfo.PropertyType.InvokeMember("MaxValue", BindingFlags.GetField, null, null, null, CultureInfo.CurrentCulture);
                try
                {
                    if (maxValueObject != null)
                    {
                        maxValue = double.Parse(maxValueObject.ToString(), CultureInfo.CurrentCulture);
                    }
                }
                catch (OverflowException)
                {
                    maxValue = double.MaxValue;
                }
            }
            else
            {
                maxValue = double.Parse(validationAttribute.Maximum, CultureInfo.CurrentCulture);
            }

            // Both limits are inclusive: a value equal to the minimum or to the maximum passes. A
            // value that is not a number in the current culture throws here and is not reported as
            // a message.
            double dPropertyValue = double.Parse(propertyValue.ToString(), CultureInfo.CurrentCulture);

            if (dPropertyValue < minValue)
            {
                return "- " + string.Format(CultureInfo.CurrentCulture, Resources.ValidationIncorrectMinimumValueTemplate, propertyInfo.Name, minValue);
            }

            if (dPropertyValue > maxValue)
            {
                return "- " + string.Format(CultureInfo.CurrentCulture, Resources.ValidationIncorrectMaximumValueTemplate, propertyInfo.Name, maxValue);
            }

            return null;
        }

        protected PropertyChangedEventHandler SensorPropertyChangedEventHandler
        {
            get
            {
                // The delegate is created once and cached, so subscribing and unsubscribing use
                // the same instance.
                return this.m_sensorPropertyChangedEventHandler ?? (this.m_sensorPropertyChangedEventHandler = this.OnSensorPropertyChanged);
            }
        }

        public bool DeletedAction
        {
            get => this.m_deletedAction;
            private set => this.m_deletedAction = value;
        }

        public void DeleteAction(Action pAction)
        {
            foreach (Condition condition in this.Sensor.Rules)
            {
                IList<Action> associatedActions = condition.AssociatedActions;

                // ToList copies the matches first, because removing items from the list while
                // enumerating it would throw. Actions are matched by Id, not by reference, so
                // every copy of the action is removed from every condition.
                foreach (Action action in associatedActions.Where(a => a.Id == pAction.Id).ToList())
                {
                    associatedActions.Remove(action);
                }
            }

            // Set even when no condition referenced the action. It is reset each time the form
            // becomes visible.
            this.DeletedAction = true;
        }

        /// <summary>
        /// Builds a caption line consisting of the sensor name and its comment.
        /// The caption is rendered using a template from the resource file, with or without the comment.
        /// </summary>
        private void BuildCaption()
        {
            string comment = null;

            if (this.Sensor.CommentAsString != null)
            {
                // Carriage returns become '/' and line feeds become spaces, so a multi-line
                // comment fits on the single title line. A CRLF pair therefore shows as "/ ".
                comment = this.Sensor.CommentAsString.Replace('\r', '/').Replace('\n', ' ');
            }

            // Picks the template without the comment when there is no comment string or the
            // Information is empty. The comment value is passed to string.Format in both cases.
            string captionTemplate = (this.Sensor.CommentAsString is null || this.Sensor.Information.Length == 0) ? Resources.FormTitlePropertiesTemplateNoComment : Resources.FormTitlePropertiesTemplate;

            this.Text = string.Format(CultureInfo.CurrentCulture, captionTemplate, this.Sensor.Name, comment);
        }

        /// <summary>
        /// Applies scale factor to the dimensions of the control.
        /// </summary>
        /// <param name="pScaleFactor">the scaleFactor to be applied.</param>
        /// <param name="pSpecifiedBound">mask for scaling.</param>
        protected override void ScaleControl(SizeF pScaleFactor, BoundsSpecified pSpecifiedBound)
        {
            // Scale factors multiply across repeated ScaleControl calls. For example, 1.25
            // followed by 1.2 gives 1.5, which AdjustSplitter later applies to the splitter.
            this.m_sizingScale = new  SizeF(this.m_sizingScale.Width * pScaleFactor.Width, this.m_sizingScale.Height * pScaleFactor.Height);

            // Runs after the scale is recorded, so the splitter adjustment sees every factor
            // applied so far.
            base.ScaleControl(pScaleFactor, pSpecifiedBound);
        }

        /// <summary>
        /// Deregisters event handler for this form and all sub components (e.g. user controls).
        /// </summary>
        public void SensorOperationStop()
        {
            Sensor tmpSensor = this.Sensor;

            if (tmpSensor != null)
            {
                // Runs before the handlers are removed, while the sensor is still the one the
                // editor started.
                this.Sensor.EditorDestruct();
                this.Sensor.AfterCheck -= this.SensorAfterCheckHandler;
                this.Sensor.BeforeCondition -= this.SensorBeforeConditionHandler;
            }
        }

        /// <summary>
        /// Registers event handler for this form and all sub components (e.g. user controls).
        /// </summary>
        public void SensorOperationStart()
        {
            Sensor tmpSensor = this.Sensor;

            // Skips registration when the sensor's lifetime is already initialized, so repeated
            // showing of the form does not add the handlers a second time.
            if (tmpSensor != null && !this.Sensor.LifetimeInitialized)
            {
                this.Sensor.EditorInitialize();
                this.Sensor.AfterCheck += this.SensorAfterCheckHandler;
                this.Sensor.BeforeCondition += this.SensorBeforeConditionHandler;
            }
        }

        /// <summary>
        /// Scales the splitter distance of the given container by the accumulated scale factor of the form.
        /// </summary>
        /// <param name="pSplitContainer">whose orientation defines the splitter layout</param>
        private void AdjustSplitter(SplitContainer pSplitContainer)
        {
            Orientation orientation = pSplitContainer.Orientation;

            // A vertical splitter moves along the width, so the width factor is used; otherwise
            // the height factor is used.
            float scale = orientation == Orientation.Vertical ? this.m_sizingScale.Width : this.m_sizingScale.Height;

            if (pSplitContainer.FixedPanel == FixedPanel.Panel1)
            {
                // With Panel1 fixed, the distance is scaled only on the first showing. The
                // singleton form is reused, and scaling on every showing would enlarge it
                // repeatedly. For example, a distance of 300 at a scale of 1.25 becomes 375.
                if (!this.m_adjusted)
                {
                    pSplitContainer.SplitterDistance = (int)Math.Round(pSplitContainer.SplitterDistance * scale);
                }

                this.m_adjusted = true;
                return;
            }

            if (pSplitContainer.FixedPanel == FixedPanel.Panel2)
            {
                // With Panel2 fixed, the splitter moves by the growth of Panel2 so that Panel2
                // keeps its scaled size. For example, 200 at a scale of 1.5 gives 300, so the
                // distance shrinks by 100.
                int w1 = orientation == Orientation.Vertical ? pSplitContainer.Panel2.ClientSize.Width : pSplitContainer.Panel2.ClientSize.Height;
                int w2 = (int)(w1 * scale);

                pSplitContainer.SplitterDistance -= w2 - w1;
            }
        }

        public void RecreateRulesView()
        {
            this.ntuConditionQuickEdit.RecreateConditionModel();
        }

        /// <summary>
        /// Updates the caption of the form according to changes of the underlying <see cref="Sensor"/>.
        /// </summary>
        /// <param name="sender">sender object of the event.</param>
        /// <param name="e">event argument containing a property name that might be rendered on a user interface.</param>
        private void OnSensorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the name and description affect the caption; all other property changes are
            // ignored.
            switch (e.PropertyName)
            {
                case "Name":
                case "Description":
                    this.BuildCaption();
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Manages the method to be called when the OK button is clicked.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnOk(object sender, EventArgs e)
        {
            StringCollectionEx errorMessages = this.CheckBeforeSave();

            // Any validation message keeps the dialog open with no DialogResult set; the user must
            // correct the input or cancel.
            if (errorMessages != null && errorMessages.Count > 0)
            {
                string message = Resources.ValidationHeaderMessage;

                message += Environment.NewLine;
                message += Environment.NewLine;

                // Chooses the singular or the plural introduction depending on the number of
                // distinct messages.
                if (errorMessages.Count == 1)
                {
                    message += Resources.ValidationMessageSingularMessage;
                }
                else
                {
                    message += Resources.ValidationMessageMultipleMessage;
                }

                message += Environment.NewLine;
                message += errorMessages.ToString(Environment.NewLine);
                message += Environment.NewLine;

                MessageBox.Show(message, Resources.ValidationMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void SensorAfterCheckHandler(object sender, CheckEventArgs e)
        {
            // Checks run while the editor is open are not persisted as results.
            e.PersistResult = false;
        }

        private void SensorBeforeConditionHandler(object sender, ConditionEventArgs e)
        {
            // Conditions are processed only when the sensor's lifetime operation is Manual.
            e.ProcessConditions = this.Sensor.LifetimeOperation == LifetimeOperation.Manual;
        }

        /// <summary>
        /// Manages the method to be called when the Cancel button is clicked.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Manages the method to be called when the form becomes visible or invisible.
        /// When shown, the sensor data is prepared, the status message is set and the sensor operation is started.
        /// When hidden, the status message is cleared and the sensor operation is stopped.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                // Hiding clears the status line and unhooks the sensor, so a hidden singleton no
                // longer reacts to sensor checks.
                DataModel.Utils.ApplicationStatus.Instance.Message = null;
                this.SensorOperationStop();
            }
            else
            {
                // A new SensorData instance is generated each time the form is shown; when
                // generation returns null, the existing instance is kept.
                SensorData sensorData = CodeGenerator.CreateSensorDataInstance(this.Sensor);
                if (sensorData != null)
                {
                    this.Sensor.SensorData = sensorData;
                }

                string message = Resources.FormTitlePropertiesTemplateNoComment;
                string comment = null;

                // Unlike BuildCaption, this checks the comment's own length to decide whether to
                // use the template with a comment.
                if (this.Sensor.CommentAsString != null && this.Sensor.CommentAsString.Length > 0)
                {
                    message = Resources.FormTitlePropertiesTemplate;
                    comment = this.Sensor.CommentAsString.Replace('\r', '/').Replace('\n', ' ');
                }

                DataModel.Utils.ApplicationStatus.Instance.SetMessage(message, this.Sensor.Name, comment);

                // The flag covers only the current showing of the form.
                this.DeletedAction = false;
                this.SensorOperationStart();
            }
        }

        /// <summary>
        /// Manages the method to be called when the <see cref="UserControlSensorEditor"/> requires the Enter key for input.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnSensorEditorValueInput(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Manages the method to be called when the <see cref="UserControlSensorEditor"/> no longer requires the Enter key for input.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnSensorEditorValueLock(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Manages the method to be called before the form is closed.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Stops a running test before the form closes, whether it was closed by OK, Cancel or
            // Escape.
            this.userControlSensorEditor.AbortTest();
        }

        /// <summary>
        /// Manages the method to be called when a key is pressed.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            System.Windows.Forms.Keys key = e.KeyData;

            // KeyPreview is true, so Escape reaches the form even when a child control has focus.
            if (key == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Validates the conditions of <see cref="Sensor"/> before saving.
        /// Numeric values of sensor data conditions are checked against their limits, and every sensor data condition needs at least one associated action.
        /// </summary>
        private StringCollectionEx CheckBeforeSave()
        {
            StringCollectionEx messages = new StringCollectionEx();

            // Duplicate messages are dropped. For example, several conditions without an action
            // give one "no action" line.
            messages.AllowDuplicates = false;

            foreach (Condition condition in this.Sensor.Rules)
            {
                ConditionRelation relation = condition as ConditionRelation;

                // Conditions that are not sensor data conditions are skipped entirely, including
                // the check for an associated action.
                if (!(condition is ConditionSensorData conditionSensorData))
                {
                    continue;
                }

                // The property is looked up by name on the current SensorData, so that data must
                // be set, as it is when the form is shown. An unknown name skips the limit check.
                PropertyInfo propertyInfo = this.Sensor.SensorData.GetType().GetProperty(conditionSensorData.PropertyName);

                if (propertyInfo != null && propertyInfo.PropertyType.IsNumeric())
                {
                    // IsSet and IsNotSet compare no value, so no limits are checked for them.
                    if (relation != null && relation.Operator != ConditionOperator.IsNotSet && relation.Operator != ConditionOperator.IsSet)
                    {
                        string message = SensorEditor.CheckPropertyValue(propertyInfo, conditionSensorData.Value);
                        if (!string.IsNullOrEmpty(message))
                        {
                            messages.Add(message);
                        }
                    }
                }

                // Every sensor data condition needs at least one associated action, whether or not
                // it is numeric.
                if (condition.AssociatedActions.Count == 0)
                {
                    messages.Add("- " + Resources.ValidationMsgNoActionSpecified);
                }
            }

            return messages;
        }

        /// <summary>
        /// Assures that the the splitter distribution of the form is balanced after resizing.
        /// </summary>
        /// <param name="sender">The object sending the data.</param>
        /// <param name="e">Event argument associated with the event.</param>
        private void OnShown(object sender, EventArgs e)
        {
            this.AdjustSplitter(this.splitContainer);
            // Brings the dialog to the front after the splitter has been adjusted.
            this.Activate();
        }

        /// <summary>
        /// Releases the resources used by the Form.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to releases only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorEditor));

            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.userControlSensorEditor = new UserControlSensorEditor();
            this.ntuConditionQuickEdit = new NtuConditionQuickEdit();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();

            this.helpProvider = new SentinelHelpProvider();

            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();

            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.helpProvider.SetHelpNavigator(this.splitContainer, System.Windows.Forms.HelpNavigator.Topic);
            this.splitContainer.Name = "splitContainer";

            this.splitContainer.Panel1.Controls.Add(this.userControlSensorEditor);
            this.helpProvider.SetHelpNavigator(this.splitContainer.Panel1, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider.SetShowHelp(this.splitContainer.Panel1, true);

            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            this.splitContainer.Panel2.Controls.Add(this.ntuConditionQuickEdit);
            this.splitContainer.Panel2.Controls.Add(this.ButtonCancel);
            this.splitContainer.Panel2.Controls.Add(this.ButtonOk);
            this.helpProvider.SetHelpNavigator(this.splitContainer.Panel2, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider.SetShowHelp(this.splitContainer.Panel2, true);

            this.helpProvider.SetShowHelp(this.splitContainer, true);

            resources.ApplyResources(this.userControlSensorEditor, "userControlSensorEditor");
            this.userControlSensorEditor.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.helpProvider.SetHelpKeyword(this.userControlSensorEditor, "SensorEditor.html");
            this.helpProvider.SetHelpNavigator(this.userControlSensorEditor, System.Windows.Forms.HelpNavigator.Topic);
            this.userControlSensorEditor.Name = "userControlSensorEditor";
            this.userControlSensorEditor.Sensor = null;
            this.helpProvider.SetShowHelp(this.userControlSensorEditor, true);
            this.userControlSensorEditor.KeyEnterRequiredForInput += new System.EventHandler(this.OnSensorEditorValueInput);
            this.userControlSensorEditor.KeyEnterNoMoreRequired += new System.EventHandler(this.OnSensorEditorValueLock);

            resources.ApplyResources(this.ntuConditionQuickEdit, "ntuConditionQuickEdit");
            this.helpProvider.SetHelpKeyword(this.ntuConditionQuickEdit, "Quickstart_DefiningCondition.html");
            this.helpProvider.SetHelpNavigator(this.ntuConditionQuickEdit, System.Windows.Forms.HelpNavigator.Topic);
            this.ntuConditionQuickEdit.Name = "ntuConditionQuickEdit";
            this.ntuConditionQuickEdit.Sensor = null;
            this.helpProvider.SetShowHelp(this.ntuConditionQuickEdit, true);

            resources.ApplyResources(this.ButtonCancel, "buttonCancel");
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpNavigator(this.ButtonCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.ButtonCancel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.cancelHS;
            this.ButtonCancel.Name = "buttonCancel";
            this.helpProvider.SetShowHelp(this.ButtonCancel, true);
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.OnCancel);

            resources.ApplyResources(this.ButtonOk, "buttonOk");
            this.helpProvider.SetHelpNavigator(this.ButtonOk, System.Windows.Forms.HelpNavigator.Topic);
            this.ButtonOk.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.Save;
            this.ButtonOk.Name = "buttonOk";
            this.helpProvider.SetShowHelp(this.ButtonOk, true);
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new EventHandler(this.OnOk);

            this.helpProvider.HelpNamespace = "..\\..\\Help\\EN\\ServerSentinel.chm";

            this.AcceptButton = this.ButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.Controls.Add(this.splitContainer);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.KeyPreview = true;
            this.Name = "SensorEditor";
            this.helpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Shown += new System.EventHandler(this.OnShown);
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);

            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
