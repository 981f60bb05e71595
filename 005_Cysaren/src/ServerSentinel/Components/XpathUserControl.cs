using System;
using System.Windows.Forms;
using System.Xml.XPath;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Components
{
    public partial class XpathUserControl : UserControl
    {
        public XpathUserControl()
        {
            InitializeComponent();
            // The negative padding pulls the error icon 16 pixels back over the right edge of the
            // name box. This keeps it inside its cell instead of being covered by the expression
            // column.
            _erHost.SetIconPadding(_name, -16);
        }

        /// <summary>
        /// Gets or sets XPath expression
        /// </summary>
        public string XPathExpression
        {
            get
            {
                return _expression.Text;
            }
            set
            {
                _expression.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets XPath name
        /// </summary>
        public string XPathName
        {
            get
            {
                return _name.Text;
            }
            set
            {
                _name.Text = value;
            }
        }

        /// <summary>
        /// Occurs when <see cref="XPathName"/> changed
        /// </summary>
        public event EventHandler XPathNameTextChange
        {
            // Handlers attach straight to the name box. They fire on every keystroke and also when
            // XPathName is assigned in code.
            add
            {
                _name.TextChanged += value;
            }
            remove
            {
                _name.TextChanged -= value;
            }
        }

        /// <summary>
        /// Empty text counts as correct, so a blank expression shows no error. Only an
        /// XPathException from compiling marks it invalid; any other exception propagates.
        /// </summary>
        private bool XpathExpressionIsCorrect()
        {
            if (_expression.Text.IsNullOrEmpty())
                return true;
            try
            {
                System.Xml.XPath.XPathExpression.Compile(_expression.Text);
            }
            catch (XPathException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets error if name or path of xpath is duplicated in other expression
        /// </summary>
        /// <param name="pDoubled"><value>true</value> if duplicated; otherwise -- <value>false</value></param>
        public void SetErrorDoubledXpathName(bool pDoubled)
        {
            // An empty string clears the icon. The caller decides whether the name is duplicated;
            // this control only displays the result.
            if (pDoubled)
                _erHost.SetError(_name, LangResources.XpathExpressionNameDuplicated);
            else
                _erHost.SetError(_name, string.Empty);
        }

        /// <summary>
        /// Validates the XPath expression whenever its text changes
        /// </summary>
        private void _expression_TextChanged(object sender, System.EventArgs e)
        {
            // The error is cleared explicitly so an icon left from an earlier invalid entry
            // disappears when the box is emptied.
            if (_expression.Text.IsNullOrEmpty())
            {
                _erHost.SetError(_expression, string.Empty);
                return;
            }
            _erHost.SetError(_expression, XpathExpressionIsCorrect() ? string.Empty : LangResources.XpathExpressionInvalide);
        }
    }
}
