/*
 * Turns WPF data-binding trace output into a .NET event. The constructor attaches an
 * ObservableTraceListener to the data-binding trace source, and the listener raises Error once for
 * each completed message it receives. Dispose detaches and releases the listener, so each instance
 * should be disposed.
 */
using System;
using System.Diagnostics;

namespace Cysaren.UI.Diagnostics
{
    // ReSharper disable once UnusedMember.Global
    public sealed class BindingErrorListener : IDisposable
    {
        // Private Fields

        private readonly ObservableTraceListener listener;

        // Construction/Destruction

        static BindingErrorListener()
        {
            // needed once to wire into WPF data binding error event

            PresentationTraceSources.Refresh();
        }

        public BindingErrorListener()
        {
            listener = new ObservableTraceListener();
            listener.MessageReceived += Listener_MessageReceived;
            // The level is set on the shared data-binding source, so it also applies to any other
            // listener on that source. Only error-level traces are passed on.
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;
            PresentationTraceSources.DataBindingSource.Listeners.Add(listener);
        }

        // IDisposable Implementation

        public void Dispose()
        {
            PresentationTraceSources.DataBindingSource.Listeners.Remove(listener);
            listener.MessageReceived -= Listener_MessageReceived;
            listener.Dispose();
        }

        // Event Handlers

        private void Listener_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Error != null)
                Error(this, new BindingErrorEventArgs(e.Message));
        }

        // Events

        public event EventHandler<BindingErrorEventArgs> Error;
    }
}
