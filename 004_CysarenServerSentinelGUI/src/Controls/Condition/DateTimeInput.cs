/*
 * Lets the user enter a duration as a whole number plus a unit (seconds, minutes, hours or days),
 * and passes it to and from callers as a tick count held in a string. The Value getter builds a
 * TimeSpan from the spinner amount and the combo index and returns its Ticks. The Text setter does
 * the reverse: it keeps only the largest nonzero part of the tick count. ValueChanged attaches its
 * handlers to both child controls, so editing either one notifies listeners.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.Controls.Condition
{
    [System.ComponentModel.DesignerCategory("UserControl")]
    public class DateTimeInput : UserControl
    {
        /// <summary>
        /// Only stored and read back through FilterMode, which is hidden from the designer and
        /// property grid so it is never serialized.
        /// </summary>
        private bool _filterMode = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Unit selector filled from TimeSpanUnit; Value and Text depend on its indexes meaning 0
        /// seconds, 1 minutes, 2 hours and 3 days.
        /// </summary>
        private Jam.Forms.EnumComboBox enumComboBoxTime;
        private System.Windows.Forms.NumericUpDown numericUpDownValue;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool FilterMode
        {
            get { return _filterMode; }
            set { _filterMode = value; }
        }

        public event EventHandler SelectedIndexChanged
        {
            add { this.enumComboBoxTime.SelectedIndexChanged += value; }
            remove { this.enumComboBoxTime.SelectedIndexChanged -= value; }
        }

        /// <summary>
        /// Attaches the handler to both the spinner and the unit combo, so a change of amount or of
        /// unit raises it.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                this.numericUpDownValue.ValueChanged += value;
                this.enumComboBoxTime.SelectedIndexChanged += value;
            }
            remove
            {
                this.numericUpDownValue.ValueChanged -= value;
                this.enumComboBoxTime.SelectedIndexChanged -= value;
            }
        }

        public string Value
        {
            get
            {
                // The cast truncates any fraction, so 2.7 becomes 2.
                int value = (int)numericUpDownValue.Value;
                int selectedIndex = enumComboBoxTime.SelectedIndex;
                TimeSpan timeSpan = default(TimeSpan);

                // Any other index, such as -1 when no unit is selected, leaves the zero TimeSpan
                // and the result is "0".
                switch (selectedIndex)
                {
                    case 0:
                        timeSpan = new TimeSpan(0, 0, value);
                        break;
                    case 1:
                        timeSpan = new TimeSpan(0, value, 0);
                        break;
                    case 2:
                        timeSpan = new TimeSpan(value, 0, 0);
                        break;
                    case 3:
                        timeSpan = new TimeSpan(value, 0, 0, 0);
                        break;
                }

                // Example: amount 5 with index 1 is five minutes, returned as "3000000000".
                return timeSpan.Ticks.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string Text
        {
            set
            {
                long lngvalue;
                // Text that does not parse as an integer is ignored, and both controls keep their
                // values.
                bool parsed = Int64.TryParse(value, out lngvalue);
                if (!parsed)
                {
                    return;
                }

                TimeSpan timeSpan = new TimeSpan(lngvalue);

                // Detect the larger viable timespan part
                if (timeSpan.Days != 0)
                {
                    // Days wins even when hours, minutes or seconds are also set, and those
                    // smaller parts are dropped.
                    enumComboBoxTime.SelectedIndex = 3;
                    numericUpDownValue.Value = timeSpan.Days;
                    return;
                }
                else if (timeSpan.Hours != 0)
                {
                    // Example: 90 minutes is 1 hour 30 minutes, so this branch shows 1 with hours
                    // and loses the 30 minutes.
                    enumComboBoxTime.SelectedIndex = 2;
                    numericUpDownValue.Value = timeSpan.Hours;
                    return;
                }
                else if (timeSpan.Minutes != 0)
                {
                    enumComboBoxTime.SelectedIndex = 1;
                    numericUpDownValue.Value = timeSpan.Minutes;
                    return;
                }
                else if (timeSpan.Seconds != 0)
                {
                    // If Seconds is also zero, as with 0 ticks or anything under one second, no
                    // branch runs and the controls keep their earlier values.
                    enumComboBoxTime.SelectedIndex = 0;
                    numericUpDownValue.Value = timeSpan.Seconds;
                    return;
                }
            }
        }

        public DateTimeInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the control to the given container so it is disposed along with it; a null
        /// container throws before the controls are created.
        /// </summary>
        public DateTimeInput(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        private void numericUpDown_Leave(object sender, EventArgs e)
        {
            // When focus leaves an emptied spinner, this sets both its Value and its text to zero
            // so what is shown matches what Value returns.
            if (string.IsNullOrEmpty(this.numericUpDownValue.Text))
            {
                this.numericUpDownValue.Value = decimal.Zero;
                this.numericUpDownValue.Text = "0";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeInput));
            numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            enumComboBoxTime = new Jam.Forms.EnumComboBox();
            ((System.ComponentModel.ISupportInitialize)numericUpDownValue).BeginInit();
            SuspendLayout();
            // 
            // numericUpDownValue
            // 
            resources.ApplyResources(numericUpDownValue, "numericUpDownValue");
            numericUpDownValue.Name = "numericUpDownValue";
            numericUpDownValue.Leave += new System.EventHandler(numericUpDown_Leave);
            // 
            // enumComboBoxTime
            // 
            resources.ApplyResources(enumComboBoxTime, "enumComboBoxTime");
            enumComboBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            enumComboBoxTime.DropDownWidthAutoAdjust = false;
            enumComboBoxTime.EnumType = typeof(Cysaren.ServerSentinel.TimeSpanUnit);
            enumComboBoxTime.FormattingEnabled = true;
            enumComboBoxTime.Name = "enumComboBoxTime";
            enumComboBoxTime.SelectedEnumAsText = null;
            // 
            // DateTimeInput
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(numericUpDownValue);
            Controls.Add(enumComboBoxTime);
            Name = "DateTimeInput";
            ((System.ComponentModel.ISupportInitialize)numericUpDownValue).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
