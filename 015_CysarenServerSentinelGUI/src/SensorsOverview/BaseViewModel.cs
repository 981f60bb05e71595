/*
 * Deletes the sensor and group rows selected in the sensors overview, using the two repositories
 * passed to the constructor. Delete copies the selection into a list and asks for confirmation
 * with a message from GetDeleteConfirmationMessage. It then opens a progress notification titled
 * by GetProgressHeader and deletes each row on a background task. The repositories receive
 * ConfirmDeleteGroupContentAsync and ConfirmDeleteOperationAsync as callbacks, which use
 * RaiseNotification to ask what to do with a group's content and whether to delete a sensor that
 * others depend on. A DatabaseException closes the progress and is shown as a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Database;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
	public abstract class BaseViewModel : BaseDataViewModel<RowViewModelBase>
	{
		private readonly IGroupRepository groupRepository;
		protected IGroupRepository GroupRepository { get { return this.groupRepository; } }

		private readonly ISensorRepository sensorRepository;
		protected ISensorRepository SensorRepository { get { return this.sensorRepository; } }

		/// <summary>
		/// Both repositories are required; a null argument throws ArgumentNullException before any
		/// field is set.
		/// </summary>
		protected BaseViewModel(ISensorRepository pSensorRepository, IGroupRepository pGroupRepository)
		{
			if (pSensorRepository == null)
			{
				throw new ArgumentNullException("pSensorRepository");
			}

			if (pGroupRepository == null)
			{
				throw new ArgumentNullException("pGroupRepository");
			}

			this.sensorRepository = pSensorRepository;
			this.groupRepository = pGroupRepository;
		}

		protected override Boolean CanDelete(IEnumerable<RowViewModelBase> pRowViewModels)
		{
			// A null or empty selection disables deletion, so Delete is only reached with at least
			// one row.
			return pRowViewModels == null ? false : pRowViewModels.Any();
		}

		/// <summary>
		/// One row is named individually; several rows are summarised by count, e.g. 3 sensors and
		/// 2 groups select the SensorsAndGroups text formatted with (3, 2). Rows that are neither
		/// sensors nor groups end in InvalidOperationException.
		/// </summary>
		private static String GetDeleteConfirmationMessage(IList<RowViewModelBase> pRowViewModels)
		{
			if (pRowViewModels.Count == 1)
			{
				return (pRowViewModels[0] is SensorViewModel) ? BaseViewModelResources.Confirmation_Delete_Message_Sensor.FormatString(pRowViewModels[0].Name) :
					(pRowViewModels[0] is GroupViewModel) ? BaseViewModelResources.Confirmation_Delete_Message_Group.FormatString(pRowViewModels[0].Name) :
					throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Cannot create delete message for type '{0}'.", pRowViewModels[0].GetType()));
			}

			Int32 sensorsCount = pRowViewModels.OfType<SensorViewModel>().Count();
			Int32 groupsCount = pRowViewModels.OfType<GroupViewModel>().Count();

			if (sensorsCount > 0 && groupsCount > 0)
			{
				return BaseViewModelResources.Confirmation_Delete_Message_SensorsAndGroups.FormatString(sensorsCount, groupsCount);
			}
			else if (sensorsCount > 0)
			{
				return BaseViewModelResources.Confirmation_Delete_Message_Sensors.FormatString(sensorsCount);
			}
			else if (groupsCount > 0)
			{
				return BaseViewModelResources.Confirmation_Delete_Message_Groups.FormatString(groupsCount);
			}

			throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Cannot create delete message for type '{0}'.", pRowViewModels[0].GetType()));
		}

		/// <summary>
		/// Chooses the progress title by the same single-row and count rules as
		/// GetDeleteConfirmationMessage.
		/// </summary>
		private static String GetProgressHeader(IList<RowViewModelBase> pRowViewModels)
		{
			if (pRowViewModels.Count == 1)
			{
				return (pRowViewModels[0] is SensorViewModel) ? BaseViewModelResources.Progress_Delete_Header_Sensor.FormatString(pRowViewModels[0].Name) :
					(pRowViewModels[0] is GroupViewModel) ? BaseViewModelResources.Progress_Delete_Header_Group.FormatString(pRowViewModels[0].Name) :
					throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Cannot create delete message for type '{0}'.", pRowViewModels[0].GetType()));
			}

			Int32 sensorsCount = pRowViewModels.OfType<SensorViewModel>().Count();
			Int32 groupsCount = pRowViewModels.OfType<GroupViewModel>().Count();

			if (sensorsCount > 0 && groupsCount > 0)
			{
				return BaseViewModelResources.Progress_Delete_Header_SensorsAndGroups.FormatString(sensorsCount, groupsCount);
			}
			else if (sensorsCount > 0)
			{
				return BaseViewModelResources.Progress_Delete_Header_Sensors.FormatString(sensorsCount);
			}
			else if (groupsCount > 0)
			{
				return BaseViewModelResources.Progress_Delete_Header_Groups.FormatString(groupsCount);
			}

			throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Cannot create delete message for type '{0}'.", pRowViewModels[0].GetType()));
		}

		protected override async void Delete(IEnumerable<RowViewModelBase> pParameter)
		{
			// Copying the selection into a list lets the message builders and the background loop
			// all work on the same rows, even if the selection changes meanwhile.
			var itemsToDelete = pParameter.ToList();

			var confirmation = new ConfirmationEventArgs(pType: NotificationType.Question,
				pCaption: BaseViewModelResources.Confirmation_Delete_Caption,
				pMessage: GetDeleteConfirmationMessage(itemsToDelete));

			this.RaiseNotification(confirmation);

			// A null Result, such as a dismissed dialog, counts as "no" and nothing is deleted.
			if (!confirmation.Result.GetValueOrDefault())
			{
				return;
			}

			var header = GetProgressHeader(itemsToDelete);

			var progressEventArgs = new ProgressEventArgs(header, null);
			this.RaiseNotification(progressEventArgs);

			try
			{
				// The repository calls run off the calling thread; awaiting keeps the progress
				// open until every row has been processed or an exception stops the loop.
				await Task.Run(() =>
				{
					foreach (RowViewModelBase rowViewModel in itemsToDelete)
					{
						SensorViewModel sensorViewModel = rowViewModel as SensorViewModel;

						if (sensorViewModel != null)
						{
							// The description is set before each delete, so the progress shows the
							// item currently being removed.
							progressEventArgs.Description = BaseViewModelResources.Progress_Delete_Description_Sensor.FormatString(sensorViewModel.Name);
							// The callback lets the repository ask the user before deleting a
							// sensor that other sensors depend on.
							this.SensorRepository.Delete(sensorViewModel.Sensor, this.ConfirmDeleteOperationAsync);
							continue;
						}

						GroupViewModel groupViewModel = rowViewModel as GroupViewModel;

						if (groupViewModel != null)
						{
							progressEventArgs.Description = BaseViewModelResources.Progress_Delete_Description_Group.FormatString(groupViewModel.Name);
							// A group takes two callbacks: one decides what happens to its
							// content, the other confirms deleting sensors that have dependencies.
							this.GroupRepository.Delete(groupViewModel.SensorGroup, this.ConfirmDeleteGroupContentAsync, this.ConfirmDeleteOperationAsync);
							continue;
						}
					}
				});
			}
			catch (DatabaseException ex)
			{
				// A DatabaseException stops the loop, so rows after the failing one are not
				// attempted. The progress is closed before the warning, which shows the reason and
				// the solution separated by a blank line.
				progressEventArgs.Complete();
				this.RaiseNotification(new NotificationEventArgs(BaseViewModelResources.Notification_DatabaseException_Caption, ex.Reason + Environment.NewLine + Environment.NewLine + ex.Solution, NotificationType.Warning));
			}
			finally
			{
				progressEventArgs.Complete();
			}
		}

		/// <summary>
		/// result stays Cancel unless one of the two actions runs. It is read right after
		/// RaiseNotification, so the chosen action must have run by the time that call returns.
		/// </summary>
		private DeleteGroupOperation ConfirmDeleteGroupContentAsync(SensorGroup pSensorGroup)
		{
			DeleteGroupOperation result = DeleteGroupOperation.Cancel;

			var notification = new CustomActionsEventArgs(pCaption: BaseViewModelResources.Confirmation_DeleteGroupContent_Caption.FormatString(pSensorGroup.Name),
				pMessage: BaseViewModelResources.Confirmation_DeleteGroupContent_Message,
				pType: NotificationType.Question);

			notification.Actions.Add(new CustomAction(() => { result = DeleteGroupOperation.DeleteContent; },
				BaseViewModelResources.Confirmation_DeleteGroupContent_DeleteContentAction_Caption));

			notification.Actions.Add(new CustomAction(() => { result = DeleteGroupOperation.MoveContent; },
				BaseViewModelResources.Confirmation_DeleteGroupContent_DeleteGroupOnlyAction_Caption,
				BaseViewModelResources.Confirmation_DeleteGroupContent_DeleteGroupOnlyAction_Description));
			RaiseNotification(notification);
			return result;
		}

		private Boolean ConfirmDeleteOperationAsync(Sensor pSensor, IEnumerable<Sensor> pDependencies)
		{
			// Each dependency becomes one line such as " ● Disk (Web)", giving the sensor name and
			// its parent group's name.
			String dependencyNames = pDependencies.Select(dependecy => " ● " + dependecy.Name + " (" + dependecy.ParentGroup.Name + ")").ToString(Environment.NewLine);
			var confirmation = new ConfirmationEventArgs(BaseViewModelResources.Confirmation_Delete_Caption, BaseViewModelResources.Confirmation_DeleteDependency_Message.FormatString(pSensor.Name, dependencyNames), NotificationType.Question);

			RaiseNotification(confirmation);

			// A null Result is treated as refusal, so the repository is told not to delete.
			return confirmation.Result == null ? false : confirmation.Result.GetValueOrDefault();
		}
	}
}
