namespace Cysaren.DataModel.Utils
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Application status message
    /// </summary>
    public class ApplicationStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Each constructor fills one concern. The message constructors leave Cursor null; the
        /// cursor constructor leaves Message null. Listeners read only the part that matches their
        /// event.
        /// </summary>
        private readonly string _message;
        private readonly Cursor _cursor;
        /// <summary>
        /// Default to false unless a constructor or initializer sets them.
        /// </summary>
        private bool _gaugeApplyVisibilityChange;
        private bool _gaugeVisible;
        private bool _showMessageInMessageBox;
        private string _messageBoxCaption;

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get
            {
                return _message;
            }
        }

        public Cursor Cursor
        {
            get
            {
                return _cursor;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [gauge apply visibility change].
        /// </summary>
        /// <value><c>true</c> if [gauge apply visibility change]; otherwise, <c>false</c>.</value>
        public bool GaugeApplyVisibilityChange
        {
            // GaugeVisible matters only when this is true; otherwise the gauge keeps its state.
            get { return _gaugeApplyVisibilityChange; }
            set { _gaugeApplyVisibilityChange = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [gauge visible].
        /// </summary>
        /// <value><c>true</c> if [gauge visible]; otherwise, <c>false</c>.</value>
        public bool GaugeVisible
        {
            get { return _gaugeVisible; }
            set { _gaugeVisible = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show message in box].
        /// </summary>
        /// <value><c>true</c> if [show message in box]; otherwise, <c>false</c>.</value>
        public bool ShowMessageInMessageBox
        {
            get { return _showMessageInMessageBox; }
            set { _showMessageInMessageBox = value; }
        }

        /// <summary>
        /// Gets or sets the message box caption.
        /// </summary>
        /// <value>The message box caption.</value>
        public string MessageBoxCaption
        {
            get { return _messageBoxCaption; }
            set { _messageBoxCaption = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationStatusEventArgs"/> class.
        /// </summary>
        /// <param name="pMessage">The message.</param>
        public ApplicationStatusEventArgs(string pMessage)
        {
            _message = pMessage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationStatusEventArgs"/> class.
        /// </summary>
        /// <param name="pMessage">The message.</param>
        /// <param name="pGaugeVisible">if set to <c>true</c> [p gauge visible].</param>
        public ApplicationStatusEventArgs(string pMessage, bool pGaugeVisible)
        {
            // This constructor always applies the gauge change.
            _message = pMessage;
            _gaugeApplyVisibilityChange = true;
            _gaugeVisible = pGaugeVisible;
        }

        /// <summary>
        /// A null cursor is accepted and stored as is.
        /// </summary>
        public ApplicationStatusEventArgs(Cursor pCursor)
        {
            _cursor = pCursor;
        }
    }
}
