using System.Windows;
using System.Windows.Controls;

namespace Cysaren.UI.TaskDialogs
{
    /// <summary>
    /// The window of a <see cref="TaskDialog"/>; its DataContext is a <see cref="TaskDialogViewModel"/>.
    /// Every button closes it; WPF runs the button's command right after its Click, so the view model's
    /// Result is set when ShowDialog returns.
    /// </summary>
    public partial class TaskDialogWindow : Window
    {
        public TaskDialogWindow()
        {
            InitializeComponent();
        }

        private void OnCloseButtonClick(object pSender, RoutedEventArgs pArgs)
        {
            Close();
        }

        private void OnContentCommandClick(object pSender, RoutedEventArgs pArgs)
        {
            Close();
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so the box is handed to the authorization content's command.
        /// </summary>
        private void OnPasswordChanged(object pSender, RoutedEventArgs pArgs)
        {
            var passwordBox = (PasswordBox) pSender;
            if (passwordBox.DataContext is TaskDialogAuthorization authorization && authorization.PasswordChangedCommand.CanExecute(passwordBox))
            {
                authorization.PasswordChangedCommand.Execute(passwordBox);
            }
        }
    }
}
