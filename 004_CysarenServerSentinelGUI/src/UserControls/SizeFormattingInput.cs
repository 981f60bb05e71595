/*
 * A Windows Forms control for entering a size as a number plus a unit picked from a combo box,
 * with each unit step one factor of 1024. Setting Text splits a whole count into the largest exact
 * power-of-1024 multiple and fills both child controls. Reading Value multiplies the number back
 * up by the selected unit index. Both events are forwarded to the child controls' own events.
 */
namespace Cysaren.ServerSentinel.GUI.UserControls
{
    using Jam.Forms;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SizeFormattingInput : UserControl
    {
        private bool _filterMode;
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private EnumComboBox enumComboBoxSize;
        private NumberTextBox numberTextBox;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool FilterMode
        {
            get => 
                this._filterMode;
            set => 
                this._filterMode = value;
        }

        public SizeFormattingInput()
        {
            this.InitializeComponent();
        }

        public SizeFormattingInput(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        public event EventHandler SelectedIndexChanged
        {
            add
            {
                this.enumComboBoxSize.SelectedIndexChanged += value;
            }
            remove
            {
                this.enumComboBoxSize.SelectedIndexChanged -= value;
            }
        }

        /// <summary>
        /// The same handler is attached to both the number box and the unit list, so a subscriber
        /// hears either edit; removal detaches it from both.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                this.numberTextBox.TextChanged += value;
                this.enumComboBoxSize.SelectedIndexChanged += value;
            }
            remove
            {
                this.numberTextBox.TextChanged -= value;
                this.enumComboBoxSize.SelectedIndexChanged -= value;
            }
        }

        /// <summary>
        /// Example: "3145728" divides evenly by 1024 twice, so the box shows 3 and index 2 is
        /// selected. Text that does not parse as a long leaves both controls untouched.
        /// </summary>
        public string Text
        {
            set
            {
                long result = 0L;
                if (long.TryParse(value, out result))
                {
                    int num = 0;
                    // The zero check is needed because 0 % 1024 is always 0, which would never end
                    // the loop; zero is shown as 0 at index 0.
                    while ((result % 0x400L == 0L) && (result != 0L))
                    {
                        result /= 0x400L;
                        num++;
                    }
                    this.numberTextBox.Text = result.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    this.enumComboBoxSize.SelectedIndex = num;
                }
            }
        }

        /// <summary>
        /// This reverses Text: 3 at index 2 gives 3 × 1024 × 1024 = 3145728. An unparsable number
        /// box yields an empty string.
        /// </summary>
        public string Value
        {
            get
            {
                double result = 0.0;
                if (double.TryParse(this.numberTextBox.Text, out result))
                {
                    int selectedIndex = this.enumComboBoxSize.SelectedIndex;
                    // Index 0 returns the parsed number unscaled.
                    if (selectedIndex == 0)
                    {
                        return result.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    }
                    int num2 = 0;
                    while (num2 < this.enumComboBoxSize.SelectedIndex)
                    {
                        result *= 1024.0;
                        num2++;
                    }
                    return result.ToString(System.Globalization.CultureInfo.CurrentCulture);
                }
                return string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base dispose runs after the owned components are disposed.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SizeFormattingInput));
            this.textBox1 = new TextBox();
            this.enumComboBoxSize = new EnumComboBox();
            this.numberTextBox = new NumberTextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // enumComboBoxSize
            // 
            resources.ApplyResources(this.enumComboBoxSize, "enumComboBoxSize");
            this.enumComboBoxSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.enumComboBoxSize.EnumType = typeof(SizeUnit);
            this.enumComboBoxSize.FormattingEnabled = true;
            this.enumComboBoxSize.Items.AddRange(new object[] {
                resources.GetString("enumComboBoxSize.Items"),
                resources.GetString("enumComboBoxSize.Items1"),
                resources.GetString("enumComboBoxSize.Items2"),
                resources.GetString("enumComboBoxSize.Items3"),
                resources.GetString("enumComboBoxSize.Items4")});
            this.enumComboBoxSize.Name = "enumComboBoxSize";
            this.enumComboBoxSize.SelectedEnumAsText = null;
            // 
            // numberTextBox
            // 
            this.numberTextBox.InputType = NumberInputTypes.Integer;
            resources.ApplyResources(this.numberTextBox, "numberTextBox");
            this.numberTextBox.Name = "numberTextBox";
            this.numberTextBox.ValidateInput = true;
            // 
            // SizeFormattingInput
            // 
            this.Controls.Add(this.numberTextBox);
            this.Controls.Add(this.enumComboBoxSize);
            this.Name = "SizeFormattingInput";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
