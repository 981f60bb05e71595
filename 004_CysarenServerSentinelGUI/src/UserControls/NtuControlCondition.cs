using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Sensors;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    /// <summary>
    /// Base of the rows of <see cref="NtuModelConditions"/>: one condition on a property of the sensor data.
    /// The row shows the property to test, buttons to open the condition's options and to move or delete the
    /// row, and below it one <see cref="NtuControlCreateAction"/> per action the condition runs. Derived rows
    /// (<see cref="NtuControlConditionRelation"/>) add the comparison and the value.
    /// </summary>
    public class NtuControlCondition : UserControl, ISupportInitialize
    {
        #region Member variables

        private ConditionSensorData m_ConditionToEdit;

        private Type m_Datatype;

        private readonly List<NtuControlCreateAction> m_ActionControlList = new List<NtuControlCreateAction>();

        private readonly Panel panelHeader;

        private readonly ComboBox comboPropertyName;

        private readonly Button buttonUp;

        private readonly Button buttonDown;

        private readonly Button buttonDelete;

        private readonly Panel panelActions;

        /// <summary>
        /// Opens the options of the condition (how often its actions run).
        /// </summary>
        protected readonly Button ConditionOptionsButton;

        #endregion //  Member variables

        #region Constructors

        public NtuControlCondition()
        {
            SuspendLayout();

            comboPropertyName = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, DisplayMember = "Text" };
            comboPropertyName.SelectedIndexChanged += (pSender, pArgs) => OnPropertyNameSelectedIndexChanged(pSender, pArgs);

            ConditionOptionsButton = new Button { Text = "...", Width = 28, Dock = DockStyle.Right, Visible = false };
            ConditionOptionsButton.Click += ConditionOptionsButton_Click;
            buttonUp = new Button { Text = "\u25B2", Width = 28, Dock = DockStyle.Right };
            buttonUp.Click += (pSender, pArgs) => MovedUpCondition?.Invoke(this, EventArgs.Empty);
            buttonDown = new Button { Text = "\u25BC", Width = 28, Dock = DockStyle.Right };
            buttonDown.Click += (pSender, pArgs) => MovedDownCondition?.Invoke(this, EventArgs.Empty);
            buttonDelete = new Button { Text = "X", Width = 28, Dock = DockStyle.Right };
            buttonDelete.Click += (pSender, pArgs) => ClickedDeleteCondition?.Invoke(this, EventArgs.Empty);

            panelHeader = new Panel { Dock = DockStyle.Top, Height = 26 };
            panelHeader.Controls.Add(comboPropertyName);
            panelHeader.Controls.Add(ConditionOptionsButton);
            panelHeader.Controls.Add(buttonUp);
            panelHeader.Controls.Add(buttonDown);
            panelHeader.Controls.Add(buttonDelete);

            panelActions = new Panel { Dock = DockStyle.Bottom, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(20, 0, 0, 0) };

            Controls.Add(panelActions);
            Controls.Add(panelHeader);

            ResumeLayout(false);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised when the user asks to delete this condition.
        /// </summary>
        public event EventHandler ClickedDeleteCondition;

        /// <summary>
        /// Raised when the user moves this condition down.
        /// </summary>
        public event EventHandler MovedDownCondition;

        /// <summary>
        /// Raised when the user moves this condition up.
        /// </summary>
        public event EventHandler MovedUpCondition;

        #endregion Events

        #region Properties

        /// <summary>
        /// The condition this row edits.
        /// </summary>
        public ConditionSensorData ConditionToEdit
        {
            get { return m_ConditionToEdit; }
            set { m_ConditionToEdit = value; }
        }

        /// <summary>
        /// The sensor-data type whose properties the condition can test.
        /// </summary>
        public Type Datatype
        {
            get { return m_Datatype; }
            set
            {
                m_Datatype = value;
                FillPropertyNames();
            }
        }

        /// <summary>
        /// The sensor the condition belongs to; handed to the action editor.
        /// </summary>
        public Sensor SensorContext { get; set; }

        /// <summary>
        /// The rows of the condition's actions, top to bottom.
        /// </summary>
        public IEnumerable<NtuControlCreateAction> ActionControlList
        {
            get { return m_ActionControlList; }
        }

        /// <summary>
        /// True between <see cref="BeginInit"/> and <see cref="EndInit"/>.
        /// </summary>
        protected bool Initializing { get; private set; }

        /// <summary>
        /// True while the condition is being assigned; the controls are not updated meanwhile.
        /// </summary>
        protected bool SuppresControlEvents { get; set; }

        /// <summary>
        /// True while this row itself writes to the condition, so its change notifications are not fed back.
        /// </summary>
        protected bool SuppressConditionPropertyChanged { get; set; }

        /// <summary>
        /// The property selected in the property list, or null.
        /// </summary>
        protected PropertyInfo SelectedPropertyInfo
        {
            get { return (comboPropertyName.SelectedItem as PropertyItem)?.Property; }
        }

        /// <summary>
        /// The type of the selected property, or null.
        /// </summary>
        protected Type SelectedPropertyType
        {
            get { return SelectedPropertyInfo?.PropertyType; }
        }

        #endregion //  Properties

        #region Methods

        /// <summary>
        /// Makes the input control of a property that needs a special one (sizes get a value with a unit), or null.
        /// </summary>
        public static Control AddCustomControl(PropertyInfo pPropertyInfo, EventHandler pValueChanged, bool pFilterMode)
        {
            if (pPropertyInfo == null)
                return null;

            var converter = pPropertyInfo.GetCustomAttribute<TypeConverterAttribute>();
            if (converter != null && converter.ConverterTypeName.StartsWith(typeof(Cysaren.ServerSentinel.Converter.ByteUnitConverter).FullName + ",", StringComparison.Ordinal))
            {
                var sizeInput = new SizeFormattingInput();
                sizeInput.FilterMode = pFilterMode;
                sizeInput.ValueChanged += pValueChanged;
                return sizeInput;
            }

            return null;
        }

        /// <summary>
        /// Selects the condition's property in the list of the sensor-data type's properties, unless a property is
        /// selected already (the user's choice, which the derived rows analyse before it is written to the condition).
        /// The derived rows pass the type they analyse: the sensor-data type or the selected property's type.
        /// </summary>
        protected virtual void AnalyzeType(Type pDataType)
        {
            if (ConditionToEdit == null)
                return;

            if (comboPropertyName.SelectedItem == null)
            {
                bool initializing = Initializing;
                Initializing = true;
                comboPropertyName.SelectedItem = comboPropertyName.Items.OfType<PropertyItem>().FirstOrDefault(x => x.Property.Name == ConditionToEdit.PropertyName);
                Initializing = initializing;
            }
        }

        /// <summary>
        /// Shows the state of the condition in the controls.
        /// </summary>
        protected virtual void UpdateStateOfControls()
        {
            AnalyzeType(m_Datatype);
        }

        /// <summary>
        /// Called when a property of the edited condition changed.
        /// </summary>
        protected virtual void OnConditionPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            if (pArgs.PropertyName == "AssociatedActions" && ConditionToEdit != null)
                RecreateActionList(ConditionToEdit.AssociatedActions);
        }

        /// <summary>
        /// Handler for the condition's PropertyChangedEvents.
        /// </summary>
        protected void ConditionPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            OnConditionPropertyChanged(pSender, pArgs);
        }

        /// <summary>
        /// Writes the selected property to the condition.
        /// </summary>
        protected virtual void OnPropertyNameSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            if (Initializing || ConditionToEdit == null || SelectedPropertyInfo == null)
                return;

            SuppressConditionPropertyChanged = true;
            ConditionToEdit.PropertyName = SelectedPropertyInfo.Name;
            SuppressConditionPropertyChanged = false;
        }

        /// <summary>
        /// Called after the comparison was changed; the options button is offered once a comparison is chosen.
        /// </summary>
        protected virtual void OnSelectedComparisonTypeChanged()
        {
            ConditionOptionsButton.Visible = SelectedPropertyInfo != null;
        }

        /// <summary>
        /// Rebuilds the action rows: one per action, and an empty one to add another.
        /// </summary>
        public void RecreateActionList(IList<Action> pActions)
        {
            panelActions.SuspendLayout();
            foreach (var actionControl in m_ActionControlList)
            {
                panelActions.Controls.Remove(actionControl);
                actionControl.Dispose();
            }
            m_ActionControlList.Clear();

            if (pActions != null)
            {
                foreach (var action in pActions.ToList())
                    AddActionControl(action);
            }
            AddActionControl(null);

            panelActions.ResumeLayout(true);
        }

        /// <summary>
        /// Adds an empty action row at the end.
        /// </summary>
        public void AddNewActionControl()
        {
            AddActionControl(null);
        }

        /// <summary>
        /// Removes an action row and its action from the condition; the last row stays.
        /// </summary>
        public void RemoveActionControl(NtuControlCreateAction pActionControl)
        {
            if (pActionControl == null || !m_ActionControlList.Contains(pActionControl))
                return;

            if (ConditionToEdit != null && pActionControl.SelectedAction != null)
                ConditionToEdit.AssociatedActions.Remove(pActionControl.SelectedAction);

            if (m_ActionControlList.Count == 1)
            {
                RecreateActionList(ConditionToEdit?.AssociatedActions);
                return;
            }

            m_ActionControlList.Remove(pActionControl);
            panelActions.Controls.Remove(pActionControl);
            pActionControl.Dispose();
            UpdateActionButtons();
        }

        private void AddActionControl(Action pAction)
        {
            var actionControl = new NtuControlCreateAction(this) { Dock = DockStyle.Top };
            // SelectedAction raises ActionChanged and throws when nothing is subscribed: an empty handler is
            // attached first, so building the rows does not write the list back while it is read.
            if (pAction != null)
            {
                actionControl.ActionChanged += (pSender, pArgs) => { };
                actionControl.SelectedAction = pAction;
            }
            actionControl.ActionChanged += (pSender, pArgs) => ActionControl_ActionChanged();

            m_ActionControlList.Add(actionControl);
            panelActions.Controls.Add(actionControl);
            // Dock.Top puts the last added control on top; moving it to the front keeps the rows in list order.
            actionControl.BringToFront();
            UpdateActionButtons();
        }

        private void ActionControl_ActionChanged()
        {
            if (ConditionToEdit == null)
                return;

            // The list is refilled from the rows in their order, skipping empty rows.
            ConditionToEdit.AssociatedActions.Clear();
            foreach (var actionControl in m_ActionControlList)
            {
                if (actionControl.SelectedAction != null)
                    ConditionToEdit.AssociatedActions.Add(actionControl.SelectedAction);
            }
        }

        private void UpdateActionButtons()
        {
            for (int i = 0; i < m_ActionControlList.Count; i++)
                m_ActionControlList[i].EnableButtons(m_ActionControlList.Count > 1, i == m_ActionControlList.Count - 1);
        }

        private void FillPropertyNames()
        {
            bool initializing = Initializing;
            Initializing = true;
            comboPropertyName.Items.Clear();
            if (m_Datatype != null)
            {
                // Offered are the properties shown everywhere and those meant for conditions only.
                var properties = m_Datatype.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                           .Where(x => x.CanRead && x.GetIndexParameters().Length == 0)
                                           .Where(x => VisibilityAttribute.CheckForVisibility(x, Visibility.Always) || VisibilityAttribute.CheckForVisibility(x, Visibility.ConditionOnly))
                                           .Select(x => new PropertyItem(x))
                                           .OrderBy(x => x.Text, StringComparer.CurrentCulture);
                foreach (var item in properties)
                    comboPropertyName.Items.Add(item);
            }
            Initializing = initializing;
        }

        private void ConditionOptionsButton_Click(object pSender, EventArgs pArgs)
        {
            if (ConditionToEdit == null)
                return;

            using (var form = new Form())
            using (var edit = new UserControlConditionEdit { Dock = DockStyle.Fill })
            {
                var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                panelButtons.Controls.Add(buttonOk);
                panelButtons.Controls.Add(buttonCancel);

                form.Text = ConditionToEdit.Name;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new Size(Math.Max(edit.Width, 300), edit.Height + panelButtons.Height);
                form.Controls.Add(edit);
                form.Controls.Add(panelButtons);
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                edit.Condition = ConditionToEdit;
                if (form.ShowDialog(this) == DialogResult.OK)
                    ConditionToEdit.ConsecutiveMatches = edit.ConsecutiveMatches;
            }
        }

        #endregion //  Methods

        #region ISupportInitialize

        public void BeginInit()
        {
            Initializing = true;
        }

        public void EndInit()
        {
            Initializing = false;
        }

        #endregion ISupportInitialize

        #region Nested types

        /// <summary>
        /// An entry of the property list: the property and its display name.
        /// </summary>
        private sealed class PropertyItem
        {
            public PropertyItem(PropertyInfo pProperty)
            {
                Property = pProperty;
                Text = pProperty.GetDisplayName();
            }

            public PropertyInfo Property { get; }

            public string Text { get; }

            public override string ToString()
            {
                return Text;
            }
        }

        #endregion Nested types
    }
}
