using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Jam.Forms;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// APplication's state (Singleton)
    /// </summary>
    public class ApplicationStatus : IDisposable
    {
        /// <summary>
        /// Created lazily on the first read of Instance and kept for the life of the process.
        /// </summary>
        private static ApplicationStatus _instance;

        /// <summary>
        /// Backing delegates for the three events; SetMessage, CursorSet and ShowBalloonTip raise
        /// them.
        /// </summary>
        private EventHandler<ApplicationStatusEventArgs> _updateUserInterfaceHandler;
        private EventHandler<ApplicationStatusEventArgs> _updateUserCursorHandler;
        private EventHandler<ApplicationStatusEventArgs> _showBalloonTipHandler;
        /// <summary>
        /// Holds a prepared dialog between ShowReminderDialog and InitializationFinished; null when
        /// nothing is pending.
        /// </summary>
        private RemindMeLater _reminder;

        private bool _exited;
        private bool _isDisposed;

        /// <summary>
        /// Singleton pattern
        /// </summary>
        public static ApplicationStatus Instance
        {
            // The constructor is private, so this getter is the only way to obtain an instance.
            get { return _instance ?? (_instance = new ApplicationStatus()); }
        }

        /// <summary>
        /// Occurs when [message changed]
        /// </summary>
        public event EventHandler<ApplicationStatusEventArgs> MessageChanged
        {
            // Lock-free add: build a new list from a snapshot and publish it only if no other
            // thread replaced the field meanwhile; otherwise retry with the fresh value.
            add
            {
                EventHandler<ApplicationStatusEventArgs> original;
                EventHandler<ApplicationStatusEventArgs> newHandler;
                do
                {
                    original = _updateUserInterfaceHandler;
                    newHandler = (EventHandler<ApplicationStatusEventArgs>) Delegate.Combine(original, value);
                } while (original != Interlocked.CompareExchange(ref _updateUserInterfaceHandler, newHandler, original));
            }

            // Same retry loop; removing a handler that was never added leaves the list unchanged.
            remove
            {
                EventHandler<ApplicationStatusEventArgs> original;
                EventHandler<ApplicationStatusEventArgs> newHandler;
                do
                {
                    original = _updateUserInterfaceHandler;
                    newHandler = (EventHandler<ApplicationStatusEventArgs>) Delegate.Remove(original, value);
                } while (original != Interlocked.CompareExchange(ref _updateUserInterfaceHandler, newHandler, original));
            }
        }

        /// <summary>
        /// Occurs when [host cursor changed]
        /// </summary>
        public event EventHandler<ApplicationStatusEventArgs> CursorChanged
        {
            // Same compare-and-swap pattern as MessageChanged, on the cursor delegate.
            add
            {
                EventHandler<ApplicationStatusEventArgs> original;
                EventHandler<ApplicationStatusEventArgs> newHandler;
                do
                {
                    original = _updateUserCursorHandler;
                    newHandler = (EventHandler<ApplicationStatusEventArgs>) Delegate.Combine(original, value);
                } while (original != Interlocked.CompareExchange(ref _updateUserCursorHandler, newHandler, original));
            }

            remove
            {
                EventHandler<ApplicationStatusEventArgs> original;
                EventHandler<ApplicationStatusEventArgs> newHandler;
                do
                {
                    original = _updateUserCursorHandler;
                    newHandler = (EventHandler<ApplicationStatusEventArgs>) Delegate.Remove(original, value);
                } while (original != Interlocked.CompareExchange(ref _updateUserCursorHandler, newHandler, original));
            }
        }

        /// <summary>
        /// Occurs when [balloon tip message]
        /// </summary>
        public event EventHandler<ApplicationStatusEventArgs> BalloonTipMessage
        {
            // Same compare-and-swap pattern as MessageChanged, on the balloon tip delegate.
            add
            {
                EventHandler<ApplicationStatusEventArgs> original;
                EventHandler<ApplicationStatusEventArgs> newHandler;
                do
                {
                    original = _showBalloonTipHandler;
                    newHandler = (EventHandler<ApplicationStatusEventArgs>) Delegate.Combine(original, value);
                } while (original != Interlocked.CompareExchange(ref _showBalloonTipHandler, newHandler, original));
            }

            remove
            {
                EventHandler<ApplicationStatusEventArgs> original;
                EventHandler<ApplicationStatusEventArgs> newHandler;
                do
                {
                    original = _showBalloonTipHandler;
                    newHandler = (EventHandler<ApplicationStatusEventArgs>) Delegate.Remove(original, value);
                } while (original != Interlocked.CompareExchange(ref _showBalloonTipHandler, newHandler, original));
            }
        }

        private string _message = string.Empty;

        /// <summary>
        /// Gets or sets the message
        /// </summary>
        public string Message
        {
            get { return _message; }
            // The value still goes through string.Format with no arguments, so literal braces must
            // be doubled; "{0}" alone throws FormatException.
            set { SetMessage(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ApplicationStatus"/> is exited.
        /// </summary>
        /// <value><c>true</c> if exited; otherwise, <c>false</c>.</value>
        public bool Exited
        {
            get { return _exited; }
            set { _exited = value; }
        }

        private bool _showOnCloseHint = true;

        /// <summary>
        /// Gets or sets a value indicating whether [show on close hint].
        /// </summary>
        /// <value><c>true</c> if [show on close hint]; otherwise, <c>false</c>.</value>
        public bool ShowOnCloseHint
        {
            get { return _showOnCloseHint; }
            set { _showOnCloseHint = value; }
        }

        /// <summary>
        /// Sets the message.
        /// </summary>
        /// <param name="pValue">The p value.</param>
        /// <param name="pArgs">The p args.</param>
        public void SetMessage(string pValue, params object[] pArgs)
        {
            // The gauge flag is not applied, so listeners leave the gauge as it is.
            SetMessageCore(false, false, pValue, pArgs);
        }

        /// <summary>
        /// Sets the message.
        /// </summary>
        /// <param name="pGaugeVisible"></param>
        /// <param name="pValue">The p value.</param>
        /// <param name="pArgs">The p args.</param>
        public void SetMessage(bool pGaugeVisible, string pValue, params object[] pArgs)
        {
            // The apply flag is set, so listeners show or hide the gauge per pGaugeVisible.
            SetMessageCore(true, pGaugeVisible, pValue, pArgs);
        }

        /// <summary>
        /// Sets the message without a message box.
        /// </summary>
        /// <param name="pChangeGauge"></param>
        /// <param name="pGaugeVisible"></param>
        /// <param name="pValue">The p value.</param>
        /// <param name="pArgs">The p args.</param>
        private void SetMessageCore(bool pChangeGauge, bool pGaugeVisible, string pValue, params object[] pArgs)
        {
            // Never asks for a message box and passes an empty caption.
            SetMessage(pChangeGauge, pGaugeVisible, false, pValue, string.Empty, pArgs);
        }

        /// <summary>
        /// Sets the message.
        /// </summary>
        /// <param name="pChangeGauge"></param>
        /// <param name="pGaugeVisible"></param>
        /// <param name="pShowMessageBox"></param>
        /// <param name="pValue">The p value.</param>
        /// <param name="pMessageBoxCaption">Caption of the message box, when the message is to be shown in a message box too.</param>
        /// <param name="pArgs">The p args.</param>
        public void SetMessage(bool pChangeGauge, bool pGaugeVisible, bool pShowMessageBox, string pValue, string pMessageBoxCaption, params object[] pArgs)
        {
            ApplicationStatusEventArgs myArgs = null;

            // Null inputs become empty values, so Format never receives null.
            if (pArgs == null)
            {
                pArgs = new object[0];
            }
            if (pValue == null)
            {
                pValue = string.Empty;
            }

            // Replace format items
            pValue = string.Format(CultureInfo.CurrentCulture, pValue, pArgs);
            // Listeners are called only when the formatted text differs from the current one.
            // Repeating the same text with other gauge or message box flags raises nothing.
            if (!pValue.Equals(_message, StringComparison.CurrentCulture))
            {
                _message = pValue;

                myArgs = new ApplicationStatusEventArgs(_message)
                {
                    GaugeApplyVisibilityChange = pChangeGauge, 
                    GaugeVisible = pGaugeVisible, 
                    ShowMessageInMessageBox = pShowMessageBox, 
                    MessageBoxCaption = pMessageBoxCaption
                };

                if (_updateUserInterfaceHandler != null)
                {
                    _updateUserInterfaceHandler(this, myArgs);
                }
            }
        }

        /// <summary>
        /// Resets the cursor.
        /// </summary>
        public void CursorReset()
        {
            // Listeners receive event args whose Cursor is null.
            CursorSet(null);
        }

        /// <summary>
        /// Sets the cursor.
        /// </summary>
        /// <param name="pCursor">The cursor.</param>
        public void CursorSet(Cursor pCursor)
        {
            if (_updateUserCursorHandler != null)
            {
                _updateUserCursorHandler(this, new ApplicationStatusEventArgs(pCursor));
            }
        }

        /// <summary>
        /// Private so that Instance is the only entry point.
        /// </summary>
        private ApplicationStatus()
        {
        }

        /// <summary>
        /// Shows the reminder dialog.
        /// </summary>
        /// <param name="pDatabaseFile"></param>
        /// <param name="pMaxSizeMb"></param>
        public void ShowReminderDialog(string pDatabaseFile, int pMaxSizeMb)
        {
            // Sure a warning is wanted
            _reminder = new RemindMeLater
            {
                Caption = Resources.ApplicationStatus_HintCaption,
                MessageIcon = SystemIcons.Warning,
                Text = string.Format(
                    CultureInfo.CurrentCulture, 
                    Resources.DatabaseSettingsViewModel_CheckDatabaseMaximumSize, 
                    Resources.RemindMeLater_Caption_Hint, pMaxSizeMb, pDatabaseFile)
            };
            // Only prepares the dialog; InitializationFinished shows it. The text format receives
            // the hint caption, the maximum size in MB and the file path as items 0, 1 and 2.
            _reminder.TextDoNotAskAgain = Resources.DatabaseSettingsViewModel_CheckDatabaseMaximumSizeDoNotAskAgain;
            _reminder.SaveNegativeResult = false;
            _reminder.Size = new Size(560, 250);
            // The minimum equals the initial size, so the window can grow but never shrink below
            // 560 x 250.
            _reminder.MinimumSize = _reminder.Size;
            // Register
            _reminder.RegistryReminderKey = RegistrySettings.ServerSentinelRegistryBase + @"DatabaseSettings";
            // Last button is cancel
            _reminder.ButtonCancel.Visible = false;
            // last button is ok
            _reminder.ButtonOk.Text = Resources.ButtonClose;
        }

        /// <summary>
        /// Initializations the finished.
        /// </summary>
        /// <param name="windowOwner">The window owner.</param>
        public void InitializationFinished(IWin32Window windowOwner)
        {
            // ShowDialog blocks until the user closes the dialog. Clearing the field afterwards
            // makes later calls do nothing until ShowReminderDialog runs again.
            if (_reminder != null)
            {
                _reminder.ShowDialog(windowOwner);
                _reminder = null;
            }
        }

        /// <summary>
        /// Shows the balloon tip.
        /// </summary>
        /// <param name="pBalloonTipText"></param>
        public void ShowBalloonTip(string pBalloonTipText)
        {
            if (_showBalloonTipHandler != null)
            {
                _showBalloonTipHandler(this, new ApplicationStatusEventArgs(pBalloonTipText));
            }
        }

        /// <summary>
        /// Determines whether [is an administrator].
        /// </summary>
        /// <returns><c>true</c> if this instance is an administrator; otherwise, <c>false</c>.</returns>
        public static bool IsAnAdministrator()
        {
            // Checks the token of the current process; under UAC a non-elevated administrator
            // reports false.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Determines whether an administrator check is needed.
        /// </summary>
        /// <returns><c>true</c> if the operating system needs the check; otherwise, <c>false</c>.</returns>
        public static bool IsAdminCheckNeeded()
        {
            // Only Windows XP and Server 2003 return true; every other detected version returns
            // false.
            var os = new OperatingSystemEx(string.Empty, null);
            return os.OSVersion == OSVersion.WindowsXP || os.OSVersion == OSVersion.WindowsServer2003;
        }

        /// <summary>
        /// Runs elevated.
        /// </summary>
        /// <param name="pFilePath">The file path.</param>
        /// <returns></returns>
        public static bool RunElevated(string pFilePath)
        {
            // The "runas" verb asks Windows to start the file elevated and relies on shell
            // execution, which is the Framework default.
            var procInfo = new ProcessStartInfo {Verb = @"runas", FileName = pFilePath};
            // A Win32Exception, for example when the prompt is declined or the file is missing,
            // yields false; other exceptions propagate.
            try
            {
                // Returns as soon as the process starts and does not wait for it.
                Process.Start(procInfo);
                return true;
            }
            catch (Win32Exception)
            {
            }

            // no execution
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Finalizes an instance of the <see cref="ApplicationStatus"/> class.
        /// </summary>
        ~ApplicationStatus()
        {
            // The finalizer passes false, so managed objects such as the reminder are not touched
            // on that path.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // Finalization
            Dispose(true);
            // Cleanup is done, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        protected virtual void Dispose(bool pDisposing)
        {
            // Repeat calls are no-ops.
            if (!_isDisposed)
            {
                if (pDisposing)
                {
                    // clean up
                    if (_reminder != null)
                    {
                        _reminder.Dispose();
                        _reminder = null;
                    }
                }
                // indicate that the instance has been disposed
                _isDisposed = true;
            }
        }

        #endregion
    }
}
