/*
 * Hides sensor rows whose combined state status is not in a bound collection of statuses. The
 * StatusFilter property's change callback moves the CollectionChanged subscription from the old
 * collection to the new one. Each later change to the collection refreshes the grid, so
 * ProcessEvent is run again for each sensor. A null or empty filter leaves every row untouched.
 */
using DevExpress.Xpf.Grid;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.Behaviors;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
	public class StatusFilterBehavior : FilterBehaviorBase
	{
		/// <summary>
		/// Registered without a default value, so StatusFilter stays null until it is set or bound,
		/// and until then nothing is filtered.
		/// </summary>
		private static readonly DependencyProperty StatusFilterProperty = DependencyProperty.Register("StatusFilter", typeof(ObservableCollection<CombinedSensorStateStatus>), typeof(StatusFilterBehavior), new PropertyMetadata(new PropertyChangedCallback(OnStatusFilterChanged)));
		public ObservableCollection<CombinedSensorStateStatus> StatusFilter
		{
			get { return (ObservableCollection<CombinedSensorStateStatus>)GetValue(StatusFilterProperty); }
			set { SetValue(StatusFilterProperty, value); }
		}

		private static void OnStatusFilterChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pEvent)
		{
			StatusFilterBehavior statusFilterBehavior = (StatusFilterBehavior)pSender;
			ObservableCollection<CombinedSensorStateStatus> observableCollection = pEvent.OldValue as ObservableCollection<CombinedSensorStateStatus>;

			if (observableCollection != null)
			{
				// Unsubscribing means a collection that has been replaced no longer triggers
				// refreshes of this grid.
				observableCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(statusFilterBehavior.OnStatusFilterCollectionChanged);
			}
			ObservableCollection<CombinedSensorStateStatus> observableCollection2 = pEvent.NewValue as ObservableCollection<CombinedSensorStateStatus>;

			if (observableCollection2 != null)
			{
				observableCollection2.CollectionChanged += new NotifyCollectionChangedEventHandler(statusFilterBehavior.OnStatusFilterCollectionChanged);
			}
		}

		/// <summary>
		/// Any add, remove or reset in the collection refreshes the grid's data, so the filter is
		/// applied again without rebinding.
		/// </summary>
		private void OnStatusFilterCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pEvent)
		{
			((DataControlBase)base.AssociatedObject).RefreshData();
		}

		protected override void ProcessEvent(SensorViewModel pSensorViewModel, Action<bool> pSetHandled, Action<bool> pSetVisible)
		{
			ObservableCollection<CombinedSensorStateStatus> statusFilter = StatusFilter;
			if (statusFilter == null)
			{
				return;
			}
			if (StatusFilter.IsEmpty())
			{
				return;
			}
			CombinedSensorStateStatus? combinedStateStatus = pSensorViewModel.CombinedStateStatus;
			// A sensor with no status is hidden whenever the filter is non-empty. If the filter
			// holds one status, a sensor with any other status is hidden and marked handled, while
			// a matching sensor gets neither callback and is left to other processing.
			if (!combinedStateStatus.HasValue || !StatusFilter.Contains(pSensorViewModel.CombinedStateStatus.Value))
			{
				pSetVisible.Invoke(false);
				pSetHandled.Invoke(true);
			}
		}
	}
}
