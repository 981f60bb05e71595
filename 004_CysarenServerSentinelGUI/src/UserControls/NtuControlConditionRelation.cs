/*
 * A user control for editing a relation condition: the user picks a comparison operator in the
 * combo box and enters a comparison value in a control built for the selected property's type.
 * AnalyzeType sets the operator filter from that type and swaps the value control in the panel.
 * The value control's change callback writes its text into the condition's Value. Changes reported
 * by the condition flow back through OnConditionPropertyChanged into the combo and the value
 * control. The flags SuppresControlEvents, SuppressConditionPropertyChanged and Initializing make
 * handlers return early while the control or the condition is being set up or updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.UserControls;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
    public partial class NtuControlConditionRelation : NtuControlCondition
    {
        #region Member variables

        #endregion //  Member variables

        #region Constructors

        /// <summary>
        /// The tooltip is created inside InitializeComponent, so its title can only be set after
        /// that call.
        /// </summary>
        public NtuControlConditionRelation()
        {
            //
            // This call is required by the designer.
            //
            InitializeComponent();

            //
            // Set ToolTips initial properties.
            //
            tooltip.ToolTipTitle = Resources.ConditionTypeTooltipTitle;
        }

        /// <summary>
        /// The cast uses 'as', so a condition of any other type leaves ConditionToEdit null. While
        /// it is assigned, SuppresControlEvents makes UpdateStateOfControls return at once.
        /// </summary>
        public NtuControlConditionRelation(Condition pCondition)
            : this()
        {
            SuppresControlEvents = true;
            this.ConditionToEdit = pCondition as ConditionRelation;
            SuppresControlEvents = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Hides the base property to give a typed view. The getter's hard cast throws if the base
        /// property holds a condition that is not a ConditionRelation.
        /// </summary>
        public new ConditionRelation ConditionToEdit
        {
            get
            {
                return (ConditionRelation)base.ConditionToEdit;
            }
            set
            {
                // Unsubscribes from the old condition first, so that only the condition now being
                // edited calls ConditionPropertyChanged.
                if (base.ConditionToEdit != null)
                {
                    base.ConditionToEdit.PropertyChangedEvents -= ConditionPropertyChanged;
                    base.ConditionToEdit = null;
                }

                base.ConditionToEdit = value;

                if (base.ConditionToEdit != null)
                {
                    base.ConditionToEdit.PropertyChangedEvents += ConditionPropertyChanged;
                }
            }
        }

        #endregion //  Properties

        #region Methods

        /// <summary>
        /// The order matters: the operator filter is chosen first, then the old value control is
        /// removed, then a new one is built for the selected property type.
        /// </summary>
        protected override void AnalyzeType(Type pDataType)
        {
            base.AnalyzeType(pDataType);

            //
            // Update user defined types.
            //
            UpdateUserDefinedTypes();

            panelForValueControl.SuspendLayout();

            if (panelForValueControl.Controls.Contains(m_CurrentPropertyCtrl))
            {
                // Only Control instance in this panel is for selection of value type.
                panelForValueControl.Controls.Remove(m_CurrentPropertyCtrl);
            }

            // With no property type the panel stays empty, and the options button keeps whatever
            // visibility it already had.
            if (SelectedPropertyType == null)
            {
                // No valid property selected, abort.
                panelForValueControl.ResumeLayout(true);
                return;
            }

            //
            // Remove all events of the current condition.
            //
            ConditionToEdit.RemoveAllEvents();

            // The helper builds the value control and hooks m_ctrlValue_ValueChanged to it. It may
            // return no control, which is checked below.
            m_CurrentPropertyCtrl = ConditionGUIHelper.AnalyzeType(SelectedPropertyType, ConditionToEdit, m_ctrlValue_ValueChanged, SelectedPropertyInfo, false);

            // For properties marked with DualPropertyAttribute that use a NumberTextBox, input
            // validation is on only for the four Times_ operators. The same check runs again in
            // OnComparisonTypeChanged, so changing the operator updates it without rebuilding the
            // control.
            DualPropertyAttribute attDualProp = SelectedPropertyInfo.GetCustomAttribute<DualPropertyAttribute>();
            if (attDualProp != null)
            {
                if (m_CurrentPropertyCtrl is NumberTextBox ctrlNumber)
                {
                    if (
                           ConditionToEdit.Operator == ConditionOperator.Times_LT
                        || ConditionToEdit.Operator == ConditionOperator.Times_LE
                        || ConditionToEdit.Operator == ConditionOperator.Times_GT
                        || ConditionToEdit.Operator == ConditionOperator.Times_GE
                        )
                    {
                        ctrlNumber.ValidateInput = true;
                    }
                    else
                    {
                        ctrlNumber.ValidateInput = false;
                    }
                }
            }

            if (m_CurrentPropertyCtrl != default(Control))
            {
                m_CurrentPropertyCtrl.Dock = DockStyle.Fill;
                tooltip.SetToolTip(m_CurrentPropertyCtrl, Resources.ConditionRelationValueTooltip);
                panelForValueControl.Controls.Add(m_CurrentPropertyCtrl);
            }

            // Shown whenever a property type exists, even if no value control was created.
            ConditionOptionsButton.Visible = true;

            panelForValueControl.ResumeLayout(true);
        }

        /// <summary>
        /// For a numeric property type, a key that RegexHelper does not treat as numeric is
        /// suppressed. For example, pressing a letter key in an int property enters nothing.
        /// </summary>
        private void m_ctrlValue_KeyDown(object sender, KeyEventArgs e)
        {
            //
            // Filter number keys, disallow non-number keys for numeric properties.
            //
            bool isNumeric = SelectedPropertyInfo.PropertyType.IsNumeric();
            if (isNumeric && !RegexHelper.IsKeyNumeric(e.KeyCode))
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Chooses the combo's operator filter from the selected property. Every path through the
        /// loop body returns or breaks, so the loop runs at most once. If SelectedPropertyType is
        /// null, the body never runs and the filter is left unchanged.
        /// </summary>
        private void UpdateUserDefinedTypes()
        {
            Type dataType = SelectedPropertyType;

            while (dataType != default(Type))
            {
                //
                // If the data type is nullable, we convert to the 'underlying' data type.
                //
                if (dataType.IsGenericType)
                {
                    // Unwraps a Nullable so that, for example, int? is treated as int and gets the
                    // Numeric filter. Other generic types, such as List<int>, are left as they
                    // are.
                    if (Nullable.GetUnderlyingType(dataType) != null)
                    {
                        dataType = dataType.GetGenericArguments()[0];
                    }
                }

                //
                // Properties with a dual property attribute get their own operator filter.
                //
                DualPropertyAttribute attDualProp = SelectedPropertyInfo.GetCustomAttribute<DualPropertyAttribute>();
                // The attribute takes precedence over the property's type, so a dual property
                // always gets NumericMultiple.
                if (attDualProp != default(DualPropertyAttribute))
                {
                    comboComparison.ConditionFilter = ConditionFilter.NumericMultiple;
                    return;
                }

                //
                // Check if the property is a string or a sensor check message.
                //
                if (typeof(string).IsAssignableFrom(dataType) || typeof(Cysaren.DataModel.Sensors.SensorCheckExceptionMessage).IsAssignableFrom(dataType))
                {
                    comboComparison.ConditionFilter = ConditionFilter.Simple;
                    return;
                }

                if (typeof(DateTime).IsAssignableFrom(dataType))
                {
                    comboComparison.ConditionFilter = ConditionFilter.DateTime;
                    return;
                }

                // Enums and booleans share the Boolean filter.
                if (typeof(Enum).IsAssignableFrom(dataType) || typeof(Boolean).IsAssignableFrom(dataType))
                {
                    comboComparison.ConditionFilter = ConditionFilter.Boolean;
                    return;
                }

                if (dataType.IsNumeric())
                {
                    comboComparison.ConditionFilter = ConditionFilter.Numeric;
                    return;
                }

                //
                // Fallback for all other data types.
                //
                comboComparison.ConditionFilter = ConditionFilter.None;
                break;
            }
        }

        /// <summary>
        /// Pushes the stored string value into the current value control, formatted for the
        /// selected property type.
        /// </summary>
        private void SetValue(string pValue)
        {
            ConditionGUIHelper.SetValue(pValue, m_CurrentPropertyCtrl, SelectedPropertyType);
        }

        /// <summary>
        /// AnalyzeType has to run before SetValue so that the value goes into the newly built
        /// control rather than the one it replaces.
        /// </summary>
        protected override void UpdateStateOfControls()
        {
            bool initializing = SuppresControlEvents;

            if (initializing)
            {
                return;
            }

            base.UpdateStateOfControls();

            AnalyzeType(SelectedPropertyType);
            comboComparison.SelectedEnum = ConditionToEdit.Operator;
            SetValue(ConditionToEdit.Value);
        }

        /// <summary>
        /// The method returns without doing anything when suppressed, when no window handle exists
        /// yet, or when it is called from another thread. In that last case the change is dropped,
        /// not marshalled to the UI thread.
        /// </summary>
        protected override void OnConditionPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            if (SuppressConditionPropertyChanged)
            {
                return;
            }

            if (!this.IsHandleCreated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                return;
            }

            // The flag stays raised while the combo and the value control are synced from the
            // condition, so nested condition notifications return at the first check.
            SuppressConditionPropertyChanged = true;

            base.OnConditionPropertyChanged(pSender, pArgs);

            switch (pArgs.PropertyName)
            {
                case "Operator":
                    {
                        comboComparison.SelectedEnum = ConditionToEdit.Operator;
                        break;
                    }

                case "Value":
                    {
                        SetValue(ConditionToEdit.Value);
                        break;
                    }

                // Changes to AssociatedActions or to any other property need no update in this
                // control.
                case "AssociatedActions":
                    {
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            SuppressConditionPropertyChanged = false;
        }

        /// <summary>
        /// Does nothing when no condition is being edited. Otherwise it converts the value
        /// control's state to text through the helper and stores it as the condition's Value.
        /// </summary>
        private void m_ctrlValue_ValueChanged(Object pSender, EventArgs pArgs)
        {
            ConditionRelation c = ConditionToEdit;

            if (c == null)
            {
                return;
            }

            string text = ConditionGUIHelper.OnTypeControlValueChanged(m_CurrentPropertyCtrl);
            //
            // write to target variable
            //
            ConditionToEdit.Value = text;
        }

        /// <summary>
        /// UpdateStateOfControls calls AnalyzeType again with SelectedPropertyType unless
        /// SuppresControlEvents is set.
        /// </summary>
        public void CreateCondition()
        {
            AnalyzeType(Datatype);
            UpdateStateOfControls();
        }

        /// <summary>
        /// After the value control is rebuilt for the newly selected property, the value callback
        /// runs at once. This rewrites the condition's Value from the fresh control instead of
        /// keeping text entered for the previous property.
        /// </summary>
        protected override void OnPropertyNameSelectedIndexChanged(Object pSender, EventArgs pArgs)
        {
            bool initializing = Initializing;

            if (initializing)
            {
                return;
            }

            AnalyzeType(base.Datatype);

            m_ctrlValue_ValueChanged(this, new EventArgs());

            base.OnPropertyNameSelectedIndexChanged(pSender, pArgs);
        }

        private void OnComparisonTypeChanged(Object pSender, EventArgs pArgs)
        {
            bool initializing = Initializing;

            if (initializing)
            {
                return;
            }

            var c = ConditionToEdit;
            if (c != null)
            {
                // The operator is written while suppressed, so the condition's notification does
                // not set the combo selection again.
                SuppressConditionPropertyChanged = true;

                ConditionToEdit.Operator = (ConditionOperator)comboComparison.SelectedEnum;

                SuppressConditionPropertyChanged = false;

                // The value control is rebuilt only when none exists or when a Boolean_ equality
                // operator was chosen. For other operators the existing control is kept.
                if (m_CurrentPropertyCtrl == default(Control)
                    || ConditionToEdit.Operator == ConditionOperator.Boolean_Equals
                    || ConditionToEdit.Operator == ConditionOperator.Boolean_NotEquals)
                {
                    AnalyzeType(SelectedPropertyType);
                }
            }

            OnSelectedComparisonTypeChanged();

            DualPropertyAttribute attDualProp = SelectedPropertyInfo.GetCustomAttribute<DualPropertyAttribute>();
            if (attDualProp != default(DualPropertyAttribute))
            {
                if (m_CurrentPropertyCtrl is NumberTextBox ctrlNumber)
                {
                    if (
                           ConditionToEdit.Operator == ConditionOperator.Times_LT
                        || ConditionToEdit.Operator == ConditionOperator.Times_LE
                        || ConditionToEdit.Operator == ConditionOperator.Times_GT
                        || ConditionToEdit.Operator == ConditionOperator.Times_GE
                        )
                    {
                        ctrlNumber.ValidateInput = true;
                    }
                    else
                    {
                        ctrlNumber.ValidateInput = false;
                    }
                }
            }
        }

        #endregion //  Methods
    }
}
