/*
 * Holds display state for one row of a sensors overview. RowViewModelBase gives every column an
 * empty or unnotified default, and SensorViewModel fills the columns from a wrapped Sensor and
 * from status reports. Changes to the sensor's configuration arrive through Update(Sensor), which
 * must carry an equal sensor; it drops the cached dependency path and announces that all
 * properties changed. Status reports arrive through Update(SensorStatusInformation), and
 * ClearStatusInformation resets them. Setting LastStatus refreshes the status icon and text and
 * re-announces the combined state properties, which are computed from the sensor's state and last
 * status using a shared static icon table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media.Imaging;
using JetBrains.Annotations;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.GUI.Resources;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.SensorControls;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
    /// <summary>
    /// Base for overview rows; a column that a row type does not supply returns null, so its bound
    /// cell stays empty.
    /// </summary>
    public abstract class RowViewModelBase : ObservableObject
    {
        private BitmapSource mIconLarge;
        private BitmapSource mIconMedium;
        private BitmapSource mIconSmall;
        private DateTime? mLastCheckTime;
        private DateTime? mLastErrorCheckTime;
        private SensorStatus? mLastStatus;
        private DateTime? mLastWarningCheckTime;
        private GroupViewModel mParent;
        private string mTypeDisplayName;

        public abstract string Name { get; }

        public virtual string CheckInterval
        {
            get { return null; }
        }

        public virtual CombinedSensorStateStatus? CombinedStateStatus
        {
            get { return default(CombinedSensorStateStatus?); }
        }

        public virtual BitmapSource CombinedStateStatusIcon
        {
            get { return null; }
        }

        public virtual string CombinedStateStatusString
        {
            get { return null; }
        }

        public virtual string Description
        {
            get { return null; }
        }

        /// <summary>
        /// Setters in this base only store the value and raise no change notification;
        /// SensorViewModel overrides the time and status properties to add notification.
        /// </summary>
        public virtual BitmapSource IconLarge
        {
            get { return mIconLarge; }
            protected set { mIconLarge = value; }
        }

        public virtual BitmapSource IconMedium
        {
            get { return mIconMedium; }
            protected set { mIconMedium = value; }
        }

        public virtual BitmapSource IconSmall
        {
            get { return mIconSmall; }
            protected set { mIconSmall = value; }
        }

        public virtual DateTime? LastCheckTime
        {
            get { return mLastCheckTime; }
            protected set { mLastCheckTime = value; }
        }

        public virtual DateTime? LastErrorCheckTime
        {
            get { return mLastErrorCheckTime; }
            protected set { mLastErrorCheckTime = value; }
        }

        public virtual SensorStatus? LastStatus
        {
            get { return mLastStatus; }
            protected set { mLastStatus = value; }
        }

        public virtual DateTime? LastWarningCheckTime
        {
            get { return mLastWarningCheckTime; }
            protected set { mLastWarningCheckTime = value; }
        }

        public virtual string ParentSensorFullPath
        {
            get { return null; }
        }

        public virtual string ParentSensorName
        {
            get { return null; }
        }

        /// <summary>
        /// May be null when the row has no owning group view model; only this assembly can reassign
        /// it.
        /// </summary>
        [CanBeNull]
        public GroupViewModel Parent
        {
            get { return mParent; }
            internal set { mParent = value; }
        }

        public virtual StatusCountCollection SensorStatusCounts
        {
            get { return null; }
        }

        public virtual string Target
        {
            get { return null; }
        }

        public virtual string TypeDisplayName
        {
            get { return mTypeDisplayName; }
            protected set { mTypeDisplayName = value; }
        }

        protected RowViewModelBase(GroupViewModel pParent)
        {
            Parent = pParent;
        }
    }

    /// <summary>
    /// Wraps one Sensor; IEditableViewModel exposes the same Sensor as its editable object.
    /// </summary>
    public sealed class SensorViewModel : RowViewModelBase, IEditableViewModel<Sensor>
    {
        /// <summary>
        /// Keys are boxed enums of three different types, and a boxed enum only equals a value of
        /// its own enum type, so CombinedSensorStateStatus.Paused and SensorState.Paused are
        /// separate entries even though they map to the same image. Each lookup below relies on its
        /// enum value being present here, or the indexer throws.
        /// </summary>
        private static readonly IDictionary<Enum, BitmapSource> sStatusIcons = new Dictionary<Enum, BitmapSource>
        {
            {CombinedSensorStateStatus.Deactivated, Images.state_deactivated_12x.ToBitmapImage()},
            {CombinedSensorStateStatus.Paused, Images.state_paused_12x.ToBitmapImage()},
            {CombinedSensorStateStatus.Unknown, Images.status_undefined_12x.ToBitmapImage()},
            {CombinedSensorStateStatus.Ok, Images.status_ok_12x.ToBitmapImage()},
            {CombinedSensorStateStatus.Warning, Images.status_warning_12x.ToBitmapImage()},
            {CombinedSensorStateStatus.Error, Images.status_error_12x.ToBitmapImage()},
            {SensorState.Activated, Images.state_activated_12x.ToBitmapImage()},
            {SensorState.Paused, Images.state_paused_12x.ToBitmapImage()},
            {SensorState.Deactivated, Images.state_deactivated_12x.ToBitmapImage()},
            {SensorStatus.OK, Images.status_ok_12x.ToBitmapImage()},
            {SensorStatus.WARNING, Images.status_warning_12x.ToBitmapImage()},
            {SensorStatus.ERROR, Images.status_error_12x.ToBitmapImage()}
        };

        private Sensor mSensor;
        private BitmapSource mLastStatusIcon;
        private DateTime? mLastCheckTime;
        private DateTime? mLastErrorCheckTime;
        private DateTime? mLastWarningCheckTime;
        private SensorStatus? mLastStatus;
        private string mLastStatusString;
        private string mParentSensorFullPath;

        /// <summary>
        /// Builds a fresh trigger configuration view model on every read and returns its generated
        /// description of when the sensor runs.
        /// </summary>
        public override string CheckInterval
        {
            get
            {
                var configurationViewModel = new SensorTriggerConfigurationViewModel {Sensor = mSensor};

                return configurationViewModel.CreateDescription();
            }
        }

        /// <summary>
        /// Also recreated on each read, so the value always reflects the current mSensor after
        /// Update(Sensor).
        /// </summary>
        public TriggerType TriggerType
        {
            get
            {
                var configurationViewModel = new SensorTriggerConfigurationViewModel {Sensor = mSensor};

                return configurationViewModel.TriggerType;
            }
        }

        /// <summary>
        /// The sensor's state wins over its last result: a paused or deactivated sensor reports
        /// that state whatever it last measured, and only an activated sensor falls through to
        /// LastStatus. For example, State Activated with LastStatus WARNING gives Warning.
        /// </summary>
        public override CombinedSensorStateStatus? CombinedStateStatus
        {
            get
            {
                if (State == SensorState.Paused)
                    return CombinedSensorStateStatus.Paused;

                if (State == SensorState.Deactivated)
                    return CombinedSensorStateStatus.Deactivated;

                if (LastStatus == null)
                    return CombinedSensorStateStatus.Unknown;

                if (LastStatus == SensorStatus.OK)
                    return CombinedSensorStateStatus.Ok;

                if (LastStatus == SensorStatus.WARNING)
                    return CombinedSensorStateStatus.Warning;

                if (LastStatus == SensorStatus.ERROR)
                    return CombinedSensorStateStatus.Error;

                // Reached only for a SensorStatus value other than OK, WARNING or ERROR.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The nullable value boxes as the underlying CombinedSensorStateStatus, so it finds the
        /// combined entries of the icon table rather than the SensorState ones.
        /// </summary>
        public override BitmapSource CombinedStateStatusIcon
        {
            get { return sStatusIcons[CombinedStateStatus]; }
        }

        public override string CombinedStateStatusString
        {
            get
            {
                // A paused sensor shows the formatted resume time in local time instead of the
                // plain name; this assumes PausedUntilUtc has a value whenever the state is
                // Paused, otherwise .Value throws.
                if (CombinedStateStatus != CombinedSensorStateStatus.Paused)
                    return CombinedStateStatus.GetDisplayName();

                return SensorViewModelResources.dar.FormatString(mSensor.PausedUntilUtc.Value.ToLocalTime());
            }
        }

        public override string Description
        {
            get { return mSensor.Information; }
        }

        /// <summary>
        /// Kept in the ObservableObject value store, so setting it raises change notification
        /// through SetValue.
        /// </summary>
        public bool HasStatusCounts
        {
            get { return GetValue<bool>(); }
            private set { SetValue(value); }
        }

        public override DateTime? LastCheckTime
        {
            get { return mLastCheckTime; }
            // Skips notification when the value is unchanged, so repeated status reports with the
            // same time do not refresh bindings.
            protected set
            {
                if (Equals(mLastCheckTime, value))
                    return;

                mLastCheckTime = value;
                OnPropertyChanged(() => LastCheckTime);
            }
        }

        public override DateTime? LastErrorCheckTime
        {
            get { return mLastErrorCheckTime; }
            protected set
            {
                if (Equals(mLastErrorCheckTime, value))
                    return;

                mLastErrorCheckTime = value;
                OnPropertyChanged(() => LastErrorCheckTime);
            }
        }

        public override SensorStatus? LastStatus
        {
            get { return mLastStatus; }
            protected set
            {
                // Stops here on an equal value, so the dependent icon, text and combined
                // properties below are only recomputed on a real change.
                if (Equals(mLastStatus, value))
                    return;

                var oldValue = mLastStatus;
                mLastStatus = value;
                OnPropertyChanged(() => LastStatus, oldValue, mLastStatus);

                // A null status falls back to the Unknown entries, so the icon and text are never
                // left empty after a reset.
                LastStatusIcon = LastStatus != null ? sStatusIcons[LastStatus.Value] : sStatusIcons[CombinedSensorStateStatus.Unknown];
                LastStatusString = LastStatus != null ? LastStatus.Value.GetDisplayName() : CombinedSensorStateStatus.Unknown.GetDisplayName();

                // These three properties have no setter and are computed from LastStatus, so they
                // must be announced by hand or bindings keep showing the old combined state.
                OnPropertyChanged(() => CombinedStateStatus);
                OnPropertyChanged(() => CombinedStateStatusIcon);
                OnPropertyChanged(() => CombinedStateStatusString);
            }
        }

        public string LastStatusString
        {
            get { return mLastStatusString; }
            private set
            {
                if (Equals(mLastStatusString, value))
                    return;

                // Raises PropertyChanging before the field changes, so listeners can still read
                // the old text.
                OnPropertyChanging(() => LastStatusString);

                mLastStatusString = value;

                OnPropertyChanged(() => LastStatusString);
            }
        }

        public BitmapSource LastStatusIcon
        {
            get { return mLastStatusIcon; }
            private set
            {
                if (Equals(mLastStatusIcon, value))
                    return;

                mLastStatusIcon = value;
                OnPropertyChanged(() => LastStatusIcon);
            }
        }

        public override DateTime? LastWarningCheckTime
        {
            get { return mLastWarningCheckTime; }
            protected set
            {
                if (Equals(mLastWarningCheckTime, value))
                    return;

                mLastWarningCheckTime = value;
                OnPropertyChanged(() => LastWarningCheckTime);
            }
        }

        public override string Name
        {
            get { return mSensor.Name; }
        }

        /// <summary>
        /// Cached path of the sensor this one depends on, built from group names joined by "⏵" with
        /// the root group left out. For example, dependency "Disk" in group "Srv" inside group
        /// "Site" under the root gives "Site⏵Srv⏵Disk".
        /// </summary>
        public override string ParentSensorFullPath
        {
            get
            {
                // Without a dependency the cached field is returned, which is null after
                // construction or Update(Sensor).
                if (mSensor.DependsOnSensor == null)
                    return mParentSensorFullPath;

                if (mParentSensorFullPath != null)
                    return mParentSensorFullPath;

                var path = mSensor.DependsOnSensor.Name;

                var parent = mSensor.DependsOnSensor.ParentGroup;
                // Stops at a null parent as well as at the root group, so a group chain without a
                // root still gives a path.
                while (parent != null && parent.Guid != SensorGroup.RootGuid)
                {
                    path = parent.Name + "⏵" + path;

                    parent = parent.ParentGroup;
                }

                // Stores the result so later reads skip the walk until Update(Sensor) clears the
                // cache.
                return mParentSensorFullPath = path;
            }
        }

        public override string ParentSensorName
        {
            get
            {
                var sensor = mSensor.DependsOnSensor;

                return sensor == null ? null : sensor.Name;
            }
        }

        public Sensor Sensor
        {
            get { return mSensor; }
        }

        public SensorState State
        {
            get { return mSensor.State; }
        }

        /// <summary>
        /// Looks up by SensorState, so it returns the state image for Activated, Paused or
        /// Deactivated, not a status image.
        /// </summary>
        public BitmapSource StateImage
        {
            get { return sStatusIcons[State]; }
        }

        public string StateString
        {
            get
            {
                // Same paused-until formatting as CombinedStateStatusString, with the same
                // requirement that PausedUntilUtc be set.
                if (State != SensorState.Paused)
                    return State.GetDisplayName();

                return SensorViewModelResources.dar.FormatString(mSensor.PausedUntilUtc.Value.ToLocalTime());
            }
        }

        public StatusCountCollection StatusCounts
        {
            get { return mStatusCounts; }
        }

        public override string Target
        {
            get { return mSensor.Target; }
        }

        /// <summary>
        /// Created once and never replaced, so bindings to StatusCounts keep the same collection
        /// while Update and ClearStatusInformation change its contents.
        /// </summary>
        [NotNull]
        private readonly StatusCountCollection mStatusCounts = new StatusCountCollection();

        /// <summary>
        /// The icons and type display name come from the sensor's runtime type and are only set
        /// here, so Update(Sensor) does not refresh them.
        /// </summary>
        public SensorViewModel([NotNull] Sensor pSensor, GroupViewModel pParentViewModel)
            : base(pParentViewModel)
        {
            mSensor = pSensor;

            // The null-conditional leaves the icon null when the type supplies no image of that
            // size.
            IconLarge = mSensor.GetType().GetIcon(IconSize.Large)?.ToBitmapImage();
            IconMedium = mSensor.GetType().GetIcon(IconSize.Medium)?.ToBitmapImage();
            IconSmall = mSensor.GetType().GetIcon(IconSize.Small)?.ToBitmapImage();
            TypeDisplayName = mSensor.GetType().GetDisplayName();
        }

        /// <summary>
        /// Going through the property setters raises all change notifications, and LastStatus =
        /// null switches the status icon and text to Unknown.
        /// </summary>
        public void ClearStatusInformation()
        {
            LastStatus = null;
            LastCheckTime = null;
            LastWarningCheckTime = null;
            LastErrorCheckTime = null;
            StatusCounts.Clear();
            HasStatusCounts = false;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Replaces the wrapped instance with a newer copy of the same sensor; identity is decided
        /// by Sensor.Equals.
        /// </summary>
        public void Update([NotNull] Sensor pSensor)
        {
            if (!mSensor.Equals(pSensor))
                throw new ArgumentException("Sensor is different from the one belonging to this view model.", "pSensor");

            mSensor = pSensor;
            // The dependency or its groups may have changed, so the cached path must be rebuilt on
            // the next read.
            mParentSensorFullPath = null;

            // Most properties read straight from mSensor, so one notification for all of them
            // refreshes every bound column.
            OnAllPropertiesChanged();
        }

        /// <summary>
        /// Applies a status report through the notifying setters, so only changed values raise
        /// events.
        /// </summary>
        public void Update([NotNull] SensorStatusInformation pInformation)
        {
            LastStatus = pInformation.LastStatus;
            LastCheckTime = pInformation.LastCheckTime;
            LastWarningCheckTime = pInformation.LastWarningCheckTime;
            LastErrorCheckTime = pInformation.LastErrorCheckTime;

            // Counts are merged key by key: a key missing from the report keeps its earlier count
            // instead of being removed.
            foreach (var kvp in pInformation.StatusCounts)
                StatusCounts[kvp.Key] = kvp.Value;

            // True when any reported count is above zero; for example counts OK 0 and ERROR 2 give
            // true, and an empty report gives false.
            HasStatusCounts = pInformation.StatusCounts.Any(pKVP => pKVP.Value > 0);
        }

        /// <summary>
        /// Lets generic editing code reach the wrapped sensor without a cast.
        /// </summary>
        Sensor IEditableViewModel<Sensor>.EditableObject
        {
            get { return Sensor; }
        }
    }
}
