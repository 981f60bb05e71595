/*
 * Wraps one action for the actions overview, exposing its name, description, category, type name,
 * icons and a bulleted list of the objects that refer to it. The constructor fills the
 * referencing-object collection first and only then subscribes to it and to the repository's
 * Changed event. When the repository reports an update containing an action equal to the wrapped
 * one, that instance replaces the wrapped one and every property is re-announced on the UI
 * dispatcher. HasReferencingObjects follows whether the collection is non-empty. Dispose()
 * detaches from the repository.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Properties;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.ActionsOverview
{
    public sealed class ActionViewModel : ObservableObject, IDisposable, IEditableViewModel<Actions.Action>
    {
        #region fields

        private readonly IActionRepository mActionRepository;

        private bool mHasReferencingObjects;

        private Actions.Action mAction;

        private readonly ObservableCollection<ReferencingObjectViewModel>
            mReferencingObjects = new ObservableCollection<ReferencingObjectViewModel>();

        private readonly BitmapImage mIconLarge;

        private readonly BitmapImage mIconSmall;

        private bool mIsDisposed;

        #endregion //fields


        #region Properties

        public Actions.Action Action
        {
            get { return mAction; }
            private set { mAction = value; }
        }


        public string AssociatedSensorsString
        {
            get
            {
                // Each name gets a bullet prefix, the lines are sorted and joined with newlines,
                // so references "B" and "A" give " ● A" above " ● B".
                var lAssociatedSensors = this.ReferencingObjects
                    .Select(lReference => $" ● {lReference.Name}")
                    .OrderBy(lName => lName)
                    .ToString(Environment.NewLine);

                // Falls back to the resource text when the joined result is null or empty, as with
                // no references.
                return lAssociatedSensors.IsNotNullOrEmpty()
                    ? lAssociatedSensors
                    : ActionsOverviewResources.NoAssociatedSensor;
            }
        }


        public string Category
        {
            get
            {
                // The concrete action type must carry TypeCategoryAttribute, or GetCustomAttribute
                // returns null and this getter throws; the unboxing cast also throws unless
                // Category's value is an ActionCategory.
                var lActionCategory =
                    (ActionCategory)
                    (object)Action.GetType().GetCustomAttribute<TypeCategoryAttribute>().Category;

                return lActionCategory.GetDisplayName();
            }
        }


        public string Description
        {
            get { return Action.Description; }
        }


        public bool HasReferencingObjects
        {
            get { return mHasReferencingObjects; }
            private set
            {
                // Raises the notification only on a real change, so repeated recomputation stays
                // quiet.
                if (!Equals(mHasReferencingObjects, value))
                {
                    mHasReferencingObjects = value;
                    OnPropertyChanged(() => HasReferencingObjects);
                }
            }
        }


        public BitmapImage IconLarge
        {
            get { return mIconLarge; }
        }


        public BitmapImage IconSmall
        {
            get { return mIconSmall; }
        }


        public string Name
        {
            get { return Action.Name; }
        }


        public ObservableCollection<ReferencingObjectViewModel>
            ReferencingObjects
        {
            get { return mReferencingObjects; }
        }


        public string TypeDisplayName
        {
            get { return Action.GetType().GetDisplayName(); }
        }

        #endregion //Properties


        #region ctors

        public ActionViewModel
            (Actions.Action pAction,
             IEnumerable<IDescriptive> pReferencingObjects,
             IActionRepository pActionRepository)
        {
            Action = pAction;

            // A null sequence leaves the collection empty and HasReferencingObjects false.
            if (pReferencingObjects.IsNotNull())
            {
                pReferencingObjects
                    .Select(lReferencingObject =>
                            new ReferencingObjectViewModel(lReferencingObject))
                    .ForEach(ReferencingObjects.Add);
            }


            mActionRepository = pActionRepository;
            // The repository now holds a reference to this handler until Dispose(true) removes it.
            mActionRepository.Changed += ActionRepositoryChanged;

            // Subscribed only after the initial items are added, so HasReferencingObjects is set
            // once here from the initial items.
            ReferencingObjects.CollectionChanged += ReferencingObjectsChanged;
            HasReferencingObjects = ReferencingObjects.Any();

            // Icons are looked up from the runtime action type; the small one uses Small, the
            // large one Medium, and a missing icon leaves the field null.
            mIconSmall = pAction.GetType().GetIcon(IconSize.Small)?.ToBitmapImage();
            mIconLarge = pAction.GetType().GetIcon(IconSize.Medium)?.ToBitmapImage();
        }


        #endregion //ctors


        #region private methods

        private void ActionRepositoryChanged
            (object pSender,
             ActionRepositoryChangedEventArgs pEventArgs)
        {
            // Only updates matter here; other change kinds are ignored.
            if (pEventArgs.Action != RepositoryChangedAction.Update)
            {
                return;
            }

            // Matching relies on Action.Equals, so the incoming item is a separate instance equal
            // to the current one; SingleOrDefault throws if more than one item matches.
            var lChangedAction =
                pEventArgs.Items.SingleOrDefault(lItem => lItem.Equals(Action));

            if (lChangedAction.IsNotNull())
            {
                Action = lChangedAction;

                // Runs the notifications synchronously on the UI thread's dispatcher; this needs
                // Application.Current to be non-null.
                Application.Current.Dispatcher.Invoke(OnAllPropertiesChanged);
            }
        }

        #endregion //private methods


        #region IDisposable Member

        public bool IsDisposed
        {
            get { return mIsDisposed; }
            private set { mIsDisposed = value; }
        }


        /// <summary>
        /// The finalizer only marks the object disposed and does not touch the repository
        /// subscription.
        /// </summary>
        ~ActionViewModel()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// The IsDisposed guard turns later calls into no-ops, so the handler is removed at most
        /// once.
        /// </summary>
        private void Dispose(bool pDisposeManagedResources)
        {
            if (!IsDisposed)
            {
                if (pDisposeManagedResources)
                {
                    mActionRepository.Changed -= ActionRepositoryChanged;
                }

                IsDisposed = true;
            }
        }

        #endregion //IDisposable Member


        #region IEditableViewModel<Actions.Action> Member

        /// <summary>
        /// Exposes the current wrapped action, which can be replaced by a repository update after
        /// construction.
        /// </summary>
        Actions.Action IEditableViewModel<Actions.Action>.EditableObject
        {
            get { return Action; }
        }

        #endregion //IEditableViewModel<Actions.Action> Member


        #region event handler

        private void ReferencingObjectsChanged
            (object pSender,
             NotifyCollectionChangedEventArgs pE)
        {
            // Recomputed on every add, remove, replace or reset of the collection.
            HasReferencingObjects = ReferencingObjects.Any();
        }

        #endregion //event handler
    }
}
