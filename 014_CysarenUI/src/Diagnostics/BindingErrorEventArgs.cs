/*
 * Carries a single binding error message from BindingErrorListener to the subscribers of its Error
 * event.
 */
using System;

namespace Cysaren.UI.Diagnostics
{
    // ReSharper disable once UnusedMember.Global
    public class BindingErrorEventArgs : EventArgs
    {
        // Properties

        public string Error { get; private set; }

        // Construction/Destruction

        public BindingErrorEventArgs(string pError)
        {
            Error = pError;
        }
    }
}
