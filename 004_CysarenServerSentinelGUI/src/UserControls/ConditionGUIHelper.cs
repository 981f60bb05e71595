/*
 * Builds, fills and reads the value-entry control for a condition on a property. AnalyzeType picks
 * a control from the property's type, attributes and filter mode, and wires the caller's change
 * handler to it. SetValue writes a stored string into that control, and OnTypeControlValueChanged
 * reads it back as a string. The three methods must agree on the string format: date pickers
 * round-trip as tick counts, boolean combos as "True"/"False" and enum combos by enum name. In
 * each method the type checks run in a fixed order and the first match wins.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.Controls.Condition;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public static class ConditionGUIHelper
    {
        #region Methods

        /// <summary>
        /// Returns the control's current value as a string. A control of any type not tested here
        /// yields an empty string, and so does a null control, since no pattern matches null.
        /// </summary>
        public static string OnTypeControlValueChanged(Control pControl)
        {
            if (pControl is BooleanComboBox booleanComboBox) {
                return booleanComboBox.TrueSelected ? "True" : "False";
            }

            if (pControl is EnumComboBox enumComboBox) {
                var value = enumComboBox.SelectedEnum;
                // An enum combo with nothing selected yields an empty string rather than null.
                return value != null ? value.ToString() : string.Empty;
            }
            
            if (pControl is DateTimePicker dateTimePicker) {
                var value = dateTimePicker.Value.Date;
                // Only the date is kept, so the string is the tick count of that day's midnight.
                // SetValue parses this same number back.
                return value.Ticks.ToString(CultureInfo.CurrentCulture);
            }
            
            if (pControl is DateTimeInput dateTimeInput) {
                return dateTimeInput.Value;
            }
            
            if (pControl is NumberTextBox numberTextBox) {
                return numberTextBox.Text;
            }
            
            if (pControl is TextBox textBox) {
                return textBox.Text;
            }
            
            if (pControl is SizeFormattingInput sizeFormattingInput) {
                return sizeFormattingInput.Value;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Writes a stored string into a control made by AnalyzeType. A control of any other type
        /// is left untouched. pPropertyType is only consulted for a plain TextBox.
        /// </summary>
        public static void SetValue(string pNewValue, Control pControl, Type pPropertyType)
        {
            if (pControl is BooleanComboBox booleanComboBox) {
                booleanComboBox.SelectedEnumAsText = pNewValue;
                return;
            }
            
            if (pControl is EnumComboBox enumComboBox) {
                enumComboBox.SelectedEnumAsText = pNewValue;
                return;
            }
            
            if (pControl is DateTimeInput dateTimeInput) {
                dateTimeInput.Text = pNewValue;
                return;
            }
            
            if (pControl is SizeFormattingInput sizeFormattingInput) {
                sizeFormattingInput.Text = pNewValue;
                return;
            }
            
            if (pControl is DateTimePicker dateTimePicker) {
                try {
                    // Text that is not a whole number leaves the picker unchanged.
                    if (Int64.TryParse(pNewValue, out var ticks)) {
                        
                        // A tick count of exactly 1 is read as "today", not as a literal instant.
                        if (ticks == 1) {
                            dateTimePicker.Value = DateTime.Today;
                            
                            return;
                        }

                        var newDate = new DateTime(ticks);
                        
                        var minimum = dateTimePicker.MinDate;
                        
                        // A date on or before MinDate, or on or after MaxDate, is dropped without
                        // logging, and the picker keeps its previous value. The bounds themselves
                        // are also rejected.
                        if (minimum.CompareTo(newDate) >= 0) {
                            
                            return;
                        }
                        
                        var maximum = dateTimePicker.MaxDate;
                        
                        if (maximum.CompareTo(newDate) <= 0) {
                            
                            return;
                        }
                        
                        dateTimePicker.Value = newDate;
                    }
                } catch (FormatException exception) {
                    Logger.Error(exception.Message);
                }
                
                return;
            }
            
            if (pControl is NumberTextBox numberTextBox) {
                numberTextBox.Text = pNewValue;
                return;
            }
            
            if (pControl is TextBox textBox) {
                // With a null property type the text box keeps its current text.
                if (pPropertyType != null) {
                    textBox.Text = pNewValue;
                }

                return;
            }
        }

        /// <summary>
        /// Creates the input control for the selected property and hooks pTypeControlValueChanged
        /// to the event that signals a change. It returns null for the IsEmpty and IsNotEmpty
        /// operators, because those conditions take no value.
        /// </summary>
        public static Control AnalyzeType(Type pSelectedPropertyType, ConditionRelation pCondition, EventHandler pTypeControlValueChanged, PropertyInfo pSelectedPropertyInfo, bool pFilterMode)
        {
            var type = pSelectedPropertyType;
            
            Control control = null;
            
            var condition = pCondition;
            
            if (condition != null) {
                if (condition.Operator == ConditionOperator.IsEmpty || condition.Operator == ConditionOperator.IsNotEmpty) {
                    return control;
                }
            }
            
            // Nullable<T> is unwrapped so that, for example, int? gets the same control as int.
            if (type.IsGenericType) {
                if (type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                    type = type.GetGenericArguments()[0];
                }
            }

            // A DualPropertyAttribute overrides every type-based choice and yields a free-text
            // box. pSelectedPropertyInfo must not be null here, because GetCustomAttribute throws
            // on a null member.
            var dualPropertyAttribute = pSelectedPropertyInfo.GetCustomAttribute<DualPropertyAttribute>();
            
            if (dualPropertyAttribute != null) {
                var dualTextBox = new TextBox();
                
                dualTextBox.TextChanged += pTypeControlValueChanged;
                
                control = dualTextBox;

                return control;
            }
            
            if (typeof(Enum).IsAssignableFrom(type)) {
                var enumComboBox = new EnumComboBox();
                
                // DropDownList stops the user from typing a value that is not in the list.
                enumComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                
                enumComboBox.EnumType = type;
                
                enumComboBox.SelectedIndexChanged += pTypeControlValueChanged;
                
                control = enumComboBox;

                return control;
            }
            
            if (typeof(bool).IsAssignableFrom(type)) {
                var booleanComboBox = new BooleanComboBox();
                
                booleanComboBox.SelectedIndexChanged += pTypeControlValueChanged;
                
                control = booleanComboBox;

                return control;
            }
            
            if (typeof(DateTime).IsAssignableFrom(type)) {
                // In filter mode a DateTime gets a short-format picker, whose values
                // OnTypeControlValueChanged reads as day-level ticks. Otherwise it gets a
                // DateTimeInput.
                if (pFilterMode) {
                    var dateTimePicker = new DateTimePicker();
                    
                    dateTimePicker.Format = DateTimePickerFormat.Short;
                    
                    dateTimePicker.ValueChanged += pTypeControlValueChanged;
                    
                    control = dateTimePicker;

                    return control;
                }

                var dateTimeInput = new DateTimeInput();
                
                dateTimeInput.ValueChanged += pTypeControlValueChanged;
                
                control = dateTimeInput;

                return control;
            }
            
            // Custom controls are tried after the enum, bool and DateTime cases but before the
            // numeric and text fallbacks. A null result means no custom control applies.
            control = NtuControlCondition.AddCustomControl(pSelectedPropertyInfo, pTypeControlValueChanged, pFilterMode);

            if (control != null) {
                return control;
            }

            if (type.IsNumeric()) {
                var numberTextBox = new NumberTextBox();
                
                numberTextBox.TextChanged += pTypeControlValueChanged;
                
                // Only int and long enable negative input. Other numeric types keep the
                // NumberTextBox's default input type.
                if (type == typeof(int) || type == typeof(long)) {
                    numberTextBox.InputType = NumberInputTypes.Negative;
                }

                control = numberTextBox;
            } else {
                var textBox = new TextBox();
                
                textBox.TextChanged += pTypeControlValueChanged;
                
                control = textBox;
            }
            
            return control;
        }
        #endregion Methods

        /// <summary>
        /// Receives the FormatException messages caught while SetValue parses date text.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ConditionGUIHelper));
    }
}
