/*
 * Lets the user edit a working copy of the MIB modules held by a MibRepository and then write the
 * changes back. The constructor copies the repository's Files into an observable list that the add
 * and remove commands change. Each of these commands also records its change in one of two pending
 * sets: modules to write and modules to delete. The save command passes both sets to the
 * repository on a worker thread. Progress and every user-facing error go out through the
 * Notification event rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.SNMP.MIB;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.UI.Commands;
using Microsoft.Win32;

namespace Cysaren.ServerSentinel.SNMP
{
    public class MibImportViewModel : ObservableObject, INotify
    {
        #region Fields

        /// <summary>
        /// Source of the initial module list and target of Update when saving.
        /// </summary>
        private readonly MibRepository              _mibRepository;
        private readonly ObservableCollection<MibModule> _mibFiles               = null;
        /// <summary>
        /// Modules added since loading that still have to be written; membership depends on
        /// MibModule's equality.
        /// </summary>
        private readonly ISet<MibModule> _mibFilesModifyList       = new HashSet<MibModule>();
        /// <summary>
        /// Modules removed since loading that still have to be deleted from the repository.
        /// </summary>
        private readonly ISet<MibModule> _mibFilesDeleteList       = new HashSet<MibModule>();

        private readonly ICommand _addCommand;
        private readonly ICommand _removeCommand;
        private readonly IAsyncCommand _saveCommand;

        #endregion

        #region Constructor

        public MibImportViewModel(MibRepository pMibRepository)
        {
            _mibRepository = pMibRepository;
            _mibFiles = new ObservableCollection<MibModule>(_mibRepository.Files);

            _addCommand = new DelegateCommand<IEnumerable<string>>(HandleFilesAdd);
            _removeCommand = new DelegateCommand<MibModule>(HandleFileRemove, HandleFileCanRemove);
            _saveCommand = new AsyncDelegateCommand(HandleFileSave, HandleCanFileSave);
        }

        #endregion

        #region INotify implementation

        private EventHandler<NotificationBaseEventArgs> _notificationHandler;

        public event EventHandler<NotificationBaseEventArgs> Notification
        {
            add { _notificationHandler += value; }
            remove { _notificationHandler -= value; }
        }

        private void HandleNotification(NotificationBaseEventArgs pNotificationEventArgs)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            EventHandler<NotificationBaseEventArgs> currentHandler = this._notificationHandler;
            if (currentHandler == null)
                return;
            currentHandler(this, pNotificationEventArgs);
        }

        #endregion

        #region Properties

        public ObservableCollection<MibModule> MibFiles
        {
            get { return _mibFiles; }
        }

        public ICommand AddCommand
        {
            get { return _addCommand; }
        }

        public ICommand RemoveCommand
        {
            get { return _removeCommand; }
        }

        public IAsyncCommand SaveCommand
        {
            get { return _saveCommand; }
        }

        public string FilePath { get; set; }
        public static string InitialDirectory
        {
            get
            {
                return NetworkLibrary.BaseDirectory;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An unreadable path makes File.ReadAllText throw out of the loop, and the modules added
        /// earlier in the same call stay in the list.
        /// </summary>
        private void HandleFilesAdd(IEnumerable<string> pFilePaths)
        {
            foreach (string filePath in pFilePaths)
            {
                string rawContent = File.ReadAllText(filePath);

                var newMibViewModel = new MibModule(filePath, rawContent);

                // Duplicates are detected by case-sensitive name comparison, not by path, so two
                // files declaring the same module name cannot both be added.
                if (MibFiles.Any(pMibModule => pMibModule.Name.Equals(newMibViewModel.Name)))
                {
                    NotificationEventArgs notEventArgs = new NotificationEventArgs(MibImportViewResources.Notification_AddAlreadyExistsError_Header, MibImportViewResources.Notification_AddAlreadyExistsError_Message.FormatString(newMibViewModel.Name), NotificationType.Error);
                    HandleNotification(notEventArgs);
                    continue;
                }

                MibFiles.Add(newMibViewModel);

                // Re-adding a module that is waiting for deletion cancels that deletion instead of
                // queuing a write. For example, removing existing module B puts it in the delete
                // set, and adding B again only takes it back out.
                if (!_mibFilesDeleteList.Remove(newMibViewModel))
                    _mibFilesModifyList.Add(newMibViewModel);
            }
        }

        private bool HandleCanFileSave()
        {
            // Save is enabled only while at least one write or delete is pending.
            return _mibFilesModifyList.Any() || _mibFilesDeleteList.Any();
        }

        private async Task HandleFileSave()
        {
            // The progress notification is raised before the work starts, and the finally block
            // completes it on success and on both caught failures.
            var progressViewModel = new ProgressEventArgs(MibImportViewResources.Progress_Save_Header, null);
            this.HandleNotification(progressViewModel);

            try
            {
                // Running Update through Task.Run keeps the repository work off the calling UI
                // thread. Only parse and repository exceptions are turned into notifications, so
                // any other exception still propagates after the finally block.
                await Task.Run(() => _mibRepository.Update(this._mibFilesModifyList, this._mibFilesDeleteList));
                // Set only when Update returns without throwing.
                this.WasSaveSuccessful = true;
            }
            catch (MibModuleParseException ex)
            {
                string errorMsg = GetParseErrorMessage(ex);

                var eventArgs = new NotificationEventArgs(MibImportViewResources.Notification_ParseError_Header, errorMsg, NotificationType.Error);
                this.HandleNotification(eventArgs);
            }
            catch (RepositoryException ex)
            {
                var eventArgs = new NotificationEventArgs(MibImportViewResources.Notificationi_SaveFailed_Header, ex.Message, NotificationType.Error);
                this.HandleNotification(eventArgs);
            }
            finally
            {
                progressViewModel.Complete();
            }
        }

        /// <summary>
        /// The pairs are checked in order and the first match wins. For example, if all three
        /// fields are set, the missing-module message with the depending and missing names is
        /// chosen. If none of the pairs is complete, the exception's own message is used.
        /// </summary>
        private static string GetParseErrorMessage(MibModuleParseException ex)
        {
            if (ex.DependingModuleName.IsNotNullOrEmpty() && ex.MissingModuleName.IsNotNullOrEmpty())
                return MibImportViewResources.Notification_ParseErrorMissingModule_Message.FormatString(ex.DependingModuleName, ex.MissingModuleName);

            if (ex.DependingModuleName.IsNotNullOrEmpty() && ex.Definition.IsNotNullOrEmpty())
                return MibImportViewResources.Notification_ParseErrorMissingDefinition_Message.FormatString(ex.DependingModuleName, ex.Definition);

            if (ex.MissingModuleName.IsNotNullOrEmpty() && ex.Definition.IsNotNullOrEmpty())
                return MibImportViewResources.Notification_ParseErrorMissingModule2_Message.FormatString(ex.MissingModuleName, ex.Definition);

            return ex.Message;
        }

        private static bool HandleFileCanRemove(MibModule pMibModule)
        {
            // Disables the remove command when nothing is selected.
            return pMibModule != null;
        }
        private void HandleFileRemove(MibModule pMibModule)
        {
            bool isRemoveSuccessful = MibFiles.Remove(pMibModule);

            // Removing a module that was added but never saved just drops the pending write, with
            // nothing to delete. For example, after adding A and then removing it, both sets end
            // up as they were.
            if (!_mibFilesModifyList.Remove(pMibModule))
                _mibFilesDeleteList.Add(pMibModule);
        }

        #endregion

        public bool WasSaveSuccessful
        {
            // Held in ObservableObject's value store under the literal property name. The private
            // setter means only HandleFileSave changes it.
            get { return this.GetValue<bool>("WasSaveSuccessful"); }
            private set { this.SetValue<bool>(value, "WasSaveSuccessful"); }
        }
    }
}
