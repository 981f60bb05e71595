namespace Cysaren.UI.Windows
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using Jam.Forms;

    /// <summary>
    /// A WPF application of which one instance runs per user. A later start hands its command line
    /// to the running instance, asks it to show its main window and ends with exit code -1 (as the
    /// WinForms programs of the product do); the running instance brings its main window to the front.
    /// </summary>
    public class SingleInstanceApplication : Application
    {
        /// <summary>
        /// The exit code of a later instance that handed over to the running one.
        /// </summary>
        public const int SecondInstanceExitCode = -1;

        /// <summary>
        /// Raised on the UI thread in the running instance with the command line of a later start.
        /// </summary>
        public event EventHandler<EventArgs<string>> NextInstanceStarted;

        /// <summary>
        /// Ends a later instance before anything else starts; in the first instance, listens for
        /// later ones and goes on with the normal startup.
        /// </summary>
        protected override void OnStartup(StartupEventArgs pEventArgs)
        {
            if (!SingleInstance.Init())
            {
                SingleInstance.SendMessage(string.Join(" ", pEventArgs.Args.Select(QuoteArgument)));
                SingleInstance.ShowFirstInstance();
                Environment.Exit(SecondInstanceExitCode);
            }

            // The events come on the listener's thread and are handed to the UI thread.
            SingleInstance.ShowRequested += (pSender, pArgs) => Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(ActivateMainWindow));
            SingleInstance.MessageReceived += (pSender, pArgs) => Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => OnNextInstanceStarted(pArgs.ReferencedObject)));

            base.OnStartup(pEventArgs);
        }

        /// <summary>
        /// Raises <see cref="NextInstanceStarted"/> with the command line of a later start.
        /// </summary>
        protected virtual void OnNextInstanceStarted(string pCommandLine)
        {
            NextInstanceStarted?.Invoke(this, new EventArgs<string>(pCommandLine));
        }

        /// <summary>
        /// Shows the main window (also when it was hidden to the tray or minimized) and brings it to the front.
        /// </summary>
        protected virtual void ActivateMainWindow()
        {
            Window window = MainWindow;
            if (window == null)
            {
                return;
            }

            if (!window.IsVisible)
            {
                window.Show();
            }
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
            // Topmost for a moment lifts the window over the others even when Windows refuses the activation.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }

        private static string QuoteArgument(string pArgument)
        {
            return pArgument.IndexOfAny(new[] { ' ', '\t' }) >= 0 ? "\"" + pArgument + "\"" : pArgument;
        }
    }
}
