using Jam.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.Behaviors
{
    /// <summary>
    /// Shows a dialog to select a directory when the associated button is clicked.
    /// </summary>
    public class DirectoryFileDialogBehavior : Behavior<Button>
    {
        #region SelectedDirectory
        /// <summary>
        /// The directory selected in the dialog
        /// </summary>
        public string SelectedDirectory
        {
            get { return (string) GetValue(SelectedDirectoryProperty); }
            set { SetValue(SelectedDirectoryProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SelectedDirectory.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedDirectoryProperty =
            DependencyProperty.Register("SelectedDirectory", typeof(string), typeof(DirectoryFileDialogBehavior), new PropertyMetadata(null));
        #endregion

        protected override void OnAttached()
        {
            AssociatedObject.Click += ShowDialog;
            base.OnAttached();
        }

        /// <summary>
        /// Unhooks Click so the button no longer opens dialogs once the behavior is detached.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Click -= ShowDialog;
            base.OnDetaching();
        }

        /// <summary>
        /// SelectedDirectory changes only when the dialog returns OK, so cancelling keeps the
        /// previous value. A new dialog is created and disposed on every click.
        /// </summary>
        private void ShowDialog(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            using (var lDialog = new Jam.Shell.BrowseForFolder())
            {
                if (lDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    SelectedDirectory = lDialog.SelectedPath;
            }
        }
    }
}
