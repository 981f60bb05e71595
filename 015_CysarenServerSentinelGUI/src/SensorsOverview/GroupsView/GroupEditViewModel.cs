/*
 * Lets a user edit a sensor group's name, description, icon and, for host groups, its host, and
 * then store the edits. The constructor copies the group's values into plain properties and
 * decides once whether the group is new. The save command writes those properties back onto the
 * same group object and passes it to the group repository's Add or Update. A database failure is
 * reported as an error notification through the Notification event rather than thrown. The three
 * icon images are built once and shared by every instance.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView {
    using System;
    using System.Windows.Media.Imaging;
    using Cysaren.DataModel.Service;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Group;
    using Cysaren.ServerSentinel.GUI.NotificationService;
    using Cysaren.UI.Commands;
    using System.Drawing;

    public class GroupEditViewModel : INotify {
        private readonly bool isNewGroup;

        private string description;
        private string host;
        private GroupIcon groupIcon;

        public string Description {
            get { return this.description; }
            set { description = value; }
        }

        public string Host {
            get { return this.host; }
            set { host = value; }
        }

        public GroupIcon Icon {
            get { return this.groupIcon; }
            set { groupIcon = value; }
        }

        /// <summary>
        /// Runs once, before the type is first used. Each 32-pixel icon is converted to a
        /// BitmapImage; if GetIcon returns null, the static property stays null and ToBitmapImage
        /// is not called.
        /// </summary>
        static GroupEditViewModel() {
            Image iconDesktop = GroupIcon.Client.GetIcon(Jam.Utils.IconSize.x32);
            if (iconDesktop == null) {
                IconDesktop = null;
            } else {
                BitmapImage btDesktop = iconDesktop.ToBitmapImage();
                IconDesktop = btDesktop;
            }

            Image iconPrinter = GroupIcon.Printer.GetIcon(Jam.Utils.IconSize.x32);
            if (iconPrinter == null) {
                IconPrinter = null;
            } else {
                BitmapImage btPrinter = iconPrinter.ToBitmapImage();
                IconPrinter = btPrinter;
            }

            Image iconServer = GroupIcon.Server.GetIcon(Jam.Utils.IconSize.x32);
            if (iconServer == null) {
                IconServer = null;
            } else {
                BitmapImage btServer = iconServer.ToBitmapImage();
                IconServer = btServer;
            }
        }

        public GroupEditViewModel(SensorGroup pSensorGroup) {
            SensorGroup = pSensorGroup;
            this.Name = pSensorGroup.Name;
            this.Icon = pSensorGroup.GroupIcon;
            this.Description = pSensorGroup.Description;

            // Host stays null for any group that is not a HostGroup, and such groups never have a
            // host written back.
            if (pSensorGroup is HostGroup) {
                HostGroup hostGroup = (pSensorGroup as HostGroup);
                this.Host = hostGroup.Host;
            }

            // An Id of -1 marks a group that has not been stored yet. For example, Id -1 gives
            // isNewGroup true and saving calls Add, while Id 7 gives false and saving calls
            // Update. The flag is set only here and is not recomputed after a save.
            this.isNewGroup = !(pSensorGroup.Id != -1);
            this.SaveSensorGroupCommand = new DelegateCommand(SaveSensorGroupCommandExecute, null);
        }

        private string name;
        public string Name {
            get { return this.name; }
            set { name = value; }
        }

        public static BitmapSource IconDesktop { get; private set; }

        public static BitmapSource IconPrinter { get; private set; }

        public static BitmapSource IconServer { get; private set; }

        private SensorGroup sensorGroup;
        public SensorGroup SensorGroup {
            get { return sensorGroup; }
            set { sensorGroup = value; }
        }

        private System.Windows.Input.ICommand saveSensorGroupCommand;
        public System.Windows.Input.ICommand SaveSensorGroupCommand {
            get { return saveSensorGroupCommand; }
            private set { saveSensorGroupCommand = value; }
        }

        /// <summary>
        /// The properties are copied onto the group before the repository call, so the group object
        /// keeps the edits even when that call fails.
        /// </summary>
        public void SaveSensorGroupCommandExecute() {
            sensorGroup.GroupIcon = Icon;
            sensorGroup.Name = Name;
            sensorGroup.Description = Description;

            if (sensorGroup is HostGroup) {
                HostGroup hostGroup = (sensorGroup as HostGroup);
                hostGroup.Host = Host;
            }

            if (isNewGroup) {
                safeExceptionCommand(() => dbSaveSensorGroup());
            } else {
                safeExceptionCommand(() => dbUpdateSensorGroup());
            }
        }

        /// <summary>
        /// Only DatabaseException is caught, and its Reason and Solution are joined with a blank
        /// line into the notification text. Any other exception propagates to whoever ran the
        /// command.
        /// </summary>
        private void safeExceptionCommand(Action pAction) {
            try {
                pAction();
            } catch (Cysaren.ServerSentinel.Database.DatabaseException exDb) {
                RaiseNotification(new NotificationEventArgs(GroupEditViewModelResources.Notification_SaveFailed_Caption,
                    exDb.Reason + Environment.NewLine + Environment.NewLine + exDb.Solution, NotificationType.Error));
            }
        }

        private void dbUpdateSensorGroup() {
            WatchConfig.Instance.GroupRepository.Update(SensorGroup);
        }

        private void dbSaveSensorGroup() {
            WatchConfig.Instance.GroupRepository.Add(SensorGroup);
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a null invocation. With no subscribers, the notification is dropped.
        /// </summary>
        protected void RaiseNotification(NotificationBaseEventArgs pEventArgs) {
            System.EventHandler<NotificationBaseEventArgs> handler = Notification;
            if (handler == null) {
                return;
            }

            handler(this, pEventArgs);
        }

        public event System.EventHandler<NotificationBaseEventArgs> Notification;
    }
}
