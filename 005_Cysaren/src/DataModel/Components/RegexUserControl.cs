/*
 * A fixed-height WinForms control with a name box and a pattern box that edit one
 * HttpSensorRegularExpression. Reading UsedRegex builds that object from the boxes once and caches
 * it, and assigning it copies its values into the boxes. Leaving either box writes both texts into
 * the object. Each pattern edit is test-compiled and flagged through the ErrorProvider.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Components
{
    /// <summary>
    /// Provides a 2 TextBox control for retrieving, managing, validating and modifying HttpSensorRegularExpression Instances
    /// </summary>
    public class RegexUserControl : UserControl
    {
        /// <summary>
        /// Regular Expression Backing Member
        /// </summary>
        private HttpSensorRegularExpression _regex;

        /// <summary>
        /// Regex used to filter key presses
        /// </summary>
        private Regex _specialCharRegex;

        /// <summary>
        /// Component Designer
        /// </summary>
        private IContainer _components;

        /// <summary>
        /// RegualrExpression Textbox Compontent-designer Member.
        /// </summary>
        private TextBox _textRegEx;

        /// <summary>
        /// TextBox Compontent-designer Member
        /// </summary>
        private TextBox _textBox;

        /// <summary>
        /// Layout Compontent-designer Member
        /// </summary>
        private TableLayoutPanel _layout;

        /// <summary>
        /// validation control
        /// </summary>
        private ErrorProvider _error;

        /// <summary>
        /// Regex Instance to be used by the UserControl
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HttpSensorRegularExpression UsedRegex
        {
            get
            {
                // With nothing assigned, the first read creates and caches the instance from the
                // current box texts, so later reads return that same object.
                return _regex ?? ( _regex = new HttpSensorRegularExpression
                {
                    Name = _textBox.Text,
                    RegularExpression = _textRegEx.Text
                });
            }
            set
            {
                _regex = value;

                // Reads through the getter, so assigning null makes it build a fresh instance from
                // the unchanged boxes.
                _textBox.Text = UsedRegex.Name;

                _textRegEx.Text = UsedRegex.RegularExpression;
            }
        }

        private bool ValidateRegexPattern()
        {
            bool success;

            try
            {
                // Matching an empty string forces the pattern to be parsed; a malformed pattern
                // such as "(" throws, so nothing is written to the object.
                Regex.IsMatch(string.Empty, _textRegEx.Text);
                UsedRegex.Name = _textBox.Text;
                UsedRegex.RegularExpression = _textRegEx.Text;
                success = true;
            }
            catch (ArgumentException)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// is control filled out correctly?
        /// </summary>
        /// <returns>bool</returns>
        public bool IsValid()
        {
            // Both boxes are checked before compiling, so an empty pattern is rejected here rather
            // than accepted as a valid empty regex.
            if (string.IsNullOrEmpty(_textBox.Text))
                return false;

            if (string.IsNullOrEmpty(_textRegEx.Text))
                return false;

            return ValidateRegexPattern();
        }

        /// <summary>
        /// Clears all Assigned Property Values
        /// </summary>
        public void Clear()
        {
            // Emptying the pattern box fires TextChanged, which only clears the error mark, so the
            // cached object keeps its old values.
            _textBox.Text = string.Empty;
            _textRegEx.Text = string.Empty;
        }

        /// <summary>
        /// Default CTOR
        /// </summary>
        public RegexUserControl()
        {
            InitializeComponent();
        }

        private void Update_TextBox(object sender, EventArgs e)
        {
            // Copies both texts without compiling the pattern; only the TextChanged path tests it.
            UsedRegex.Name = _textBox.Text;
            UsedRegex.RegularExpression = _textRegEx.Text;
        }

        private void Check_Key_Press(object sender, KeyPressEventArgs e)
        {
            // Only word characters, '|', '>' and '<' pass; any other key is marked handled and
            // discarded.
            _specialCharRegex = new Regex(@"[\w|\>|\<]+");

            if (!_specialCharRegex.IsMatch(e.KeyChar.ToString(CultureInfo.InvariantCulture)))
                e.Handled = true;
        }

        private void _textRegEx_TextChanged(object sender, EventArgs e)
        {
            // An empty box clears the mark instead of flagging it; a valid pattern also updates
            // the object during the check.
            if (string.IsNullOrEmpty(_textRegEx.Text) || ValidateRegexPattern())
                _error.Clear();
            else
                _error.SetError(_textRegEx, "Invalid Regular Expression");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
                _components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _components = new Container();

            this._textRegEx = new System.Windows.Forms.TextBox();
            this._textBox = new System.Windows.Forms.TextBox();
            this._layout = new System.Windows.Forms.TableLayoutPanel();
            this._layout.SuspendLayout();
            this.SuspendLayout();
            this._error = new System.Windows.Forms.ErrorProvider(this._components);
            ((System.ComponentModel.ISupportInitialize)(this._error)).BeginInit();
            // 
            // _layout
            // 
            this._layout.ColumnCount = 3;
            this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._layout.Controls.Add(this._textRegEx, 1, 0);
            this._layout.Controls.Add(this._textBox, 0, 0);
            this._layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._layout.Location = new System.Drawing.Point(0, 0);
            this._layout.Name = "_layout";
            this._layout.RowCount = 1;
            this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._layout.Size = new System.Drawing.Size(346, 22);
            this._layout.TabIndex = 20;
            // 
            // _error
            // 
            this._error.ContainerControl = this;
            // 
            // _textRegEx
            // 
            this._textRegEx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._textRegEx.Location = new System.Drawing.Point(116, 1);
            this._textRegEx.Margin = new System.Windows.Forms.Padding(1);
            this._textRegEx.Name = "_textRegEx";
            this._textRegEx.Size = new System.Drawing.Size(212, 20);
            this._textRegEx.TabIndex = 19;
            this._textRegEx.TextChanged += new System.EventHandler(this._textRegEx_TextChanged);
            this._textRegEx.Leave += new System.EventHandler(this.Update_TextBox);
            // 
            // _textBox
            // 
            this._textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._textBox.Location = new System.Drawing.Point(1, 1);
            this._textBox.Margin = new System.Windows.Forms.Padding(1);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(113, 20);
            this._textBox.TabIndex = 18;
            this._textBox.Leave += new System.EventHandler(this.Update_TextBox);
            // 
            // RegexUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layout);
            this.MaximumSize = new System.Drawing.Size(0, 22);
            this.MinimumSize = new System.Drawing.Size(0, 22);
            this.Name = "RegexUserControl";
            this.Size = new System.Drawing.Size(346, 22);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Key_Press);
            this._layout.ResumeLayout(false);
            this._layout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._error)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
