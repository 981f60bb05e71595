/*
 * Lets the user check for, download and install a newer version of the product, either as a WPF
 * behavior attached to a window or as a command bound in the UI. When attached, the window's
 * Loaded event starts a silent check if one is due. Execute starts a visible check instead. Both
 * run CheckForUpdate.Check on a background task and return to the UI thread to show result
 * dialogs. The CheckForUpdate result is kept in a field, so every later dialog, license-key
 * prompt, download and installer start reads that same object.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Jam;
using static Jam.JamUtilsCore;

using Cysaren.ExtensionMethods;
using Jam.Security;
using Jam.Text;
using Cysaren.UI;
using Cysaren.UI.TaskDialogs;
using Jam.Utils;

namespace Cysaren.UI
{
    using System.Windows.Interactivity;

    //-----------------------------------------------------------------------------
    public class CheckForUpdateManager : Behavior<Window>, ICommand
    //=============================================================================
    {
        /// <summary>
        /// Set only in the continuation of _Update; the update dialog and the download and install
        /// steps read it after a successful check.
        /// </summary>
        CheckForUpdate _checkForUpdate = null!;

        /// <summary>
        /// Owner for every dialog shown here. It is replaced by the attached window or by a Window
        /// passed to Execute.
        /// </summary>
        Window _ownerWindow = null!;

        //-------------------------------------------------------------------------

        public CheckForUpdateManager()
        {
        }

        //-------------------------------------------------------------------------

        public CheckForUpdateManager(Window pOwnerWindow)
        {
            // Lets the class be used as a plain command when it is not attached as a behavior.
            _ownerWindow = pOwnerWindow;
        }

        //-------------------------------------------------------------------------

        protected override void OnAttached()
        {
            // Attaching makes the window the dialog owner. It also hooks Loaded so the automatic
            // check runs once the window is shown.
            _ownerWindow = AssociatedObject;
            AssociatedObject.Loaded += _AssociatedObject_Loaded;

            base.OnAttached();
        }

        //=========================================================================
        #region ICommand
        //=========================================================================

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Forwards subscriptions to WPF's global requery event. Since CanExecute always
                // returns true, this only keeps bound controls in step with WPF's normal requery
                // cycle.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        //-------------------------------------------------------------------------

        public bool CanExecute(object? pParameter)
        {
            return true;
        }

        //-------------------------------------------------------------------------

        public void Execute(object? pParameter)
        {
            // Holding a left modifier key picks one testing option. Ctrl is checked first, then
            // Alt, then Shift. Holding Ctrl+Shift therefore gives IgnoreSignature only.
            var qaOption = CheckForUpdateQaOption.None;

            if (Keyboard.IsKeyDown(Key.LeftCtrl))
                qaOption = CheckForUpdateQaOption.IgnoreSignature;

            if ((qaOption == CheckForUpdateQaOption.None) && (Keyboard.IsKeyDown(Key.LeftAlt)))
                qaOption = CheckForUpdateQaOption.IgnoreUpdatePeriod;

            if ((qaOption == CheckForUpdateQaOption.None) && (Keyboard.IsKeyDown(Key.LeftShift)))
                qaOption = CheckForUpdateQaOption.ForceUpdateAvailable;

            // Lets a binding pass the window that should own the dialogs. Any other parameter
            // keeps the current owner.
            if (pParameter is Window window)
                _ownerWindow = window;

            // A manual check passes false so the progress dialog and the up-to-date notice are
            // shown.
            _Update(false, qaOption);
        }

        #endregion //=====================================================================
        #region Private Functions
        //=========================================================================

        //-------------------------------------------------------------------------

        private void _Update(bool hideOnClose, CheckForUpdateQaOption qaOption = CheckForUpdateQaOption.None)
        {
            // Cancel on the progress dialog cancels this token. Check itself is not interrupted;
            // the token only makes the task end as cancelled so its result is thrown away.
            var cts = new CancellationTokenSource();
            var ct = cts.Token;

            var taskDialog = new TaskDialog()
            {
                Header = CheckForUpdateManagerResources.CheckingForUpdateHeader,
                Buttons = TaskDialogButtons.Cancel,
                CancelAction = () => cts.Cancel(),
                Owner = _ownerWindow,
            };
            taskDialog.Content.Add(new TaskDialogProgressBar());

            // For the silent automatic check the progress dialog is built but never shown. The
            // continuation still calls Close on it.
            if (!hideOnClose)
                taskDialog.Show();

            // The check runs off the UI thread. The continuation is scheduled on the
            // synchronization context captured here, so the caller must be on the UI thread for
            // the dialogs to work.
            Task.Factory.StartNew(
                    () =>
                    {
                        var r = CheckForUpdate.Check(qaOption);
                        // Throwing with the same token the task was started with makes the task
                        // end as Canceled rather than Faulted, so the continuation returns without
                        // any message.
                        ct.ThrowIfCancellationRequested();
                        return r;
                    }, ct)

                .ContinueWith(
                    (pT) =>
                    {
                        taskDialog.Close();

                        if (pT.IsCanceled)
                            return;

                        if (pT.IsFaulted)
                        {
                            var aggregateException = pT.Exception!;
                            // Only the first inner exception is reported. The event log gets its
                            // full text, while the user sees just its Message.
                            var lastException = aggregateException.InnerExceptions.First();

                            EventLog.WriteEntry(CoreObject.Product, CheckForUpdateManagerResources.ExceptionOccurred.FormatString(lastException), EventLogEntryType.Error);
                            TaskDialog.ShowDialog(_ownerWindow, CheckForUpdateManagerResources.UpdateFailedHeader, CheckForUpdateManagerResources.FailureMessage.FormatString(lastException.Message), TaskDialogButtons.Ok, TaskDialogIcon.Error);

                            return;
                        }

                        // Stored before the availability test so the dialog methods called next
                        // can read it.
                        _checkForUpdate = pT.Result!;

                        if (!_checkForUpdate.IsUpdateAvailable)
                        {
                            // During a silent check, "no update" produces no dialog at all.
                            if (!hideOnClose)
                                _ShowUpdateNotAvailableNotification();

                            return;
                        }

                        _ShowUpdateNotificationWithTaskDialog();

                    }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        //-------------------------------------------------------------------------

        private void _ShowUpdateNotAvailableNotification()
        {
            var taskDialog = new TaskDialog();
            taskDialog.Header = CheckForUpdateManagerResources.AlreadyUpToDateHeader;
            taskDialog.Message = CheckForUpdateManagerResources.AlreadyUpToDateMessage.FormatString(CoreObject.Product);
            taskDialog.Icon = TaskDialogIcon.Information;
            taskDialog.CheckBoxText = CheckForUpdateManagerResources.AutomaticChecksCheckBoxText;
            // The check box starts from the stored setting, and its final state is written back
            // once the modal dialog closes.
            taskDialog.CheckBoxChecked = CheckForUpdate.AutomaticChecksEnabled;
            taskDialog.Owner = _ownerWindow;
            taskDialog.Buttons = TaskDialogButtons.Ok;

            taskDialog.ShowDialog();

            CheckForUpdate.AutomaticChecksEnabled = taskDialog.CheckBoxChecked;
        }

        //-------------------------------------------------------------------------

        private void _ShowUpdateNotificationWithTaskDialog()
        {
            var taskDialog = new TaskDialog()
            {
                Header = CheckForUpdateManagerResources.UpdateAvailableHeader,
                Icon = TaskDialogIcon.Information,
                CheckBoxText = CheckForUpdateManagerResources.AutomaticChecksCheckBoxText,
                CheckBoxChecked = CheckForUpdate.AutomaticChecksEnabled,
                Owner = _ownerWindow,
            };

            // The message text differs when the new version does not support this operating
            // system.
            if (_checkForUpdate.IsOperatingSystemSupported)
                taskDialog.Message = CheckForUpdateManagerResources.UpdateAvailableMessage.FormatString(_checkForUpdate.NewVersion, CoreObject.Product);
            else
                taskDialog.Message = CheckForUpdateManagerResources.UpdateAvailableOperatingSystemNotSupportedMessage.FormatString(_checkForUpdate.NewVersion, CoreObject.Product);

            var downloadInstall = new TaskDialogCommand(CheckForUpdateManagerResources.DownloadAndInstallCommandMain, CheckForUpdateManagerResources.DownloadAndInstallCommandSub.FormatString(CoreObject.Product), async () =>
            {
                // A key is needed only for a Full product whose own version is below
                // LastKeyUpdate. For example, version 3.0 with LastKeyUpdate 3.5 asks for a new
                // key, while version 3.5 or above skips the prompt.
                string? newLicenseKey = null;

                if ((CoreObject.ProductType == ProductType.Full) && (CoreObject.Version < _checkForUpdate.LastKeyUpdate))
                {
                    newLicenseKey = await _GetNewLicenseKeyAsync();

                    // A null or empty key stops here and leaves the update dialog open, so the
                    // user can choose another command.
                    if (String.IsNullOrEmpty(newLicenseKey))
                        return;
                }

                taskDialog.Close();
                // Not awaited; the download reports through its own progress dialog and completion
                // handler.
                _DownloadNewVersionAsync(newLicenseKey);
            });

            var visitSiteCommand = new TaskDialogCommand(CheckForUpdateManagerResources.VisitUpdateSiteCommandMain, CheckForUpdateManagerResources.VisitUpdateSiteCommandSub, () =>
            {
                taskDialog.Close();
                _checkForUpdate.VisitSite();
            });

            var laterCommand = new TaskDialogCommand(CheckForUpdateManagerResources.LaterCommandMain, CheckForUpdateManagerResources.LaterCommandSub, () => taskDialog.Close());

            // The download-and-install command is offered only when the operating system is
            // supported and the product type is not Source. Visit site and Later are always
            // offered.
            if (_checkForUpdate.IsOperatingSystemSupported)
            {
                if (CoreObject.ProductType != ProductType.Source)
                    taskDialog.Content.Add(downloadInstall);
            }

            taskDialog.Content.Add(visitSiteCommand);
            taskDialog.Content.Add(laterCommand);
            taskDialog.Show();

            CheckForUpdate.AutomaticChecksEnabled = taskDialog.CheckBoxChecked;
        }

        //-------------------------------------------------------------------------

        private async Task<string?> _GetNewLicenseKeyAsync()
        {
            // Repeats until a key is obtained or the user declines. Each failed request is logged
            // and shown, and then the prompt appears again.
            while (true)
            {
                var taskDialog = new TaskDialog()
                {
                    Header = CheckForUpdateManagerResources.UpdateKeyHeader,
                    Message = CheckForUpdateManagerResources.UpdateKeyMessage,
                    Icon = TaskDialogIcon.Information,
                    Buttons = TaskDialogButtons.Ok | TaskDialogButtons.Cancel,
                    Owner = _ownerWindow,
                };

                // The user name is prefilled; only the password typed by the user is sent with the
                // key request.
                var taskDialogAuthorization = new TaskDialogAuthorization()
                {
                    Username = Armadillo.Instance.EmbeddedUserIDAsString(),
                };

                taskDialog.Content.Add(taskDialogAuthorization);

                var dialogResult = taskDialog.ShowDialog();

                // Closing or cancelling the prompt sends the user to the update site and returns
                // null. The caller then leaves the update dialog open.
                if (dialogResult != true)
                {
                    _checkForUpdate.VisitSite();
                    return (null);
                }

                try
                {
                    var newLicenseKey = await _checkForUpdate.GetNewLicenseKey(taskDialogAuthorization.Password);
                    return (newLicenseKey);
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(CoreObject.Product, CheckForUpdateManagerResources.KeyGetNewLicenseExceptionOccurred.FormatString(ex), EventLogEntryType.Error);
                    TaskDialog.ShowDialog(_ownerWindow, CheckForUpdateManagerResources.KeyRenewalFailedHeader, CheckForUpdateManagerResources.KeyRenewalFailedMessage, TaskDialogButtons.Ok, TaskDialogIcon.Error);
                }
            }
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// Checks whether automatic checks are enabled and it is time to check
        /// for an update. Will then check for updates silently without any
        /// user notification unless an update is available.
        /// </summary>
        //-------------------------------------------------------------------------

        private void _AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // IsAutomaticCheckDue decides whether enough time has passed and checks are enabled.
            // Passing true hides the progress dialog and the up-to-date notice.
            if (!(CheckForUpdate.IsAutomaticCheckDue()))
                return;

            _Update(true);
        }

        //-------------------------------------------------------------------------

        private void _DownloadNewVersionAsync(string? newLicenseKey)
        {
            string? filePath = null;

            // The name depends on product type. For a product named "Foo", a Full build gives
            // "Foo-Full.exe" and any other type gives "Foo-Demo.exe", placed in the user's temp
            // folder.
            var shortName = String.Format(CultureInfo.InvariantCulture, CoreObject.ProductType == ProductType.Full ? "{0}-Full.exe" : "{0}-Demo.exe", CoreObject.Product);
            filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), shortName);

            var progressBar = new TaskDialogProgressBar();
            var taskDialog = new TaskDialog()
            {
                Header = CheckForUpdateManagerResources.UpdateProgressDialogHeader,
                CancelAction = () => _checkForUpdate.DownloadClient.CancelAsync(),
            };

            var progressChanged = (DownloadProgressChangedEventHandler)((_, pE) =>
                {
                    // Byte counts are converted to megabytes for the progress text. The bar itself
                    // uses the client's percentage on a 0 to 100 scale.
                    var receivedUnits = UnitFormatter.FormatByte(pE.BytesReceived, ByteUnit.MegaByte).Value;
                    var maxUnits = UnitFormatter.FormatByte(pE.TotalBytesToReceive, ByteUnit.MegaByte).Value;

                    progressBar.Description = CheckForUpdateManagerResources.UpdateDownloadProgress.FormatString(CoreObject.Product, _checkForUpdate.NewVersion, filePath, receivedUnits, maxUnits);
                    progressBar.Value = pE.ProgressPercentage;
                    progressBar.Maximum = 100;
                });

            // Initial text before the first progress event, when the total size is not yet known.
            progressBar.Description = CheckForUpdateManagerResources.UpdateDownloadProgress.FormatString(CoreObject.Product, _checkForUpdate.NewVersion, filePath, "0", "?");
            taskDialog.Content.Add(progressBar);

            taskDialog.Show();

            // Subscribed before the download starts so no early progress event is missed.
            _checkForUpdate.DownloadClient.DownloadProgressChanged += progressChanged;

            // Declared first so the lambda can refer to itself and unsubscribe once it has run.
            AsyncCompletedEventHandler? handler = null;

            handler = (pObj, pE) =>
                {
                    taskDialog.Close();

                    // Both handlers are removed on completion so a later download on the same
                    // client does not add a second set.
                    _checkForUpdate.DownloadClient.DownloadFileCompleted -= handler;
                    _checkForUpdate.DownloadClient.DownloadProgressChanged -= progressChanged;

                    // Download errors and a file length of 5 are both treated as failure. This
                    // test runs before the Cancelled test.
                    if (pE.Error != null || new FileInfo(filePath).Length == 5)
                    {
                        EventLog.WriteEntry(CoreObject.Product, CheckForUpdateManagerResources.WebClientFailed.FormatString(pE.Error), EventLogEntryType.Error);
                        TaskDialog.ShowDialog(_ownerWindow, CheckForUpdateManagerResources.FileDownloadFailedHeader, CheckForUpdateManagerResources.FailureMessage.FormatString(pE.Error?.Message ?? CheckForUpdateManagerResources.FileDownloadFailedUnknownErrorMessage), TaskDialogButtons.Ok, TaskDialogIcon.Error);
                        return;
                    }

                    if (pE.Cancelled)
                        return;

                    try
                    {
                        // Runs only after a completed, non-cancelled download. The same key given
                        // to the download is passed on to the installer.
                        _checkForUpdate.StartInstallation(newLicenseKey);
                    }
                    catch (Exception ex)
                    {
                        EventLog.WriteEntry(CoreObject.Product, CheckForUpdateManagerResources.InstallationStartFailed.FormatString(ex), EventLogEntryType.Error);
                        TaskDialog.ShowDialog(_ownerWindow, CheckForUpdateManagerResources.InstallationFailedHeader, CheckForUpdateManagerResources.FailureMessage.FormatString(ex.Message), TaskDialogButtons.Ok, TaskDialogIcon.Error);
                    }
                };

            // Hooked before DownloadNewVersionAsync is called so completion cannot be raised
            // before the handler exists.
            _checkForUpdate.DownloadClient.DownloadFileCompleted += handler;
            _checkForUpdate.DownloadNewVersionAsync(newLicenseKey);
        }

        #endregion
    }
}
