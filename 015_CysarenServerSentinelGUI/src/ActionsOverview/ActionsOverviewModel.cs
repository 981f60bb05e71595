/*
 * Keeps the actions overview page's list of action view models in step with the action and sensor
 * repositories. The constructor builds one ActionViewModel per stored action and records it in a
 * map keyed by the action. Repository change events are marshaled onto the UI dispatcher: action
 * events add or remove views, and sensor events edit each affected view's list of referencing
 * objects. Delete asks for confirmation and removes only unreferenced actions from the repository,
 * while views leave Items only through the action change handler. Recently used action types are
 * loaded from GUI settings as a comma-separated list and written back on every change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.ActionsOverview
{
    /// <summary>
    ///     Represents the view model for the <see cref="ActionsOverviewPage"/>.
    /// </summary>
    public class ActionsOverviewModel : BaseDataViewModel<ActionViewModel>, IPageViewModel
    {
        /// <summary>
        ///     Gets the action types the user can add via the page's command bar.
        /// </summary>
        public static IEnumerable<Type> ActionTypes { get { return Cysaren.DataModel.Service.WatchConfig.InstanceFactory.GetAvailableTypesForBaseType(typeof(Cysaren.ServerSentinel.Actions.Action)); } }

        private static readonly ILog ourLogger = LogManager.GetLogger(typeof(ActionsOverviewModel));

        private readonly IActionRepository myActionRepository;

        private readonly ISensorRepository mySensorRepository;

        /// <summary>
        ///     Whether this page is active, i.e. the user is currently looking at the page.
        /// </summary>
        public bool IsActive
        {
            get { return myIsActive; }
            set
            {
                // Raises PropertyChanged only when the value actually differs, so rebinding the
                // same value does not notify.
                if (!object.Equals(myIsActive, value))
                {
                    myIsActive = value;
                    OnPropertyChanged(() => IsActive);
                }
            }
        }

        private bool myIsActive;

        /// <summary>
        ///     The visibility state of the Action Detail View.
        /// </summary>
        public bool IsDetailViewVisible
        {
            get { return GuiSettings.Default.IsActionDetailViewVisible; }
            set
            {
                // The setting is saved immediately, so the detail view's visibility persists in
                // GUI settings rather than only for this page instance.
                if (!object.Equals(GuiSettings.Default.IsActionDetailViewVisible, value))
                {
                    GuiSettings.Default.IsActionDetailViewVisible = value;

                    GuiSettings.Default.Save();

                    OnPropertyChanged(() => IsDetailViewVisible);
                }
            }
        }

        /// <summary>
        ///     Gets the name of the page.
        /// </summary>
        public string Name { get { return ActionsOverviewResources.Label_PageName; } }

        /// <summary>
        ///     Gets recently used action types.
        /// </summary>
        public ObservableCollection<Type> RecentlyUsedActionTypes { get { return myRecentlyUsedActions; } }

        private readonly ObservableCollection<Type> myRecentlyUsedActions = new ObservableCollection<Type>();

        /// <summary>
        /// Mirrors Items by action so sensor events can find a view directly; its indexer throws
        /// KeyNotFoundException for an action with no entry, so every action reachable from a
        /// sensor's rules is expected to have a view here.
        /// </summary>
        private readonly IDictionary<Action, ActionViewModel> myActionToView = new Dictionary<Action, ActionViewModel>();

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActionsOverviewModel"/> class.
        /// </summary>
        /// <param name="pActionRepository">The <see cref="IActionRepository"/> used by this page's action command bar.</param>
        /// <param name="pSensorRepository">The <see cref="ISensorRepository"/> used by this page's referencing objects content.</param>
        public ActionsOverviewModel(IActionRepository pActionRepository, ISensorRepository pSensorRepository)
        {
            myActionRepository = pActionRepository;
            mySensorRepository = pSensorRepository;

            // Initialize runs before the repository is enumerated below.
            myActionRepository.Initialize();

            ourLogger.Debug("Creating action view models.");

            foreach (var action in myActionRepository)
            {
                // Each view starts with the objects referencing the action at this moment; later
                // sensor events edit that list in place.
                var view = new ActionViewModel(action, mySensorRepository.GetReferencingObjects(action), myActionRepository);

                Items.Add(view);
                myActionToView.Add(action, view);
            }

            // Subscribed after the initial population, and the handler only reacts to removals, so
            // the views just added are never disposed here.
            Items.CollectionChanged += OnActionViewsRemoved;

            myActionRepository.Changed += OnActionRepositoryChanged;
            mySensorRepository.Changed += OnSensorRepositoryChanged;

            // Loaded before the CollectionChanged subscription, so restoring the list does not
            // immediately write the settings back.
            myRecentlyUsedActions.AddRange(GetRecentlyUsedActionTypes());
            // The sender is the collection itself, so any add, remove or move rewrites the whole
            // stored list.
            myRecentlyUsedActions.CollectionChanged += (s, e) => SaveRecentlyUsedActionTypes((IEnumerable<Type>)s);
        }

        protected override bool CanDelete(IEnumerable<ActionViewModel> pActionViewModels)
        {
            // Deletion is offered only for a non-null, non-empty selection.
            return (pActionViewModels != null) && pActionViewModels.Any();
        }

        protected override async void Delete(IEnumerable<ActionViewModel> pActionViewModels)
        {
            // Materialized once so the count, the message and the loop all use the same snapshot
            // of the selection.
            var views = pActionViewModels.ToList();
            // One selected view gives the singular message with its name; three give the plural
            // message with the count 3.
            var message = (views.Count == 1)
                ? ActionsOverviewResources.Notification_Delete_MessageAction.FormatString(views.First().Name)
                : ActionsOverviewResources.Notification_Delete_MessageActions.FormatString(views.Count);

            var confirmation = new ConfirmationEventArgs(ActionsOverviewResources.Notification_Delete_Caption, message, NotificationType.Warning);
            // Result is read right after raising, so a confirmation handler must set it before
            // returning; any value other than true skips the deletion.
            RaiseNotification(confirmation);

            if (confirmation.Result == true)
            {
                foreach (var view in views)
                {
                    var referencingObjects = view.ReferencingObjects;

                    // An action still referenced by other objects is not deleted; the user gets an
                    // error listing those objects instead.
                    if (referencingObjects.IsEmpty())
                    {
                        try
                        {
                            // Each deletion runs off the UI thread but is awaited before the next
                            // one starts, and a cancellation is logged before the loop moves on to
                            // the next action.
                            await System.Threading.Tasks.Task.Run(() => myActionRepository.Delete(view.Action));
                        }
                        catch (OperationCanceledException)
                        {
                            ourLogger.InfoFormat("Deletion of action '{0}' canceled.", view.Name);
                        }
                    }
                    else
                    {
                        // Builds one bulleted line per referencing object; objects named A and B
                        // give " ● A" and " ● B" joined by a newline.
                        var referencingObjectsText = referencingObjects.Select(ro => " ● " + ro.Name).ToString(Environment.NewLine);

                        RaiseNotification(new NotificationEventArgs(ActionsOverviewResources.Notification_InUse_Caption, ActionsOverviewResources.Notification_InUse_Message.FormatString(view.Name, referencingObjectsText), NotificationType.Error));
                    }
                }
            }
        }

        private static void SaveRecentlyUsedActionTypes(IEnumerable<Type> pActionTypes)
        {
            // Only simple type names are stored; a list holding types A and B is saved as "A,B".
            GuiSettings.Default.RecentlyUsedActions = pActionTypes.Select(t => t.Name).ToString(",");
            GuiSettings.Default.Save();
        }

        private static IEnumerable<Type> GetRecentlyUsedActionTypes()
        {
            // Candidates are the exported subclasses of Action in the library assemblies plus
            // Action's own assembly; the query is deferred and runs again for each stored name.
            var actionTypes = from assembly in LibraryManager.Instance.LibraryAssemblies.Concat(new [] { typeof(Action).Assembly })
                              from type in assembly.ExportedTypes
                              where type.IsSubclassOf(typeof(Action))
                              select type;

            // Empty entries are dropped, and so are names matching no candidate type, so
            // "A,,B,Gone" yields A and B. A name matching more than one type makes SingleOrDefault
            // throw.
            var recentlyUsedActionTypes = from name in GuiSettings.Default.RecentlyUsedActions.Split(new [] { "," }, StringSplitOptions.RemoveEmptyEntries)
                                          let type = actionTypes.SingleOrDefault(t => t.Name.Equals(name))
                                          where type != null
                                          select type;

            // Returned lazily; the lookup happens when the constructor's AddRange enumerates it.
            return recentlyUsedActionTypes;
        }

        private void OnActionRepositoryChanged(object pSender, ActionRepositoryChangedEventArgs pChangedEventArgs)
        {
            // Invoke runs the change on the UI thread that owns Items and blocks the raising
            // thread until it is done, which matters when the event comes from a background
            // deletion.
            Application.Current.Dispatcher.Invoke(delegate
            {
                switch (pChangedEventArgs.Action)
                {
                    case RepositoryChangedAction.Add:
                        foreach (var action in pChangedEventArgs.Items)
                        {
                            var view = new ActionViewModel(action, mySensorRepository.GetReferencingObjects(action), myActionRepository);

                            Items.Add(view);
                            // Keeps the map in step with Items so later sensor events can resolve
                            // this action.
                            myActionToView.Add(action, view);
                        }

                        break;
                    case RepositoryChangedAction.Delete:
                        foreach (var action in pChangedEventArgs.Items)
                        {
                            // The map entry goes first; the Remove notification from Items then
                            // makes OnActionViewsRemoved dispose the view. Update events are
                            // ignored by this switch.
                            myActionToView.Remove(action);
                            Items.Remove(view => view.Action.Equals(action));
                        }

                        break;
                        // no default
                }
            });
        }

        /// <summary>
        /// Disposes views only on Remove notifications; add, replace and reset changes leave views
        /// undisposed.
        /// </summary>
        private static void OnActionViewsRemoved(object pSender, NotifyCollectionChangedEventArgs pEventArgs)
        {
            if (pEventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                pEventArgs.OldItems.Cast<ActionViewModel>().ForEach(avm => avm.Dispose());
            }
        }

        private void OnSensorRepositoryChanged(object pSender, SensorRepositoryChangedEventArgs pEventArgs)
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                foreach (var sensor in pEventArgs.Items)
                {
                    // fetches all actions associated with conditions of the sensor
                    var actions = sensor.Rules.SelectMany(c => c.AssociatedActions).Distinct().ToList();

                    // fetches the referencing objects of these actions
                    var referencingObjects = actions.Select(a => myActionToView[a].ReferencingObjects).ToList();

                    switch (pEventArgs.Action)
                    {
                        case RepositoryChangedAction.Add:
                            // Actions are deduplicated above, so an action used by several rules
                            // of the sensor gets a single new entry.
                            referencingObjects.ForEach(ro => ro.Add(new ReferencingObjectViewModel(sensor)));

                            break;
                        case RepositoryChangedAction.Delete:
                            // Drops every entry for this sensor from each associated action's
                            // list.
                            referencingObjects.ForEach(ro => ro.Remove(r => r.Object.Equals(sensor)));

                            break;
                        case RepositoryChangedAction.Update:
                            UpdateReferencingObjects(sensor, actions);

                            break;
                        default:
                            // Unlike the action handler, an unrecognized change kind throws here.
                            throw new InvalidOperationException();
                    }
                }
            });
        }

        /// <summary>
        /// Reconciles every action view with the sensor's current rules in three passes. If the
        /// sensor was referenced by actions A and B and its rules now use B and C, the first pass
        /// adds the sensor to C, the second removes it from A and any other unlisted action, and
        /// the third replaces the entries in B and C with fresh view models.
        /// </summary>
        private void UpdateReferencingObjects(Sensor pSensor, List<Action> pActions)
        {
            // actions associated with the sensor that do not reference it yet
            pActions.Select(a => myActionToView[a])
                    .Where(avm => !avm.ReferencingObjects.Any(r => r.Object.Equals(pSensor)))
                    .ForEach(avm => avm.ReferencingObjects.Add(new ReferencingObjectViewModel(pSensor)));

            // actions no longer associated with the sensor
            myActionToView.Keys.Except(pActions)
                    .Select(a => myActionToView[a])
                    .ForEach(avm => avm.ReferencingObjects.Remove(r => r.Object.Equals(pSensor)));

            // actions associated with the sensor get a fresh reference to it
            var associatedViews = pActions.Select(a => myActionToView[a]).Where(avm => avm.ReferencingObjects.Any(r => r.Object.Equals(pSensor)));

            // associatedViews is evaluated lazily here, after the first pass, so it includes views
            // that pass just added.
            foreach (var view in associatedViews)
            {
                // The index cannot be negative, because associatedViews keeps only views that
                // already contain the sensor.
                var index = view.ReferencingObjects.FindIndex(r => r.Object.Equals(pSensor));
                // Replacing through the indexer keeps the entry at its position in the list,
                // unlike a remove followed by an add.
                view.ReferencingObjects[index] = new ReferencingObjectViewModel(pSensor);
            }
        }
    }
}
