/*
 * A view model for editing one credential, whose SaveCommand adds the credential to the repository
 * on `WatchConfig.Instance` or updates it there, depending on how the constructor found it.
 */
using System.Windows.Input;
using Cysaren.DataModel.Service;
using Jam.Observables;
using Cysaren.ServerSentinel.Net;
using Cysaren.UI.Commands;

namespace Cysaren.ServerSentinel.GUI.CredentialsView;

public class CredentialEditorModel : ObservableObject {
	private readonly bool _mUpdate;

	private readonly ICommand _mSaveCommand;

	private readonly CredentialBase _mCredential;

	public ICommand SaveCommand => _mSaveCommand;

	public CredentialBase Credential => _mCredential;

	public CredentialEditorModel(CredentialBase pCredential) {
		_mSaveCommand = new DelegateCommand(SaveChanges);

		// An Id of -1 marks a credential not yet stored: it is edited as given and later added.
		// Any other Id makes the model reload the stored copy by runtime type and Id, and later
		// update it.
		if(pCredential.Id == -1) {
			_mCredential = pCredential;
		} else {
			_mCredential = WatchConfig.Instance.CredentialRepository.Get(pCredential.GetType(), pCredential.Id);

			_mUpdate = true;
		}
	}

	private void SaveChanges() {
		if(_mUpdate) {
			WatchConfig.Instance.CredentialRepository.Update(Credential);
		} else {
			WatchConfig.Instance.CredentialRepository.Add(Credential);
		}
	}
}
