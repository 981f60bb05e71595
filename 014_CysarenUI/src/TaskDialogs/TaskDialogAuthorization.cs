/*
 * A task dialog content item that collects a user name and a password. The password is delivered
 * through a command that takes the PasswordBox itself as its parameter, because
 * PasswordBox.Password is not bindable.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Cysaren.UI.Commands;

namespace Cysaren.UI.TaskDialogs
{
    public class TaskDialogAuthorization : ITaskDialogContent
    {
        // Private Fields

        private ICommand passwordChangedCommand;
        // ReSharper disable once InconsistentNaming
        private string password;
        private string username;

        // Properties

        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public ICommand PasswordChangedCommand
        {
            // The command is created on the first get and reused afterwards, so every binding gets
            // the same instance.
            get { return passwordChangedCommand ?? (passwordChangedCommand = new DelegateCommand<PasswordBox>(PasswordChanged)); }
        }

        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        // Private Methods

        private void PasswordChanged(PasswordBox pPasswordBox)
        {
            // Copies the box's current plain text on each change.
            Password = pPasswordBox.Password;
        }
    }
}
