/*
 * Presents one sensor group as a tree row whose child rows (sensors or nested groups) are kept in
 * an observable collection. Adding or removing a child wires or unwires its change notifications
 * and sets or clears the parent link on both the child row and its underlying model. Whenever a
 * child's status or counts change, the group recomputes its per-status totals. If a total moved,
 * it raises its own count notification, which lets the change roll up through every ancestor
 * group. The combined status is derived from these totals.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Linq;

  using Cysaren.DataModel.Sensors;
  using Cysaren.ExtensionMethods;
  using Cysaren.ServerSentinel.GUI.Commands;
  using Cysaren.ServerSentinel.Group;
  using Cysaren.ServerSentinel.Sensors;
  using Jam.Utils;

  public sealed class GroupViewModel : RowViewModelBase, IEditableViewModel<SensorGroup>
  {
    #region Fields
    //******************************

    private readonly StatusCountCollection mStatusCounts = new StatusCountCollection();

    private readonly ObservableCollection<RowViewModelBase> mChildren = new ObservableCollection<RowViewModelBase>();
    /// <summary>
    /// Cached flag for whether any total is above zero, kept so bindings are notified only when it
    /// flips.
    /// </summary>
    private bool mHasStatusCounts;
    private SensorGroup mSensorGroup;

    //******************************
    #endregion

    #region Constructors
    //******************************

    public GroupViewModel(SensorGroup pSensorGroup, GroupViewModel pParentViewModel = null)
      : base(pParentViewModel)
    {
      mSensorGroup = pSensorGroup;

      TypeDisplayName = mSensorGroup.GetType().GetDisplayName();

      // Subscribed here so that every child added later, including the first, goes through the
      // wiring in OnChildrenCollectionChanged.
      Children.CollectionChanged += OnChildrenCollectionChanged;

      // GetIcon may yield null, in which case the matching icon property stays null.
      IconSmall = SensorGroup.GroupIcon.GetIcon(IconSize.size16)?.ToBitmapImage();
      IconMedium = SensorGroup.GroupIcon.GetIcon(IconSize.size32)?.ToBitmapImage();
      IconLarge = SensorGroup.GroupIcon.GetIcon(IconSize.size48)?.ToBitmapImage();
    }

    //******************************
    #endregion

    #region Properties
    //******************************

    public ObservableCollection<RowViewModelBase> Children
    {
      get { return mChildren; }
    }

    /// <summary>
    /// Picks the worst status present, in the order Error, Warning, Ok, then Unknown when all are
    /// zero. For example, totals of Ok=3 and Error=1 give Error.
    /// </summary>
    public override CombinedSensorStateStatus? CombinedStateStatus
    {
      get
      {
        if (mStatusCounts[SensorStatus.ERROR] > 0)
        {
          return CombinedSensorStateStatus.Error;
        }

        if (mStatusCounts[SensorStatus.WARNING] > 0)
        {
          return CombinedSensorStateStatus.Warning;
        }

        if (mStatusCounts[SensorStatus.OK] > 0)
        {
          return CombinedSensorStateStatus.Ok;
        }

        return CombinedSensorStateStatus.Unknown;
      }
    }

    public override string Description
    {
      get { return SensorGroup.Description; }
    }

    public bool HasStatusCounts
    {
      get { return mHasStatusCounts; }
      set
      {
        // Skipping equal values avoids a change notification on every recount.
        if (mHasStatusCounts.Equals(value)) return;
        mHasStatusCounts = value;
        this.OnPropertyChanged(() => HasStatusCounts);
      }
    }

    public override StatusCountCollection SensorStatusCounts
    {
      get { return mStatusCounts; }
    }

    public override string Name
    {
      get { return SensorGroup.Name; }
    }

    public SensorGroup SensorGroup
    {
      get { return mSensorGroup; }
    }

    //******************************
    #endregion

    #region Methods
    //******************************

    private void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Only Add and Remove are handled; other actions leave links and counts as they are.
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:

          var added = e.NewItems.Cast<RowViewModelBase>();
          foreach (RowViewModelBase item in added)
          {
            // The link is set both on the row and on the model's ParentGroup, so the view tree and
            // the data tree stay in step.
            item.Parent = this;
            item.PropertyChanged += OnChildPropertyChanged;

            var sensorItem = item as SensorViewModel;
            if (sensorItem != null)
            {
              sensorItem.Sensor.ParentGroup = SensorGroup;
            }

            var groupItem = item as GroupViewModel;
            if (groupItem != null)
            {
              groupItem.SensorGroup.ParentGroup = SensorGroup;
            }

            // Totals are recomputed after each added item, so the counts match the children at
            // every step of the loop.
            UpdateCounts();
          }

          break;

        case NotifyCollectionChangedAction.Remove:
          var removed = e.OldItems.Cast<RowViewModelBase>();
          foreach (RowViewModelBase item in removed)
          {
            // Unsubscribing stops a detached child from still triggering recounts in this group.
            item.PropertyChanged -= OnChildPropertyChanged;
            item.Parent = null;

            var sensorItem = item as SensorViewModel;
            if (sensorItem != null)
            {
              sensorItem.Sensor.ParentGroup = null;
            }

            var groupItem = item as GroupViewModel;
            if (groupItem != null)
            {
              groupItem.SensorGroup.ParentGroup = null;
            }

            UpdateCounts();
          }

          break;
      }
    }

    private void OnChildPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var sensor = sender as SensorViewModel;

      if (sensor != null)
      {
        // A sensor affects the totals only through LastStatus, so other property changes are
        // ignored.
        bool stateChanged = object.Equals(e.PropertyName, ((SensorViewModel)sender).GetPropertyName(x => x.LastStatus));

        // A null property name means all properties changed, which may include LastStatus.
        if (stateChanged || e.PropertyName == null)
        {
          UpdateCounts();
        }
      }

      var group = sender as GroupViewModel;

      // A subgroup raises SensorStatusCounts only when its totals actually changed, and that is
      // what carries the recount one level up.
      if (group != null && object.Equals(e.PropertyName, ((GroupViewModel)sender).GetPropertyName(x => x.SensorStatusCounts)))
      {
        UpdateCounts();
      }
    }

    public void Update(SensorGroup pGroup)
    {
      // Only a newer copy of the same group, matched by Guid, may replace the held one; any other
      // group throws ArgumentException.
      if (mSensorGroup.Guid != pGroup.Guid)
      {
        throw new System.ArgumentException("Group is different from the one belonging to this view model.", "pGroup");
      }

      mSensorGroup = pGroup;

      // Name and Description read through the replaced group, so notifying all properties
      // refreshes them in bindings.
      OnAllPropertiesChanged();
    }

    /// <summary>
    /// Recomputes totals from scratch on every call, so repeated calls are harmless. Direct sensor
    /// children count only when in the Activated state and holding a status; subgroups contribute their
    /// own totals, so counts roll up through any depth. Example: two OK sensors plus a subgroup
    /// with 1 OK and 1 Error give Ok=3, Error=1.
    /// </summary>
    private void UpdateCounts()
    {
      var singleStatusCounts =
        Children.OfType<SensorViewModel>().
          Where(x => x.State == SensorState.Activated && x.LastStatus.HasValue).
          Select(x => x.LastStatus).GroupBy(x => x).
          ToDictionary(x => x.Key, x => x.Count());

      var composedStatusCounts =
        Children.OfType<GroupViewModel>().
          SelectMany(x => x.SensorStatusCounts).
          GroupBy(x => x.Status).
          ToDictionary(x => x.Key, x => x.Sum(y => y.Count));

      bool areCountsDifferent = false;
      // The |= operator does not short-circuit, so all three statuses are written even after an
      // earlier one reports a change.
      areCountsDifferent |= SetCount(SensorStatus.OK, singleStatusCounts.GetOrDefault(SensorStatus.OK, 0) + composedStatusCounts.GetOrDefault(SensorStatus.OK, 0));
      areCountsDifferent |= SetCount(SensorStatus.WARNING, singleStatusCounts.GetOrDefault(SensorStatus.WARNING, 0) + composedStatusCounts.GetOrDefault(SensorStatus.WARNING, 0));
      areCountsDifferent |= SetCount(SensorStatus.ERROR, singleStatusCounts.GetOrDefault(SensorStatus.ERROR, 0) + composedStatusCounts.GetOrDefault(SensorStatus.ERROR, 0));

      // Notifying only on a real change keeps the upward roll-up from firing when the totals
      // stayed the same.
      if (areCountsDifferent)
      {
        this.OnPropertyChanged(() => SensorStatusCounts);
        this.OnPropertyChanged(() => CombinedStateStatus);
      }

      HasStatusCounts = mStatusCounts.Any(x => x.Count > 0);
    }

    /// <summary>
    /// Returns true only when the stored total actually changed; for example, an old value of 2 and
    /// a new value of 2 gives false and no write.
    /// </summary>
    private bool SetCount(SensorStatus pStatus, int pCount)
    {
      int oldValue = mStatusCounts[pStatus];
      int newValue = pCount;

      if (oldValue == newValue)
      {
        return false;
      }

      mStatusCounts[pStatus] = pCount;
      return true;
    }

    //******************************
    #endregion

    #region Overrides
    //******************************

    public override string ToString()
    {
      // The group's name becomes the row's text wherever it is shown as a string.
      return Name;
    }

    //******************************
    #endregion

    #region IEditableViewModel<SensorGroup> Implementation
    //******************************
    SensorGroup IEditableViewModel<SensorGroup>.EditableObject
    {
      // Edits made through the interface act on the group currently held, which Update may have
      // replaced.
      get { return this.SensorGroup; }
    }

    //******************************
    #endregion
  }
}
