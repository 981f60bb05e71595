/*
 * Keeps a tree of group and sensor row view models in step with two repositories and exposes
 * commands to activate, deactivate, pause, resume, copy, paste and create items. After
 * construction, Initialize loads both repositories on the thread pool and builds the tree from the
 * root group. It then records every row by repository Id in two dictionaries, subscribes to
 * repository Changed events and starts a ten-second status poll. Repository events are marshalled
 * onto the UI thread to add, remove, update or move rows. Selection and focus changes in the
 * groups tree and the sensors view are mirrored into each other and into DetailItem.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Jam.Diagnostics.Logging;
using Jam.Observables;
using Jam.Collections;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.GUI.SensorsOverview.DataView;
using Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.UI.Commands;
using static Cysaren.DataModel.Service.WatchConfig;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Database;
using Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView;
using Condition = Cysaren.ServerSentinel.Conditions.Condition;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
    public class SensorsOverviewModel
        : ObservableObject, INotify, IPageViewModel
    {
        private static readonly ILog sLog = LogManager.GetLogger ( typeof(SensorsOverviewModel) );

        /// <summary>
        /// Polls sensor status every ten seconds. Because it is a DispatcherTimer, Tick runs on the
        /// UI thread. UpdateStatusInformationAsync stops and restarts it, so the interval is
        /// counted from the end of the previous update and polls never overlap.
        /// </summary>
        private readonly DispatcherTimer mStatusUpdateTimer = new DispatcherTimer ( DispatcherPriority.Background ) { Interval = TimeSpan.FromSeconds ( 10d ) };
        /// <summary>
        /// Group rows keyed by repository Id. Repository events use it to find the parent row of a
        /// new or moved item, so it must be filled before those events are subscribed.
        /// </summary>
        private readonly IDictionary<long, GroupViewModel> mGroupViewModels = new Dictionary<long, GroupViewModel>();
        /// <summary>
        /// Sensor rows keyed by repository Id. Its live Values collection is what each status poll
        /// works on.
        /// </summary>
        private readonly IDictionary<long, SensorViewModel> mSensorViewModels = new Dictionary<long, SensorViewModel>();

        private readonly DelegateCommand<IEnumerable<RowViewModelBase>> mActivateCommand;
        private readonly ObservableCollection<Type> mRecentlyUsedSensorTypes = new ObservableCollection<Type>();
        private readonly DelegateCommand<IEnumerable<RowViewModelBase>> mDeactivateCommand;
        /// <summary>
        /// Holds references to the copied row view models, not snapshots, so a paste copies the
        /// state those rows have at paste time.
        /// </summary>
        private readonly IList<RowViewModelBase> mCopiedItems = new List<RowViewModelBase>();
        private readonly DataViewModelManager mDataViewModelManager = new DataViewModelManager();

        private Boolean mIsActive;
        /// <summary>
        /// Starts false, so a database failure before any successful poll raises no notification.
        /// Only the first failure after a success does.
        /// </summary>
        private Boolean mLastStatusUpdateSucceeded;
        private BaseViewModel mFocusedViewModel;
        private RowViewModelBase mDetailItem;
        private readonly ICommand mCopyCommand;
        private readonly ICommand mPasteCommand;
        private readonly ICommand mCreateGroupCommand;
        private readonly ICommand mCreateSensorCommand;
        private readonly ICommand mPauseCommand;
        private readonly ICommand mResumeCommand;
        /// <summary>
        /// Backing delegate for Notification. RaiseNotification throws when it has no subscribers.
        /// </summary>
        private event EventHandler<NotificationBaseEventArgs> mNotification;

        /// <summary>
        /// Each subscriber is also attached to DataViewModelManager.Notification, so a single
        /// subscription receives notifications from both sources. Removal detaches from both.
        /// </summary>
        public event EventHandler<NotificationBaseEventArgs> Notification
        {
            add
            {
                this.mNotification += value;
                this.DataViewModelManager.Notification += value;
            }
            remove
            {
                this.mNotification -= value;
                this.DataViewModelManager.Notification -= value;
            }
        }

        private readonly IGroupRepository mGroupRepository;
        private readonly GroupsViewModel mGroupsViewModel;
        private readonly ISensorRepository mSensorRepository;
        private readonly SensorsViewModel mSensorsViewModel;
        public ICommand CopyCommand
        {
            get
            {
                return this.mCopyCommand;
            }
        }

        public ICommand PasteCommand
        {
            get
            {
                return this.mPasteCommand;
            }
        }

        public ICommand ActivateCommand
        {
            get
            {
                return this.mActivateCommand;
            }
        }

        public ICommand CreateGroupCommand
        {
            get
            {
                return this.mCreateGroupCommand;
            }
        }

        public ICommand CreateSensorCommand
        {
            get
            {
                return this.mCreateSensorCommand;
            }
        }

        public ICommand DeactivateCommand
        {
            get
            {
                return this.mDeactivateCommand;
            }
        }

        public ICommand PauseCommand
        {
            get
            {
                return this.mPauseCommand;
            }
        }

        public ICommand ResumeCommand
        {
            get
            {
                return this.mResumeCommand;
            }
        }

        /// <summary>
        /// Returns true when at least one sensor among the items, with GetChildren supplying the
        /// children of group rows, is not already activated. A null selection, or one containing no
        /// sensors, returns false.
        /// </summary>
        private static Boolean CanActivate ( IEnumerable<RowViewModelBase> pItems )
        {
            if ( pItems == null )
            {
                return false;
            }
            return pItems.Flatten ( GetChildren ).OfType<SensorViewModel>().Any ( pSensor => pSensor.State != SensorState.Activated );
        }

        private void Activate ( IEnumerable<RowViewModelBase> pSelectedItems )
        {
            ChangeState ( pSelectedItems, SensorState.Activated );
        }

        /// <summary>
        /// Collects the sensors under the selection that pass the filter. By default the filter
        /// drops sensors already in the target state. It reports progress and hands the state
        /// change to the repository on the thread pool. Example: a group holding three sensors, one
        /// of them activated, gives "Activating 2 sensor(s)" when activating.
        /// </summary>
        private async void ChangeState ( IEnumerable<RowViewModelBase> pSelectedItems, SensorState pTargetState, Func<Sensor, Boolean> pFilter = null, DateTime? pScheduledDate = null )
        {
            ProgressEventArgs lProgress = null;
            try
            {
                if ( pFilter == null )
                {
                    pFilter = pSensor => pSensor.State != pTargetState;
                }
                // Materialised with ToList before the background task runs, so the repository gets
                // a fixed list that does not depend on later selection changes.
                List<Sensor> lSensors = pSelectedItems.Flatten ( GetChildren ).OfType<SensorViewModel>().Select ( pSensorViewModel => pSensorViewModel.Sensor ).Where ( pFilter ).ToList();

                String lStatusText;
                switch ( pTargetState )
                {
                    case SensorState.Activated:
                        {
                            lStatusText = string.Format ( "Activating {0} sensor(s)", lSensors.Count );
                            break;
                        }

                    case SensorState.Deactivated:
                        {
                            lStatusText = string.Format ( "Deactivating {0} sensors(s)", lSensors.Count );
                            break;
                        }

                    case SensorState.Paused:
                        {
                            lStatusText = string.Format ( "Pausing {0} sensors(s)", lSensors.Count );
                            break;
                        }
                    default:
                        // Only the three states above have status text. Any other target throws
                        // before a progress notification is raised.
                        throw new ArgumentOutOfRangeException ( "pTargetState", pTargetState, null );
                }
                lProgress = new ProgressEventArgs ( lStatusText, 500 );
                this.RaiseNotification ( lProgress );
                
                await Task.Run ( () => this.SensorRepository.ChangeState ( lSensors, pTargetState, pScheduledDate ) );
            }
            finally
            {
                if ( lProgress != null )
                {
                    lProgress.Complete();
                }
            }
        }

        private static Boolean CanDeactivate ( IEnumerable<RowViewModelBase> pItems )
        {
            if ( pItems == null )
            {
                return false;
            }
            return pItems.Flatten ( GetChildren ).OfType<SensorViewModel>().Any ( pSensor => pSensor.State != SensorState.Deactivated );
        }

        private void Deactivate ( IEnumerable<RowViewModelBase> pSelectedItems )
        {
            ChangeState ( pSelectedItems, SensorState.Deactivated );
        }

        /// <summary>
        /// Child selector for Flatten: group rows yield their Children, and every other row yields
        /// an empty array, so sensors are leaves.
        /// </summary>
        private static IEnumerable<RowViewModelBase> GetChildren ( RowViewModelBase pItem )
        {
            GroupViewModel lGroupViewModel = pItem as GroupViewModel;
            if ( lGroupViewModel != null )
            {
                return lGroupViewModel.Children;
            }
            return new RowViewModelBase[0];
        }

        public DataViewModelManager DataViewModelManager
        {
            get
            {
                return this.mDataViewModelManager;
            }
        }

        /// <summary>
        /// The TimeSpan argument is not consulted. The check uses the focused view's current
        /// selection, not a command parameter, and passes when any sensor under it is activated.
        /// </summary>
        private Boolean CanPause ( TimeSpan pTimeSpan )
        {
            if ( this.FocusedViewModel == null || this.FocusedViewModel.SelectedItems == null )
            {
                return false;
            }
            return this.FocusedViewModel.SelectedItems.Flatten ( GetChildren ).OfType<SensorViewModel>().Any ( pSensor => pSensor.State == SensorState.Activated );
        }

        /// <summary>
        /// A zero span does nothing. Otherwise only sensors that are currently activated are
        /// paused, until UtcNow plus the span. For example, 30 minutes requested at 10:00 UTC
        /// schedules 10:30 UTC.
        /// </summary>
        private void Pause ( TimeSpan pTimeSpan )
        {
            if ( pTimeSpan == TimeSpan.Zero )
            {
                return;
            }

            this.ChangeState ( this.FocusedViewModel.SelectedItems, SensorState.Paused, pSensor => pSensor.State == SensorState.Activated, DateTime.UtcNow.Add ( pTimeSpan ) );
        }

        public RowViewModelBase DetailItem
        {
            get
            {
                return this.mDetailItem;
            }
            private set
            {
                if ( Equals ( this.mDetailItem, value ) )
                {
                    return;
                }
                this.mDetailItem = value;
                this.OnPropertyChanged ( () => this.DetailItem );
            }
        }

        /// <summary>
        /// Each filter flag maps to membership of one CombinedSensorStateStatus in
        /// SensorsViewModel.FilterStatuses. The setter adds or removes it only when membership
        /// actually changes, so the collection never holds duplicates.
        /// </summary>
        public Boolean FilterStateDeactivated
        {
            get
            {
                return this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Deactivated );
            }
            set
            {
                if ( this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Deactivated ) == value )
                {
                    return;
                }

                if ( value )
                {
                    this.SensorsViewModel.FilterStatuses.Add ( CombinedSensorStateStatus.Deactivated );
                }
                else
                {
                    this.SensorsViewModel.FilterStatuses.Remove ( CombinedSensorStateStatus.Deactivated );
                }
            }
        }

        public Boolean FilterStatusError
        {
            get
            {
                return this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Error );
            }
            set
            {
                if ( this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Error ) == value )
                {
                    return;
                }

                if ( value )
                {
                    this.SensorsViewModel.FilterStatuses.Add ( CombinedSensorStateStatus.Error );
                }
                else
                {
                    this.SensorsViewModel.FilterStatuses.Remove ( CombinedSensorStateStatus.Error );
                }
            }
        }

        public Boolean FilterStatusOk
        {
            get
            {
                return this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Ok );
            }
            set
            {
                if ( this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Ok ) == value )
                {
                    return;
                }

                if ( value )
                {
                    this.SensorsViewModel.FilterStatuses.Add ( CombinedSensorStateStatus.Ok );
                }
                else
                {
                    this.SensorsViewModel.FilterStatuses.Remove ( CombinedSensorStateStatus.Ok );
                }
            }
        }

        public Boolean FilterStatePaused
        {
            get
            {
                return this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Paused );
            }
            set
            {
                if ( this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Paused ) == value )
                {
                    return;
                }

                if ( value )
                {
                    this.SensorsViewModel.FilterStatuses.Add ( CombinedSensorStateStatus.Paused );
                }
                else
                {
                    this.SensorsViewModel.FilterStatuses.Remove ( CombinedSensorStateStatus.Paused );
                }
            }
        }

        public Boolean FilterStatusWarning
        {
            get
            {
                return this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Warning );
            }
            set
            {
                if ( this.SensorsViewModel.FilterStatuses.Contains ( CombinedSensorStateStatus.Warning ) == value )
                {
                    return;
                }

                if ( value )
                {
                    this.SensorsViewModel.FilterStatuses.Add ( CombinedSensorStateStatus.Warning );
                }
                else
                {
                    this.SensorsViewModel.FilterStatuses.Remove ( CombinedSensorStateStatus.Warning );
                }
            }
        }

        /// <summary>
        /// Moves the SelectedItems subscription from the old focused view to the new one, so the
        /// activate and deactivate commands re-query only the view that has focus. Null is allowed
        /// and leaves nothing subscribed.
        /// </summary>
        public BaseViewModel FocusedViewModel
        {
            get
            {
                return this.mFocusedViewModel;
            }
            private set
            {
                if ( Equals ( this.mFocusedViewModel, value ) )
                {
                    return;
                }

                if ( this.mFocusedViewModel != null )
                {
                    this.mFocusedViewModel.SelectedItems.CollectionChanged -= this.OnSelectedItemsChanged;
                }

                this.mFocusedViewModel = value;
                this.OnPropertyChanged ( ()=>this.FocusedViewModel );

                if ( this.mFocusedViewModel == null )
                {
                    return;
                }
                this.mFocusedViewModel.SelectedItems.CollectionChanged += this.OnSelectedItemsChanged;
            }
        }

        private IGroupRepository GroupRepository
        {
            get
            {
                return this.mGroupRepository;
            }
        }

        public GroupsViewModel GroupsViewModel
        {
            get
            {
                return this.mGroupsViewModel;
            }
        }

        public Boolean IsActive
        {
            get
            {
                return this.mIsActive;
            }
            set
            {
                if ( Equals ( this.mIsActive, value ) )
                {
                    return;
                }
                this.mIsActive = value;
                this.OnPropertyChanged ( () => this.IsActive );
            }
        }

        /// <summary>
        /// Stored in GuiSettings rather than a field, and saved on every change, so the panel's
        /// visibility survives restarts.
        /// </summary>
        public Boolean IsDetailViewVisible
        {
            get
            {
                return GuiSettings.Default.IsSensorDetailViewVisible;
            }
            set
            {
                if ( Equals ( GuiSettings.Default.IsSensorDetailViewVisible, value ) )
                {
                    return;
                }

                GuiSettings.Default.IsSensorDetailViewVisible = value;
                this.OnPropertyChanged ( ()=>this.IsDetailViewVisible );
                GuiSettings.Default.Save();
            }
        }

        public String Name
        {
            get
            {
                return SensorsOverviewResources.Label_PageName;
            }
        }

        public ObservableCollection<Type> RecentlyUsedSensorTypes
        {
            get
            {
                return this.mRecentlyUsedSensorTypes;
            }
        }

        private ISensorRepository SensorRepository
        {
            get
            {
                return this.mSensorRepository;
            }
        }

        public SensorsViewModel SensorsViewModel
        {
            get
            {
                return this.mSensorsViewModel;
            }
        }

        public static IEnumerable<Type> SensorTypes
        {
            get
            {
                return InstanceFactory.GetAvailableTypesForBaseType ( typeof ( Sensor ) );
            }
        }

        /// <summary>
        /// Builds every command before the child view models, because the shared CopyCommand and
        /// PasteCommand are passed into both views and must already exist. Initialize is started
        /// without being awaited, so the constructor returns before the repositories have loaded.
        /// </summary>
        public SensorsOverviewModel ( ISensorRepository pSensorRepository, IGroupRepository pGroupRepository )
        {
            this.mSensorRepository = pSensorRepository;
            this.mGroupRepository = pGroupRepository;

            this.mCreateGroupCommand = new DelegateCommand<Type> ( this.CreateGroup );
            this.mCreateSensorCommand = new DelegateCommand<Sensor> ( this.CreateSensor );
            this.mCopyCommand = new DelegateCommand<IEnumerable<RowViewModelBase>> ( this.Copy, CanCopy );
            this.mPasteCommand = new DelegateCommand<RowViewModelBase> ( this.Paste, this.CanPaste );
            this.mActivateCommand = new DelegateCommand<IEnumerable<RowViewModelBase>> ( this.Activate, CanActivate );
            this.mDeactivateCommand = new DelegateCommand<IEnumerable<RowViewModelBase>> ( this.Deactivate, CanDeactivate );
            this.mPauseCommand = new DelegateCommand<TimeSpan> ( this.Pause, this.CanPause );
            this.mResumeCommand = new DelegateCommand<IEnumerable<RowViewModelBase>> ( this.Resume, CanResume );

            // Both views use this model's copy and paste commands, so a copy in one view can be
            // pasted from the other through the shared mCopiedItems.
            this.mGroupsViewModel = new GroupsViewModel ( pSensorRepository, pGroupRepository ) { CopyCommand = this.CopyCommand, PasteCommand = this.PasteCommand };
            this.GroupsViewModel.PropertyChanged += this.OnGroupsViewModelPropertyChanged;
            this.mSensorsViewModel = new SensorsViewModel ( pSensorRepository, pGroupRepository ) { CopyCommand = this.CopyCommand, PasteCommand = this.PasteCommand };
            this.SensorsViewModel.PropertyChanged += this.OnSensorsViewModelPropertyChanged;
            this.mStatusUpdateTimer.Tick += this.OnStatusUpdateTimerTick;

            // Recent types are loaded before the CollectionChanged handler is attached, so filling
            // the list at startup does not write the settings back. Every later change saves the
            // whole list.
            this.mRecentlyUsedSensorTypes.AddRange ( LoadRecentlyUsedSensorTypes() );
            this.mRecentlyUsedSensorTypes.CollectionChanged += ( pSender, pArgs ) => SaveRecentlyUsedSensorTypes ( ( IEnumerable<Type> ) pSender );

            this.Initialize();
        }

        /// <summary>
        /// The order of steps matters. The repositories are initialised in parallel, then the tree
        /// and the Id dictionaries are built, and only then are Changed events subscribed, so
        /// handlers never look up rows that do not exist yet. The root is selected, the default
        /// configuration is created when a main window exists, and polling starts last.
        /// </summary>
        private async void Initialize()
        {
            this.GroupsViewModel.IsLoading = true;

            await Task.WhenAll ( Task.Run ( () => this.InitializeGroupRepository() ), Task.Run ( () => this.InitializeSensorRepository() ) );

            ObservableCollection<GroupViewModel> lGroups = this.CreateViewModels();
            this.GroupsViewModel.Items.AddRange ( lGroups );

            this.SensorRepository.Changed += this.OnSensorRepositoryChanged;
            this.GroupRepository.Changed += this.OnGroupRepositoryChanged;

            // CreateViewModels always returns exactly one element, the root group, so index 0 is
            // the root.
            this.GroupsViewModel.SelectedItem = lGroups[0];
            this.DetailItem = lGroups[0];
            this.GroupsViewModel.IsLoading = false;

            var lApplication = Application.Current;
            if ( ( lApplication == null ? null : lApplication.MainWindow ) != null )
            {
                DefaultConfiguration.CreateDefaultConfiguration ( new Wpf32Window ( Application.Current.MainWindow ) );
            }

            sLog.Debug ( "Starting status information update timer.", null );
            this.mStatusUpdateTimer.Start();
        }

        /// <summary>
        /// Single requires exactly one group with the root Guid and throws otherwise. The root row
        /// has no parent row, and all other rows hang beneath it.
        /// </summary>
        private ObservableCollection<GroupViewModel> CreateViewModels()
        {
            sLog.Debug ( "Creating group and sensor view models.", null );
            SensorGroup lRootSensorGroup = this.GroupRepository.Single ( x => x.Guid == SensorGroup.RootGuid );
            GroupViewModel lRootGroupViewModel = new GroupViewModel ( lRootSensorGroup, null );

            this.mGroupViewModels.Add ( lRootSensorGroup.Id, lRootGroupViewModel );
            this.AddChildViewModels ( lRootGroupViewModel );

            return new ObservableCollection<GroupViewModel> { lRootGroupViewModel };
        }

        /// <summary>
        /// Depth-first build. Each group gets its sensor rows first, then its subgroup rows, and
        /// then the method recurses into each subgroup. Dictionary.Add throws if a repository Id
        /// appears twice.
        /// </summary>
        private void AddChildViewModels ( GroupViewModel pParentViewModel )
        {
            List<SensorViewModel> lSensors = this.SensorRepository.Items.Where ( pSensor => pParentViewModel.SensorGroup.Equals ( pSensor.ParentGroup ) ).Select ( pSensor => new SensorViewModel ( pSensor, pParentViewModel ) ).ToList();
            lSensors.ForEach ( pSensor => this.mSensorViewModels.Add ( pSensor.Sensor.Id, pSensor ) );
            pParentViewModel.Children.AddRange ( lSensors );

            List<GroupViewModel> lGroups = this.GroupRepository.Where ( pGroup => pParentViewModel.SensorGroup.Equals ( pGroup.ParentGroup ) ).Select ( pGroup => new GroupViewModel ( pGroup, pParentViewModel ) ).ToList();
            lGroups.ForEach ( pGroup => this.mGroupViewModels.Add ( pGroup.SensorGroup.Id, pGroup ) );

            pParentViewModel.Children.AddRange ( lGroups );
            // Subscribed after the initial AddRange calls, so building the tree does not write
            // every loaded item back through the repositories.
            pParentViewModel.Children.CollectionChanged += this.OnGroupChildrenChanged;

            foreach ( GroupViewModel lGroup in lGroups )
            {
                this.AddChildViewModels ( lGroup );
            }
        }

        private static Boolean CanCopy ( IEnumerable<RowViewModelBase> pItems )
        {
            return pItems != null && pItems.Any();
        }

        /// <summary>
        /// Replaces the previous clipboard contents entirely. CanCopy has already ensured the
        /// selection is non-empty.
        /// </summary>
        private void Copy ( IEnumerable<RowViewModelBase> pSelectedItems )
        {
            this.mCopiedItems.Clear();
            this.mCopiedItems.AddRange ( pSelectedItems );
        }

        /// <summary>
        /// Fills in a default rule when the sensor type provides one, sets state, parent group and
        /// timestamp, and then opens the editor. Nothing is added to the repository here.
        /// </summary>
        private void CreateSensor ( Sensor pSensor )
        {
            SensorGroup lParentGroup = this.GetParentGroupForNewItem();
            Condition lCondition = pSensor.CreateDefaultCondition();
            if ( lCondition != null )
            {
                pSensor.Rules.Add ( lCondition );
            }
            pSensor.State = SensorState.Activated;
            pSensor.ParentGroup = lParentGroup;
            pSensor.Timestamp = DateTime.Now;
            new OpenEditorCommand().Execute ( pSensor );
        }

        private void CreateGroup ( Type pType )
        {
            SensorGroup lParentGroup = this.GetParentGroupForNewItem();
            SensorGroup lGroup = new SensorGroup { ParentGroup = lParentGroup };
            new OpenEditorCommand().Execute ( lGroup );
        }

        /// <summary>
        /// Pasting needs something copied. A null target is accepted because Paste falls back to
        /// GetParentGroupForNewItem. A non-null target must be a group row.
        /// </summary>
        private Boolean CanPaste ( RowViewModelBase pItem )
        {
            if ( this.mCopiedItems.IsEmpty() )
            {
                return false;
            }

            if ( pItem == null )
            {
                return true;
            }

            return pItem is GroupViewModel;
        }

        /// <summary>
        /// Pastes every copied sensor, then every copied group, into the target group on the thread
        /// pool. Repository adds trigger Changed events, which OnRepositoryChanged marshals back to
        /// the UI thread. The notification is raised after the progress has been completed.
        /// </summary>
        private async void Paste ( RowViewModelBase pTargetParent )
        {
            GroupViewModel lTargetParentGroup = pTargetParent as GroupViewModel;
            if ( lTargetParentGroup == null )
            {
                lTargetParentGroup = this.mGroupViewModels[this.GetParentGroupForNewItem().Id];
            }

            String lProgressDescription = string.Format ( "Copying {0} elements", this.mCopiedItems.Count );
            ProgressEventArgs lProgress = new ProgressEventArgs ( lProgressDescription, null );
            this.RaiseNotification ( lProgress );

            await Task.Run ( () =>
            {
                IEnumerable<SensorViewModel> lSensors = this.mCopiedItems.OfType<SensorViewModel>();
                IEnumerable<GroupViewModel> lGroups = this.mCopiedItems.OfType<GroupViewModel>();

                foreach ( SensorViewModel lSensor in lSensors )
                {
                    lProgress.Description = string.Format ( "Copying sensor '{0}'.", lSensor.Name );
                    this.Paste ( lSensor, lTargetParentGroup );
                }

                foreach ( GroupViewModel lGroup in lGroups )
                {
                    // Refuses to paste a group into itself or any of its descendants, which would
                    // otherwise recurse without end. Example: copied group A contains B, and the
                    // target is B. B is among A's descendants, so A is skipped with an error
                    // notification while the other copied groups continue.
                    if ( SensorsOverviewModel.GetSelfAndDescendants ( lGroup ).Any ( pChild => pChild.Equals ( lTargetParentGroup ) ) )
                    {
                        var lMessage = new NotificationEventArgs ( "Error during copying", String.Format ( "Cannot copy group '{0}' into group '{1}' because '{1}' is a subgroup of '{0}'.", lGroup.Name, lTargetParentGroup.Name ), NotificationType.Error );
                        this.RaiseNotification ( lMessage );
                        continue;
                    }

                    lProgress.Description = string.Format ( "Copying group '{0}'.", lGroup.Name );
                    this.Paste ( lGroup, lTargetParentGroup );
                }
            } );

            lProgress.Complete();
        }

        /// <summary>
        /// Iterative depth-first walk with an explicit stack, yielding the group itself first.
        /// Results are produced lazily, so the Any call in Paste stops as soon as it finds a match.
        /// </summary>
        private static IEnumerable<RowViewModelBase> GetSelfAndDescendants ( GroupViewModel pGroupViewModel )
        {
            var lStack = new Stack<RowViewModelBase>();
            lStack.Push ( pGroupViewModel );
            while ( lStack.Count > 0 )
            {
                RowViewModelBase lItem = lStack.Pop();
                yield return lItem;

                GroupViewModel lGroupItem = lItem as GroupViewModel;
                if ( lGroupItem == null )
                {
                    continue;
                }

                foreach ( RowViewModelBase lChild in lGroupItem.Children )
                {
                    lStack.Push ( lChild );
                }
            }
        }

        /// <summary>
        /// Creates a fresh instance of the sensor's runtime type, which therefore needs a
        /// parameterless constructor. It copies the settings into it, cleans it up and adds it
        /// deactivated under the target group. A name clash with a direct child of the target
        /// appends " - Copy" once: "Disk" becomes "Disk - Copy", and a clash with an existing "Disk
        /// - Copy" is not checked again.
        /// </summary>
        private void Paste ( SensorViewModel pSensorViewModel, GroupViewModel pTargetParentGroup )
        {
            Sensor lSensor = ( Sensor ) Activator.CreateInstance ( pSensorViewModel.Sensor.GetType() );
            pSensorViewModel.Sensor.CopyTo ( lSensor );
            lSensor.CleanUp();

            lSensor.State = SensorState.Deactivated;
            lSensor.ParentGroup = pTargetParentGroup.SensorGroup;

            if ( pTargetParentGroup.Children.Any ( pItem => pItem.Name.Equals ( lSensor.Name ) ) )
            {
                lSensor.Name = lSensor.Name + " - Copy";
            }

            this.SensorRepository.Add ( lSensor );
        }

        /// <summary>
        /// A new Guid and an Id of -1 mark the copy as a new group. Only icon, description and name
        /// are copied from the source group.
        /// </summary>
        private void Paste ( GroupViewModel pGroupViewModel, GroupViewModel pTargetParentGroup )
        {
            SensorGroup lSensorGroup = new SensorGroup {
                GroupIcon = pGroupViewModel.SensorGroup.GroupIcon,
                Guid = Guid.NewGuid(),
                Id = -1,
                Description = pGroupViewModel.SensorGroup.Description,
                Name = pGroupViewModel.SensorGroup.Name,
                ParentGroup = pTargetParentGroup.SensorGroup
            };
            if ( pTargetParentGroup.Children.Any ( pItem => pItem.Name.Equals ( lSensorGroup.Name ) ) )
            {
                lSensorGroup.Name = lSensorGroup.Name + " - Copy";
            }
            this.GroupRepository.Add ( lSensorGroup );
            // This lookup relies on GroupRepository.Add having given the group its Id and raised
            // Changed, with AddViewModel registering the new row, before Add returns. Otherwise
            // the indexer throws.
            GroupViewModel lTargetViewModel = this.mGroupViewModels[lSensorGroup.Id];

            // Recreates the source group's contents inside the copy, sensors first and then
            // subgroups recursively. Name clashes are checked against the new group's children.
            foreach ( SensorViewModel lSensor in pGroupViewModel.Children.OfType<SensorViewModel>() )
            {
                this.Paste ( lSensor, lTargetViewModel );
            }

            foreach ( GroupViewModel lGroup in pGroupViewModel.Children.OfType<GroupViewModel>() )
            {
                this.Paste ( lGroup, lTargetViewModel );
            }
        }

        private static Boolean CanResume ( IEnumerable<RowViewModelBase> pItems )
        {
            return pItems != null && pItems.Flatten ( GetChildren ).OfType<SensorViewModel>().Any ( pSensor => pSensor.State == SensorState.Paused );
        }

        /// <summary>
        /// Reactivates only sensors that are currently paused, so activated or deactivated sensors
        /// in the same selection are left unchanged.
        /// </summary>
        private void Resume ( IEnumerable<RowViewModelBase> pSelectedItems )
        {
            this.ChangeState ( pSelectedItems, SensorState.Activated, pSensor => pSensor.State == SensorState.Paused );
        }

        /// <summary>
        /// Starts from the root group. When the sensors table view has focus, it uses the selected
        /// group, then the selected sensor's parent, then the groups tree selection. Otherwise it
        /// uses the groups tree selection when one exists.
        /// </summary>
        private SensorGroup GetParentGroupForNewItem()
        {
            SensorGroup lParentGroup = this.GroupRepository.Single ( pSensorGroup => pSensorGroup.Guid == SensorGroup.RootGuid );
            if ( Equals ( this.FocusedViewModel, this.SensorsViewModel ) && this.SensorsViewModel.ViewType == ViewType.Table )
            {
                GroupViewModel lFocusGroupViewModel = this.SensorsViewModel.SelectedItem as GroupViewModel;
                if ( lFocusGroupViewModel != null )
                {
                    lParentGroup = lFocusGroupViewModel.SensorGroup;
                }
                else
                {
                    SensorViewModel lSensorViewModel = this.SensorsViewModel.SelectedItem as SensorViewModel;
                    lParentGroup = lSensorViewModel != null ? lSensorViewModel.Parent.SensorGroup : ( ( GroupViewModel ) this.GroupsViewModel.SelectedItem ).SensorGroup;
                }
            }
            else if ( this.GroupsViewModel.SelectedItem != null )
            {
                lParentGroup = ( ( GroupViewModel ) this.GroupsViewModel.SelectedItem ).SensorGroup;
            }
            return lParentGroup;
        }

        private static void SaveRecentlyUsedSensorTypes ( IEnumerable<Type> value )
        {
            // Stores only the simple type names, comma-joined, so two sensor types that share a
            // name cannot be told apart when loading.
            GuiSettings.Default.RecentlyUsedSensors = value.Select ( pType => pType.Name ).ToString ( ",", null );
            GuiSettings.Default.Save();
        }

        private static IEnumerable<Type> LoadRecentlyUsedSensorTypes()
        {
            // Candidate types are the exported Sensor subclasses from the library assemblies and
            // from Sensor's own assembly. The query is lazy and runs only when the result is
            // enumerated.
            IEnumerable<Type> lSensorTypes = LibraryManager.Instance.LibraryAssemblies.Concat ( new[] { typeof ( Sensor ).Assembly } ).SelectMany ( pAssembly => pAssembly.ExportedTypes ).Where ( pType => pType.IsSubclassOf ( typeof ( Sensor ) ) );
            // Names with no matching type are dropped. SingleOrDefault throws if two candidate
            // types share a stored name.
            return GuiSettings.Default.RecentlyUsedSensors.Split ( new[] { "," }, StringSplitOptions.RemoveEmptyEntries ).Select ( pName => lSensorTypes.SingleOrDefault ( pElement => pElement.Name.Equals ( pName ) ) ).Where ( pType => pType != null );
        }

        /// <summary>
        /// Runs for every tracked Children collection, including adds made by AddViewModel and by
        /// moves in UpdateViewModel. Only the first added item is written back through its
        /// repository. Other actions are ignored.
        /// </summary>
        private void OnGroupChildrenChanged ( Object sender, NotifyCollectionChangedEventArgs args )
        {
            switch ( args.Action )
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        SensorViewModel lSensorViewModel = args.NewItems[0] as SensorViewModel;
                        if ( lSensorViewModel != null )
                        {
                            this.SensorRepository.Update ( lSensorViewModel.Sensor );
                        }
                        else
                        {
                            GroupViewModel lGroupViewModel = args.NewItems[0] as GroupViewModel;
                            if ( lGroupViewModel != null )
                            {
                                this.GroupRepository.Update ( lGroupViewModel.SensorGroup );
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Only activate and deactivate are re-queried here. The pause and resume commands are not
        /// refreshed by selection changes.
        /// </summary>
        private void OnSelectedItemsChanged ( Object sender, NotifyCollectionChangedEventArgs args )
        {
            this.mActivateCommand.RaiseCanExecuteChanged();
            this.mDeactivateCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A new selection in the groups tree becomes the group shown by the sensors view, and
        /// becomes the detail item only while the tree has focus. Gaining focus makes the tree the
        /// FocusedViewModel, while losing focus changes nothing.
        /// </summary>
        private void OnGroupsViewModelPropertyChanged ( Object sender, PropertyChangedEventArgs args )
        {
            GroupsViewModel lSensorsViewModel = ( GroupsViewModel ) sender;
            if ( args.PropertyName.Equals ( lSensorsViewModel.GetPropertyName ( pGroupsViewModel => pGroupsViewModel.SelectedItem ) ) )
            {
                this.SensorsViewModel.GroupViewModel = lSensorsViewModel.SelectedItem as GroupViewModel;
                if ( lSensorsViewModel.IsFocused )
                {
                    this.DetailItem = lSensorsViewModel.SelectedItem;
                }
            }
            else if ( args.PropertyName.Equals ( lSensorsViewModel.GetPropertyName ( pGroupsViewModel => pGroupsViewModel.IsFocused ) ) )
            {
                if ( lSensorsViewModel.IsFocused )
                {
                    this.FocusedViewModel = lSensorsViewModel;
                }
            }
        }

        /// <summary>
        /// Mirrors the groups handler. The selected sensor drives the data view, and the detail
        /// item falls back to the tree's selected group when nothing is selected here. A change of
        /// the displayed group is pushed back into the tree selection, so the two views follow each
        /// other.
        /// </summary>
        private void OnSensorsViewModelPropertyChanged ( Object sender, PropertyChangedEventArgs args )
        {
            SensorsViewModel lSensorsViewModel = ( SensorsViewModel ) sender;
            if ( args.PropertyName.Equals ( lSensorsViewModel.GetPropertyName ( pSensorsViewModel => pSensorsViewModel.SelectedItem ) ) )
            {
                this.DataViewModelManager.SensorViewModel = lSensorsViewModel.SelectedItem as SensorViewModel;
                if ( lSensorsViewModel.IsFocused )
                {
                    this.DetailItem = lSensorsViewModel.SelectedItem ?? this.GroupsViewModel.SelectedItem;
                }
            }
            else if ( args.PropertyName.Equals ( lSensorsViewModel.GetPropertyName ( pSensorsViewModel => pSensorsViewModel.GroupViewModel ) ) )
            {
                this.GroupsViewModel.SelectedItem = lSensorsViewModel.GroupViewModel;
            }
            else if ( args.PropertyName.Equals ( lSensorsViewModel.GetPropertyName ( pSensorsViewModel => pSensorsViewModel.IsFocused ) ) )
            {
                if ( lSensorsViewModel.IsFocused )
                {
                    this.FocusedViewModel = lSensorsViewModel;
                }
            }
        }

        /// <summary>
        /// Runs the handling on the UI thread through a synchronous Dispatcher.Invoke, because
        /// repository events can come from thread-pool code such as Paste. The repository thread
        /// waits until the rows are changed. Application.Current must exist. Each item is routed by
        /// the event's action, and other actions are ignored.
        /// </summary>
        private void OnRepositoryChanged<T0, T1> ( RepositoryChangedEventArgs<T0> pArgs, Func<T0, GroupViewModel, T1> pElementFunc, Func<T1, T0> pViewModelFunc, IDictionary<Int64, T1> pDictionary )
            where T0 : IIdentifiable, IHasParentGroup<SensorGroup>
            where T1 : RowViewModelBase
        {
            Application.Current.Dispatcher.Invoke ( () =>
            {
                foreach ( T0 lElement in pArgs.Items )
                {
                    if ( pArgs.Action == RepositoryChangedAction.Add )
                    {
                        this.AddViewModel ( lElement, pElementFunc, pViewModelFunc, pDictionary );
                    }
                    else if ( pArgs.Action == RepositoryChangedAction.Delete )
                    {
                        this.RemoveViewModel ( lElement, pViewModelFunc, pDictionary );
                    }
                    else if ( pArgs.Action == RepositoryChangedAction.Update )
                    {
                        this.UpdateViewModel ( lElement, pDictionary );
                    }
                }
            } );
        }

        /// <summary>
        /// The parent row must already be known. Otherwise an error notification is raised and the
        /// item is skipped. The row is keyed by its model's Id, and a duplicate Id throws. A new
        /// group row starts with no children, which arrive only through later Add events, and its
        /// Children collection is subscribed so later adds are written back.
        /// </summary>
        private void AddViewModel<T0, T1> ( T0 pElement, Func<T0, GroupViewModel, T1> pElementFunc, Func<T1, T0> pViewModelFunc, IDictionary<Int64, T1> pDictionary )
            where T0 : IIdentifiable, IHasParentGroup<SensorGroup>
            where T1 : RowViewModelBase
        {
            GroupViewModel lGroupViewModel;
            if ( !this.mGroupViewModels.TryGetValue ( pElement.ParentGroup.Id, out lGroupViewModel ) )
            {
                var lMessage = new NotificationEventArgs ( SensorsOverviewResources.Notification_AddModelFailed_Caption, SensorsOverviewResources.Notification_AddModelFailed_Reason + Environment.NewLine + Environment.NewLine + SensorsOverviewResources.Notification_AddModelFailed_Solution, NotificationType.Error );
                this.RaiseNotification ( lMessage );
                return;
            }

            T1 lViewModel = pElementFunc ( pElement, lGroupViewModel );
            pDictionary.Add ( pViewModelFunc ( lViewModel ).Id, lViewModel );
            lGroupViewModel.Children.Add ( ( RowViewModelBase ) lViewModel );

            GroupViewModel lModel = lViewModel as GroupViewModel;
            if ( lModel != null )
            {
                lModel.Children.CollectionChanged += this.OnGroupChildrenChanged;
            }
        }

        /// <summary>
        /// Unsubscribes a group row's Children before removing it, so the detached row no longer
        /// writes back. Then it removes the row from its parent's children and from the dictionary.
        /// Both the element and its parent must be present, or the indexers throw.
        /// </summary>
        private void RemoveViewModel<T0, T1> ( T0 pElement, Func<T1, T0> pElementFunc, IDictionary<Int64, T1> pDictionary )
            where T0 : IIdentifiable, IHasParentGroup<SensorGroup>
            where T1 : RowViewModelBase
        {
            T1 lCurrentItem = pDictionary[pElement.Id];
            var lContainer = lCurrentItem as GroupViewModel;
            if ( lContainer != null )
            {
                GroupViewModel lGroup = this.mGroupViewModels[pElement.Id];
                lGroup.Children.CollectionChanged -= this.OnGroupChildrenChanged;
            }
            GroupViewModel lTargetGroup = this.mGroupViewModels[pElement.ParentGroup.Id];
            lTargetGroup.Children.Remove ( lCurrentItem );
            pDictionary.Remove ( pElement.Id );
        }

        /// <summary>
        /// Refreshes an existing row and moves it when its parent changed. The old parent is read
        /// before Update, so the comparison is against what the row held before refreshing. Parents
        /// are compared by Guid, not by reference.
        /// </summary>
        private void UpdateViewModel<T0, T1> ( T0 pElement, IDictionary<Int64, T1> dictionary )
            where T0 : IIdentifiable, IHasParentGroup<SensorGroup>
            where T1 : RowViewModelBase
        {
            T1 lCurrentItem = dictionary[pElement.Id];
            SensorViewModel lCurrentSensorViewModel = lCurrentItem as SensorViewModel;
            if ( lCurrentSensorViewModel != null )
            {
                // A generic type parameter cannot be cast directly to an unrelated class, so the
                // cast goes through Object.
                Sensor lRefreshedSensor = ( Sensor ) ( Object ) pElement;
                SensorGroup lTargetGroup = lRefreshedSensor.ParentGroup;
                SensorGroup lCurrentSensorGroup = lCurrentSensorViewModel.Sensor.ParentGroup;

                lCurrentSensorViewModel.Update ( lRefreshedSensor );

                if ( lCurrentSensorGroup.Guid != lTargetGroup.Guid )
                {
                    lCurrentSensorViewModel.Parent.Children.Remove ( lCurrentSensorViewModel );
                    this.mGroupViewModels[lTargetGroup.Id].Children.Add ( lCurrentSensorViewModel );
                }
            }
            else
            {
                GroupViewModel lCurrentGroupViewModel;
                SensorGroup lRefreshedGroup;
                if ( ( lCurrentGroupViewModel = lCurrentItem as GroupViewModel ) != null )
                {
                    lRefreshedGroup = ( SensorGroup ) ( Object ) pElement;

                    SensorGroup lTargetGroup = lRefreshedGroup.ParentGroup;
                    SensorGroup lCurrentSensorGroup = lCurrentGroupViewModel.SensorGroup.ParentGroup;
                    lCurrentGroupViewModel.Update ( lRefreshedGroup );
                    // The root check is evaluated first, so the root group, which is never moved,
                    // is never asked for its parent's Guid.
                    if ( lRefreshedGroup.Guid != SensorGroup.RootGuid && lCurrentSensorGroup.Guid != lTargetGroup.Guid )
                    {
                        lCurrentGroupViewModel.Parent.Children.Remove ( lCurrentGroupViewModel );
                        ( ( GroupViewModel ) ( Object ) dictionary[lTargetGroup.Id] ).Children.Add ( lCurrentGroupViewModel );
                    }
                }
                else
                {
                    // Rows that are neither sensor nor group rows just raise change notifications
                    // for all their properties.
                    lCurrentItem.OnAllPropertiesChanged();
                }
            }
        }

        private async Task UpdateStatusInformationAsync ( ICollection<SensorViewModel> pSensors )
        {
            this.mStatusUpdateTimer.Stop();
            Stopwatch lStopwatch = Stopwatch.StartNew();
            try
            {
                // Copies the live dictionary values before the first await. Repository events on
                // the UI thread may add or remove sensor rows while status is being fetched.
                List<SensorViewModel> lSensorViewModels = new List<SensorViewModel> ( pSensors );
                List<Sensor> lSensors = lSensorViewModels.Select ( x => x.Sensor ).ToList();
                IReadOnlyDictionary<Sensor, SensorStatusInformation> lSensorStatusInformation = await Task.Run ( ()=> this.SensorRepository.GetStatusInformation ( lSensors ) );

                sLog.DebugFormat ( "Getting status information for {0} sensors took {1}ms.", pSensors.Count, lStopwatch.ElapsedMilliseconds );

                this.GroupsViewModel.IsDataUpdating = true;
                this.SensorsViewModel.IsDataUpdating = true;
                lStopwatch.Restart();

                // Every sensor in the snapshot needs an entry in the result. A missing key throws,
                // which is not a DatabaseException and is rethrown after the finally block runs.
                foreach ( SensorViewModel lSensor in lSensorViewModels )
                {
                    lSensor.Update ( lSensorStatusInformation[lSensor.Sensor] );
                }
                this.SensorRepository.Update ( false );
                sLog.DebugFormat ( "Updating models with new status information took {0}ms.", lStopwatch.ElapsedMilliseconds );
                this.mLastStatusUpdateSucceeded = true;
            }
            catch ( DatabaseException lEx )
            {
                // Notifies and clears the status information only on the transition from success
                // to failure, so an outage produces one notification instead of one every ten
                // seconds.
                if ( this.mLastStatusUpdateSucceeded )
                {
                    this.mLastStatusUpdateSucceeded = false;
                    this.RaiseNotification ( new NotificationEventArgs ( "Error obtaining status information", "Could not obtain status information for all sensors from the database. " + lEx.Reason + Environment.NewLine + Environment.NewLine + lEx.Solution, NotificationType.Error ) );
                    this.GroupsViewModel.IsDataUpdating = true;
                    this.SensorsViewModel.IsDataUpdating = true;

                    foreach ( SensorViewModel lSensor in pSensors )
                    {
                        lSensor.ClearStatusInformation();
                    }
                }
            }
            catch ( Exception )
            {
                throw;
            }
            finally
            {
                lStopwatch.Restart();
                this.GroupsViewModel.IsDataUpdating = false;
                this.SensorsViewModel.IsDataUpdating = false;
                sLog.DebugFormat ( "Updating UI took {0}ms.", lStopwatch.Elapsed );
                this.mStatusUpdateTimer.Start();
            }
        }

        /// <summary>
        /// The timer passes the live sensor rows. UpdateStatusInformationAsync snapshots them
        /// before doing any work.
        /// </summary>
        private async void OnStatusUpdateTimerTick ( object pSender, EventArgs pArgs )
        {
            await this.UpdateStatusInformationAsync ( this.mSensorViewModels.Values );
        }

        private void InitializeGroupRepository()
        {
            this.GroupRepository.Initialize();
        }

        private void InitializeSensorRepository()
        {
            this.SensorRepository.Initialize();
        }

        private void OnSensorRepositoryChanged ( object pSender, SensorRepositoryChangedEventArgs pArgs )
        {
            SensorRepositoryChangedEventArgs lArgs = pArgs;
            // Supplies the sensor-specific parts: how to build a row under a parent group, how to
            // get the model back from a row, and which dictionary to keep current.
            this.OnRepositoryChanged ( lArgs, ( pElement, pViewModel ) => new SensorViewModel ( pElement, pViewModel ), pViewModel => pViewModel.Sensor, this.mSensorViewModels );
        }

        private void OnGroupRepositoryChanged ( object pSender, GroupRepositoryChangedEventArgs pArgs )
        {
            GroupRepositoryChangedEventArgs lArgs = pArgs;
            this.OnRepositoryChanged ( lArgs, ( pElement, pViewModel ) => new GroupViewModel ( pElement, pViewModel ), pViewModel => pViewModel.SensorGroup, this.mGroupViewModels );
        }

        /// <summary>
        /// Raising with no subscriber throws instead of dropping the notification silently. This
        /// also applies to calls made from the background task in Paste.
        /// </summary>
        private void RaiseNotification ( NotificationBaseEventArgs args )
        {
            if ( this.mNotification == null )
            {
                throw new InvalidOperationException ( "No event handler registered for Notification event." );
            }
            this.mNotification ( this, args );
        }
    }
}
