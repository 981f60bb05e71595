using System.Windows;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
	public partial class ActionControl {
		/// <summary>
		/// The add button made a new action of the chosen type: its editor opens, and once it is
		/// saved the repository's Add event selects it here (see repositoryChanged).
		/// </summary>
		private void OnAdd(Action pAction)
		{
			this.addedGuid = pAction.Guid;
			this.condigureCommand.Execute(pAction);
		}

		/// <summary>
		/// Opens the editor of the selected action.
		/// </summary>
		private void ConfigureButton_Click(object pSender, RoutedEventArgs pEventArgs)
		{
			if (this.condigureCommand.CanExecute(this.Action)) {
				this.condigureCommand.Execute(this.Action);
			}
		}

		/// <summary>
		/// Confirms the row: without a selected action it reports an error.
		/// </summary>
		internal void AcceptChanges()
		{
			this.HasErrors = this.Action == null;
		}
	}
}
