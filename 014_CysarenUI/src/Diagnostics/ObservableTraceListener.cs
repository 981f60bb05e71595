/*
 * Collects text written to this trace listener and raises MessageReceived with the whole
 * accumulated text each time WriteLine ends a message.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace Cysaren.UI.Diagnostics
{
    public sealed class ObservableTraceListener : TraceListener
    {
        // Private Fields

        private readonly StringBuilder message = new StringBuilder();

        // Base Class Overrides

        public override void Write(string pMessage)
        {
            message.Append(pMessage);
        }

        public override void WriteLine(string pMessage)
        {
            message.Append(pMessage);
            if (MessageReceived != null)
                MessageReceived(this, new MessageEventArgs(message.ToString()));
            // The buffer is cleared even when nobody is subscribed, so text never carries over
            // into the next message.
            message.Clear();
        }

        // Events

        public event EventHandler<MessageEventArgs> MessageReceived;
    }
}
