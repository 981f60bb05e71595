using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView
{
	/// <summary>
	/// ViewModel for GroupsView.
	/// </summary>
	public class GroupsViewModel : BaseViewModel
	{
		#region fields
		/// <summary>
		/// Will be true if something is pasting or copied
		/// </summary>
		bool mIsDataUpdating;
		/// <summary>
		/// Will be true if grid has focus
		/// </summary>
		bool mIsFocused;
		/// <summary>
		/// Will be true if data from db is loading
		/// </summary>
		bool mIsLoading;
		#endregion

		#region properties
		/// <summary>
		/// Copy command
		/// </summary>
		public System.Windows.Input.ICommand CopyCommand { get; set; }

		/// <summary>
		/// Paste command
		/// </summary>
		public System.Windows.Input.ICommand PasteCommand { get; set; }

		/// <summary>
		/// IsDataUpdating property
		/// </summary>
		public bool IsDataUpdating
		{
			get
			{
				return mIsDataUpdating;
			}
			set
			{
				// PropertyChanged is raised only on a real change, so bindings are not refreshed
				// for repeated values. The other setters follow the same rule.
				if (Equals(mIsDataUpdating, value))
					return;
				mIsDataUpdating = value;
				OnPropertyChanged(() => IsDataUpdating);
			}
		}

		/// <summary>
		/// IsFocused property.
		/// </summary>
		public bool IsFocused
		{
			get
			{
				return mIsFocused;
			}

			set
			{
				if (Equals(mIsFocused, value))
					return;
				mIsFocused = value;
				OnPropertyChanged(() => IsFocused);
			}
		}

		/// <summary>
		/// IsLoading property.
		/// </summary>
		public bool IsLoading
		{
			get
			{
				return mIsLoading;
			}

			set
			{
				if (Equals(mIsLoading, value))
					return;

				mIsLoading = value;
				OnPropertyChanged(() => IsLoading);
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupsViewModel"/> class.
		/// </summary>
		public GroupsViewModel(ISensorRepository pSensorRepository, IGroupRepository pGroupRepository)
			: base(pSensorRepository, pGroupRepository)
		{ }

		/// <summary>
		/// Check to see if all of the selected rows can be deleted. Overriding from base model.
		/// </summary>
		/// <param name="pRowViewModels">Rows to be deleted.</param>
		/// <returns>True if deletion is possible.</returns>
		protected override bool CanDelete(IEnumerable<RowViewModelBase> pRowViewModels)
		{
			// A null selection gets the base rule only, without the root check.
			if (ReferenceEquals(pRowViewModels, null))
				return base.CanDelete(pRowViewModels: null);

			// Enumerate the selection once, because it is walked twice: by the base check and by
			// the root check.
			var groupsToDelete = pRowViewModels.ToList();

			// The root group must never be deleted, so one root row blocks the whole selection.
			// OfType skips rows that are not GroupViewModel, leaving them to the base check.
			return base.CanDelete(groupsToDelete) && groupsToDelete.OfType<GroupViewModel>().All(
				pGvm => pGvm.SensorGroup.Guid != SensorGroup.RootGuid
			);
		}
	}
}
