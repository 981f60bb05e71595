/*
 * Customizes how a DevExpress grid groups sensor rows and what text its group rows show.
 * OnCustomColumnGroup passes each pair of rows to getComparer, which decides whether they share a
 * group and in what order groups appear. OnCustomGroupDisplayText asks getGroupText for the
 * header. Both handle three cases: the Name column groups by first character, the CheckInterval
 * column groups by trigger kind or by an interval bucket from mIntervalHeaders, and GroupViewModel
 * rows are kept apart from sensor rows. The handlers are added in OnAttached and removed in
 * OnDetaching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.SensorControls;
using Cysaren.ServerSentinel.Sensors;

using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView {
    /// <summary>
    /// Declared from the shortest bucket to the longest. getComparer compares these values, so this
    /// order is the order in which interval groups are sorted.
    /// </summary>
    internal enum IntervalGroupHeaders {
        Minute,
        Minute5,
        Minute15,
        Minute30,
        Hour,
        Hour2,
        Hour6,
        Hour12,
        Hour24,
        HourGreater
    }

    internal class TableGroupBehavior : Behavior<GridControl> {
        /// <summary>
        /// One interval bucket: a range (IntervalStart, IntervalStop] paired with its sort key and
        /// display header.
        /// </summary>
        internal class IntervalHeader {
            private readonly TimeSpan _intervalStart;
            public TimeSpan IntervalStart => this._intervalStart;

            private readonly TimeSpan _intervalStop;
            public TimeSpan IntervalStop => this._intervalStop;

            private readonly IntervalGroupHeaders _key;
            public IntervalGroupHeaders Key => this._key;

            private readonly string _header;
            public string Header => this._header;

            public IntervalHeader(TimeSpan pIntervalStart, TimeSpan pIntervalStop, 
                                  IntervalGroupHeaders pKey, string pHeader) {
                // Equal bounds are accepted; only a start that lies beyond the stop is rejected.
                if (pIntervalStart > pIntervalStop) 
                    throw new Jam.InvalidArgumentException(string.Format(CultureInfo.CurrentCulture,
                            "{0} is greater than {1} ", nameof(pIntervalStart), nameof(pIntervalStop)));

                this._intervalStart = pIntervalStart;
                this._intervalStop = pIntervalStop;
                this._key = pKey;
                this._header = pHeader;
            }


            /// <summary>
            /// Excludes the start and includes the stop, so a value on a boundary belongs to the
            /// lower bucket: 60 seconds matches Minute, not Minute5, and 90 minutes matches Hour2.
            /// </summary>
            public bool Includes(TimeSpan pInterval) => this.IntervalStart < pInterval &&
                                                        this.IntervalStop >= pInterval;
        }

        /// <summary>
        /// The buckets are contiguous, with each stop equal to the next start. Every positive
        /// TimeSpan up to MaxValue therefore matches exactly one header, as the Single calls
        /// require. A zero or negative interval matches none, and Single throws.
        /// </summary>
        private readonly ICollection<IntervalHeader> mIntervalHeaders =
            new List<IntervalHeader> {
                new IntervalHeader(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(60), IntervalGroupHeaders.Minute,
                                   SensorsViewResources.CustomColumnGroudHeader_1Minute),
                new IntervalHeader(TimeSpan.FromSeconds(60), TimeSpan.FromMinutes(5), IntervalGroupHeaders.Minute5,
                                   SensorsViewResources.CustomColumnGroudHeader_5Minute),
                new IntervalHeader(TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(15), IntervalGroupHeaders.Minute15,
                                   SensorsViewResources.CustomColumnGroudHeader_15Minute),
                new IntervalHeader(TimeSpan.FromMinutes(15), TimeSpan.FromMinutes(30), IntervalGroupHeaders.Minute30,
                                   SensorsViewResources.CustomColumnGroudHeader_30Minute),
                new IntervalHeader(TimeSpan.FromMinutes(30), TimeSpan.FromHours(1), IntervalGroupHeaders.Hour,
                                   SensorsViewResources.CustomColumnGroudHeader_1Hour),
                new IntervalHeader(TimeSpan.FromHours(1), TimeSpan.FromHours(2), IntervalGroupHeaders.Hour2,
                                   SensorsViewResources.CustomColumnGroudHeader_2Hour),
                new IntervalHeader(TimeSpan.FromHours(2), TimeSpan.FromHours(6), IntervalGroupHeaders.Hour6,
                                   SensorsViewResources.CustomColumnGroudHeader_6Hour),
                new IntervalHeader(TimeSpan.FromHours(6), TimeSpan.FromHours(12), IntervalGroupHeaders.Hour12,
                                   SensorsViewResources.CustomColumnGroudHeader_12Hour),
                new IntervalHeader(TimeSpan.FromHours(12), TimeSpan.FromHours(24), IntervalGroupHeaders.Hour24,
                                   SensorsViewResources.CustomColumnGroudHeader_24Hour),
                new IntervalHeader(TimeSpan.FromHours(24), TimeSpan.MaxValue, IntervalGroupHeaders.HourGreater,
                                   SensorsViewResources.CustomColumnGroudHeader_Greater24Hour)
            };


        protected override void OnAttached() {
            AssociatedObject.CustomColumnGroup += OnCustomColumnGroup;
            AssociatedObject.CustomGroupDisplayText += OnCustomGroupDisplayText;
            base.OnAttached();
        }

        protected override void OnDetaching() {
            AssociatedObject.CustomColumnGroup -= OnCustomColumnGroup;
            AssociatedObject.CustomGroupDisplayText -= OnCustomGroupDisplayText;
            base.OnDetaching();
        }

        /// <summary>
        /// Fetches the row objects behind both list indexes, because grouping depends on the
        /// sensor's triggers and not only on the cell values. Setting Handled makes the grid use
        /// Result, and rows that compare as 0 land in the same group.
        /// </summary>
        private void OnCustomColumnGroup(object sender, CustomColumnSortEventArgs e) {
            GridControl view = (GridControl)sender;

            object v1 = view.GetRowByListIndex(e.ListSourceRowIndex1);
            object v2 = view.GetRowByListIndex(e.ListSourceRowIndex2);

            e.Result = this.getComparer(e.Value1, e.Value2, v1, v2, e.Column.FieldName, e.SortOrder); 
            e.Handled = true;
        }

        private int getComparer(object pValue1, object pValue2, object pV1Row, object pV2Row, string pFieldName, ColumnSortOrder pSortOrder) {
            // In the Name column only the first character counts, so names starting with the same
            // character share a group, ordered by character code.
            bool isGroupingField = pFieldName.Equals(ExtensionMethods.TExtensions.GetPropertyName<RowViewModelBase, string>(null, x => x.Name), StringComparison.Ordinal);

            if (isGroupingField) return Comparer.Default.Compare(pValue1.ToString().First(), pValue2.ToString().First());

            SensorViewModel lRow1 = pV1Row as SensorViewModel;
            SensorViewModel lRow2 = pV2Row as SensorViewModel;

            if (lRow1 != null && lRow2 != null) {
                // EndsWith also lets a field path that ends in the CheckInterval property name
                // match.
                if (pFieldName.EndsWith(ExtensionMethods.TExtensions.GetPropertyName<SensorViewModel, string>(lRow1, x => x.CheckInterval), StringComparison.Ordinal)) {
                    // When both sensors have a cron trigger, they group and sort by TriggerType
                    // alone, so two daily sensors fall together whatever their schedules.
                    if (lRow1.Sensor.Triggers.Any(x => x is CronTrigger) && lRow2.Sensor.Triggers.Any(x => x is CronTrigger)) {
                        return Comparer.Default.Compare(lRow1.TriggerType, lRow2.TriggerType);
                    }

                    // Only the first interval trigger is used; a sensor without one gets null
                    // here.
                    TimeSpan? ts1 = lRow1.Sensor.Triggers.OfType<IntervalTrigger>().FirstOrDefault()?.Interval;
                    TimeSpan? ts2 = lRow2.Sensor.Triggers.OfType<IntervalTrigger>().FirstOrDefault()?.Interval;

                    IntervalHeader lFound1 = null,
                                   lFound2 = null;

                    if (ts1.HasValue)
                        lFound1 = this.mIntervalHeaders.Single(key => key.Includes(ts1.Value));
                    
                    if (ts2.HasValue)
                        lFound2 = this.mIntervalHeaders.Single(key => key.Includes(ts2.Value));

                    // Two sensors in the same bucket, such as 3 and 4 minutes (both Minute5),
                    // compare equal and share a group. A null key sorts before any bucket.
                    return Comparer.Default.Compare(lFound1?.Key, lFound2?.Key);
                }

                // Other columns of sensor rows use the default comparison of their cell values.
                return Comparer.Default.Compare(pValue1, pValue2);
            }

            GroupViewModel lGroup1 = pV1Row as GroupViewModel;
            GroupViewModel lGroup2 = pV2Row as GroupViewModel;

            // Group rows all compare equal, so they form one group, which getGroupText labels with
            // the Groups header.
            if (lGroup1 != null && lGroup2 != null) return 0;

            // A group row compared with a non-group row comes first in ascending order, and the
            // sign is inverted for descending order. The next block mirrors this when the group
            // row is the second argument.
            if (lGroup1 != null) {
                if (pSortOrder == ColumnSortOrder.Ascending) {
                    return -1;
                }

                return 1;
            }

            if (lGroup2 != null) {
                if (pSortOrder == ColumnSortOrder.Ascending) {
                    return 1;
                }

                return -1;
            }

            // Reached when neither row is a group row and the two are not both sensors. Such pairs
            // compare equal.
            return 0;
        }

      private void OnCustomGroupDisplayText(object sender, CustomGroupDisplayTextEventArgs e) {
         e.DisplayText = this.getGroupText(e.Column.FieldName, e.Value, e.Row);
         e.Handled = true;
      }
      
      
        private string getGroupText(string pPropertyName, object pValue, object pRow) {
            // The header of a Name group is the value's first character, matching how getComparer
            // grouped it.
            if (pPropertyName.Equals(ExtensionMethods.TExtensions.GetPropertyName<RowViewModelBase, string>(null, x => x.Name), StringComparison.Ordinal)) {
                if (pValue == null) return null;
                return pValue.ToString()[0].ToString(CultureInfo.CurrentCulture);
            }

            SensorViewModel lRow = pRow as SensorViewModel;
            if (lRow != null && pPropertyName.EndsWith(ExtensionMethods.TExtensions.GetPropertyName<SensorViewModel, string>(lRow, x => x.CheckInterval), StringComparison.Ordinal)) {
                // Simple triggers show the header of their interval bucket. Daily, Weekly and
                // Monthly show fixed texts. Any other trigger type falls through to the general
                // cases below.
                switch (lRow.TriggerType) {
                    case TriggerType.Simple:
                        // Takes the first interval trigger, the same one getComparer used to pick
                        // the bucket.
                        TimeSpan iTi = lRow.Sensor.Triggers.OfType<IntervalTrigger>().First().Interval;

                        return this.toIntervalString(iTi);
                    case TriggerType.Daily:
                        return SensorsViewResources.CustomColumnGroupHeader_Daily;
                    case TriggerType.Weekly:
                        return SensorsViewResources.CustomColumnGroupHeader_Weekly;
                    case TriggerType.Monthly:
                        return SensorsViewResources.CustomColumnGroupHeader_Monthly;
                }
            }

            if (pRow is GroupViewModel) return SensorsViewResources.CustomColumnGroupHeader_Groups;
            // Any other value shows its string form; null shows an empty string.
            return pValue?.ToString() ?? string.Empty;
        }

        private string toIntervalString(TimeSpan pSensorInterval) {
            // Returns the header of the single bucket that holds the interval; for example, 2
            // hours gives the Hour2 header text.
            return this.mIntervalHeaders.Single(key => key.Includes(pSensorInterval)).Header;
        }

    }
}
