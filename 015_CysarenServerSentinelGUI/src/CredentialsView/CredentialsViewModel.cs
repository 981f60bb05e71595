/*
 * Keeps a UI list of credential view models in step with the credential repository and tracks
 * which sensors, actions and hardware devices refer to each credential. Credential repository
 * events add, replace or remove view models in both Items and a Guid-keyed dictionary. Sensor,
 * action and device repository events go to one shared handler that adds or removes entries in the
 * referencing-object lists. Deletion asks for confirmation and removes only credentials that
 * nothing refers to; every other selected credential raises a warning naming the objects that use
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel.GUI.CredentialsView
{
	public class CredentialsViewModel:BaseDataViewModel<CredentialViewModel>
	{
		/// <summary>
		/// Maps each credential's Guid to the view model also held in Items, so reference changes
		/// can find the right view model directly; the two must be added to and removed from
		/// together.
		/// </summary>
		readonly IDictionary<Guid, CredentialViewModel> _credentialViewModels;

		/// <summary>
		/// Lists the types the instance factory offers for the CredentialBase base type.
		/// </summary>
		public static IEnumerable<Type> CredentialTypes
		{
			get
			{
				return WatchConfig.InstanceFactory.GetAvailableTypesForBaseType(typeof(CredentialBase));
			}
		}

		public CredentialsViewModel()
		{
			_credentialViewModels = new Dictionary<Guid, CredentialViewModel>();

			// Handlers are attached before Initialize, so any Changed events raised while loading
			// are handled.
			WatchConfig.Instance.CredentialRepository.Changed += HandlerCredentialRepositoryChanged;
			WatchConfig.Instance.SensorRepository.Changed += HandlerSensorRepositoryChanged;
			WatchConfig.Instance.ActionRepository.Changed += HandlerActionRepositoryChanged;
			WatchConfig.Instance.HardwareDeviceRepository.Changed += HandlerHardwareDeviceRepositoryChanged;
			// The credentials are loaded before any referencing object arrives (see AddReference).
			WatchConfig.Instance.CredentialRepository.Initialize();
		}

		/// <summary>
		/// The dictionary indexer needs the credential's Guid to be present already; an unknown
		/// Guid throws rather than adding an entry.
		/// </summary>
		void AddReference(IDescriptive pParent)
		{
			var hasCredential = pParent as IHasCredentialReadOnly<CredentialBase>;

			if (hasCredential?.Credential != null)
				_credentialViewModels[hasCredential.Credential.Guid].ReferencingObjects.Add(
					new ReferencingObjectViewModel(pParent));

			var hasSecondCredential = pParent as ISecondCredential;

			// The duplicate check means an object whose first and second credential are the same
			// credential is listed only once.
			if (hasSecondCredential?.Credential != null
				&& _credentialViewModels[hasSecondCredential.Credential.Guid].ReferencingObjects.All(pViewModel => !pViewModel.Object.Equals(pParent)))
				_credentialViewModels[hasSecondCredential.Credential.Guid].ReferencingObjects.Add(
					new ReferencingObjectViewModel(pParent));
		}

		/// <summary>
		/// Union with default equality merges the three repositories' results, so an object
		/// returned by more than one appears once.
		/// </summary>
		static CredentialViewModel GetViewModel(CredentialBase pCredential)
		{
			var sensors = WatchConfig.Instance.SensorRepository.GetReferencingObjects(pCredential);
			var actions = WatchConfig.Instance.ActionRepository.GetReferencingObjects(pCredential);
			var devices = WatchConfig.Instance.HardwareDeviceRepository.GetReferencingObjects(pCredential);

			return new CredentialViewModel(pCredential, actions.Union<IDescriptive>(sensors).Union<IDescriptive>(devices));
		}

		#region BaseDataViewModel<CredentialViewModel> Implementation

		/// <summary>
		/// Deletion is offered for any non-empty selection; whether each credential is in use is
		/// checked only in Delete.
		/// </summary>
		protected override bool CanDelete(IEnumerable<CredentialViewModel> pCredentials)
		{
			return pCredentials != null && pCredentials.Any();
		}

		protected override void Delete(IEnumerable<CredentialViewModel> pCredentialViewModels)
		{
			var credentialViewModels = pCredentialViewModels.ToList();

			var confirmation = new ConfirmationEventArgs(CredentialsViewResources.Confirmation_Delete_Caption,
				CredentialsViewResources.Confirmation_Delete_Message.FormatString(credentialViewModels.Count),
				NotificationType.Question);

			RaiseNotification(confirmation);

			// A null or false result both cancel, so only an explicit confirmation deletes
			// anything.
			if (confirmation.Result != true)
				return;

			foreach (var credentialViewModel in credentialViewModels)
			{
				List<IDescriptive> sensors, actions, devices;
				List<IDescriptive> inUse;

				sensors = WatchConfig.Instance.SensorRepository.GetReferencingObjects(credentialViewModel.Credential).Cast<IDescriptive>().ToList();
				actions = WatchConfig.Instance.ActionRepository.GetReferencingObjects(credentialViewModel.Credential).Cast<IDescriptive>().ToList();
				devices = WatchConfig.Instance.HardwareDeviceRepository.GetReferencingObjects(credentialViewModel.Credential).Cast<IDescriptive>().ToList();

				inUse = sensors.Concat(actions).Concat(devices).ToList();

				// A credential is deleted only when no sensor, action or device refers to it;
				// otherwise it stays and a warning is shown.
				if (inUse.IsEmpty())
				{
					var crd = WatchConfig.Instance.CredentialRepository;
					crd.Delete(credentialViewModel.Credential);
					continue;
				}

				// Builds one bulleted line per referencing object, e.g. two sensors give " ● A"
				// and " ● B" on separate lines.
				var message = inUse.Select(pObject => " ● " + pObject.Name).ToString(Environment.NewLine);
				var info = new NotificationEventArgs(CredentialsViewResources.Notification_InUse_Caption,
					CredentialsViewResources.Notification_InUse_Message.FormatString(credentialViewModel.DisplayName, message),
					NotificationType.Warning);

				RaiseNotification(info);
			}
		}

		/// <summary>
		/// Handles sensor, action and device changes, where pItems are the changed referencing
		/// objects and not credentials.
		/// </summary>
		void HandlerCredentialRepositoryChanged(RepositoryChangedAction pAction, IEnumerable<IDescriptive> pItems)
		{
			// Invoke runs the body on the application dispatcher and waits, so the lists bound to
			// the UI change only there.
			Application.Current.Dispatcher.Invoke(delegate
			{
				foreach (var itemAdded in pItems)
				{
					switch (pAction)
					{
						case RepositoryChangedAction.Add:
						{
							AddReference(itemAdded);
							break;
						}
						case RepositoryChangedAction.Delete:
						{
							var hasCredential = itemAdded as IHasCredentialReadOnly<CredentialBase>;

							if (hasCredential?.Credential != null)
							{
								_credentialViewModels[hasCredential.Credential.Guid].ReferencingObjects.Remove(
									pViewModel => pViewModel.Object.Equals(itemAdded));
							}

							var hasSecondCredential = itemAdded as ISecondCredential;

							if (hasSecondCredential?.Credential != null)
							{
								_credentialViewModels[hasSecondCredential.Credential.Guid].ReferencingObjects.Remove(
									pViewModel => pViewModel.Object.Equals(itemAdded));
							}

							break;
						}
						case RepositoryChangedAction.Update:
						{
							// Removing the object from every credential first, then adding it
							// again, moves it when its credential changed.
							_credentialViewModels.Values.ForEach(pViewModel => pViewModel.ReferencingObjects.RemoveAll(pViewModel2 => pViewModel2.Object.Equals(itemAdded)));
							AddReference(itemAdded);
							break;
						}
						default:
							// Any action other than Add, Delete or Update throws.
							throw new InvalidOperationException();
					}
				}
			});
		}

		void HandlerCredentialRepositoryChanged(object pSender, CredentialRepositoryChangedEventArgs pEventArgs)
		{
			Application.Current.Dispatcher.Invoke(delegate
			{
				foreach (var credential in pEventArgs.Items)
				{
					if (pEventArgs.Action != RepositoryChangedAction.Add)
					{
						if (pEventArgs.Action == RepositoryChangedAction.Update)
						{
							var credentialViewModel = GetViewModel(credential);

							// Items are matched by Id while the dictionary is keyed by Guid.
							var oldIndex = Items.FindIndex(pModel => pModel.Credential.Id == credential.Id);

							Items[oldIndex] = credentialViewModel;
							_credentialViewModels[credential.Guid] = credentialViewModel;
						}
						else if (pEventArgs.Action == RepositoryChangedAction.Delete)
						{
							Items.Remove(pModel => pModel.Credential.Id == credential.Id);
							_credentialViewModels.Remove(credential.Guid);
						}

						continue;
					}

					// Dictionary.Add throws if a credential with the same Guid is added twice.
					var viewModel = GetViewModel(credential);

					Items.Add(viewModel);

					_credentialViewModels.Add(credential.Guid, viewModel);
				}
			});
		}

		#region Event Handling

		void HandlerSensorRepositoryChanged(object sender, SensorRepositoryChangedEventArgs eventArgs)
		{
			HandlerCredentialRepositoryChanged(eventArgs.Action, eventArgs.Items);
		}

		void HandlerActionRepositoryChanged(object sender, ActionRepositoryChangedEventArgs eventArgs)
		{
			HandlerCredentialRepositoryChanged(eventArgs.Action, eventArgs.Items);
		}

		void HandlerHardwareDeviceRepositoryChanged(object sender, HardwareDeviceRepositoryChangedEventArgs eventArgs)
		{
			HandlerCredentialRepositoryChanged(eventArgs.Action, eventArgs.Items);
		}

		#endregion

		#endregion
	}
}
