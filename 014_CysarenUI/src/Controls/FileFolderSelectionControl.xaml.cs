/*
 * Holds a file or folder path for a WPF form and lets the user fill it in three ways: typing,
 * picking from a file or folder dialog, or pressing Tab to complete folder names. Dependency
 * properties carry the dialog settings and the two-way FileFolderPath. OpenDialog reads those
 * settings, writes the chosen path and then runs ValidationCommand. The Tab handler keeps three
 * fields between key presses so that repeated Tabs cycle through matching subfolders. Writes made
 * through the FileFolderPath CLR setter also move DialogRootFolder, so the next dialog opens where
 * the last path pointed.
 */
using Cysaren.ExtensionMethods;
using Cysaren.UI.Commands;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Cysaren.UI.Controls
{
    public partial class FileFolderSelectionControl
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to false, so a control that never sets it opens a folder browser rather than a
        /// file dialog.
        /// </summary>
        public static readonly DependencyProperty IsFileDialogProperty =
            DependencyProperty.Register("IsFileDialog", typeof(bool), typeof(FileFolderSelectionControl), new PropertyMetadata(false));

        public static readonly DependencyProperty TextBoxDescriptionProperty =
            DependencyProperty.Register("TextBoxDescription", typeof(string), typeof(FileFolderSelectionControl));

        /// <summary>
        /// Two-way by default, so a XAML binding without an explicit Mode pushes dialog picks and
        /// Tab completions back to its source.
        /// </summary>
        public static readonly DependencyProperty FileFolderPathProperty =
            DependencyProperty.Register("FileFolderPath", typeof(string), typeof(FileFolderSelectionControl), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty OpenDialogButtonTextProperty =
            DependencyProperty.Register("OpenDialogButtonText", typeof(string), typeof(FileFolderSelectionControl), new PropertyMetadata("..."));

        public static readonly DependencyProperty DialogDescriptionProperty =
            DependencyProperty.Register("DialogDescription", typeof(string), typeof(FileFolderSelectionControl));

        public static readonly DependencyProperty DialogRootFolderProperty =
            DependencyProperty.Register("DialogRootFolder", typeof(string), typeof(FileFolderSelectionControl));

        /// <summary>
        /// Nullable with a null default, so "not yet validated" can be told apart from false.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError", typeof(bool?), typeof(FileFolderSelectionControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ValidationStatusIconTooltipProperty =
            DependencyProperty.Register("ValidationStatusIconTooltip", typeof(string), typeof(FileFolderSelectionControl));

        public static readonly DependencyProperty ValidationIsRunningProperty =
            DependencyProperty.Register("ValidationIsRunning", typeof(bool), typeof(FileFolderSelectionControl));

        public static readonly DependencyProperty ButtonMinWidthProperty =
            DependencyProperty.Register("ButtonMinWidth", typeof(int), typeof(FileFolderSelectionControl), new UIPropertyMetadata(100));

        public static readonly DependencyProperty ValidationCommandProperty =
            DependencyProperty.Register("ValidationCommand", typeof(ICommand), typeof(FileFolderSelectionControl), new PropertyMetadata(null));

        /// <summary>
        /// Registered under the CLR property's name rather than the field's, so XAML and bindings
        /// must use FolderDialogShowNewFolderButton.
        /// </summary>
        public static readonly DependencyProperty ShowNewFolderButtonProperty =
            DependencyProperty.Register("FolderDialogShowNewFolderButton", typeof(bool), typeof(FileFolderSelectionControl), new UIPropertyMetadata(false));

        /// <summary>
        /// An empty default means OpenDialog leaves the dialog's own DefaultExt alone unless a
        /// value is supplied; the filter below works the same way.
        /// </summary>
        public static readonly DependencyProperty FileDialogDefaultExtensionProperty =
            DependencyProperty.Register("FileDialogDefaultExtension", typeof(string), typeof(FileFolderSelectionControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty FileDialogFilterProperty =
            DependencyProperty.Register("FileDialogFilter", typeof(string), typeof(FileFolderSelectionControl), new PropertyMetadata(string.Empty));

        #endregion

        #region Properties

        /// <summary>
        /// Returns true if OpenDialogCommand will execute a File Browser dialog;  false if it will execute a Folder Browser dialog
        /// </summary>
        public bool IsFileDialog
        {
            get { return (bool)GetValue(IsFileDialogProperty); }
            set { SetValue(IsFileDialogProperty, value); }
        }

        /// <summary>
        /// The descriptive text to display in the TextBox
        /// </summary>
        public string TextBoxDescription
        {
            get { return (string)GetValue(TextBoxDescriptionProperty); }
            set { SetValue(TextBoxDescriptionProperty, value); }
        }

        /// <summary>
        /// The full path of the currently selected file or folder
        /// </summary>
        public string FileFolderPath
        {
            get
            {
                return (string)GetValue(FileFolderPathProperty);
            }
            // WPF bindings and XAML set the dependency property directly and bypass this setter.
            // So DialogRootFolder follows only writes made through this property in code, such as
            // the dialog result and Tab completion.
            set
            {
                SetValue(FileFolderPathProperty, value);

                if (!string.IsNullOrEmpty(value))
                {
                    // A value with an extension is treated as a file and its directory is used.
                    // For example, C:\data\report.txt gives C:\data, while C:\data\ is kept as is.
                    // A folder name containing a dot, such as C:\v1.2, also counts as having an
                    // extension, so C:\ is used.
                    DialogRootFolder = System.IO.Path.HasExtension(value) ? System.IO.Path.GetDirectoryName(value) : value;
                }
            }
        }

        /// <summary>
        /// The text to display in the button that opens the dialog.  The default value is '...'
        /// </summary>
        public string OpenDialogButtonText
        {
            get { return (string)GetValue(OpenDialogButtonTextProperty); }
            set { SetValue(OpenDialogButtonTextProperty, value); }
        }

        /// <summary>
        /// The description to display in the File/Folder Dialog
        /// </summary>
        public string DialogDescription
        {
            get { return (string)GetValue(DialogDescriptionProperty); }
            set { SetValue(DialogDescriptionProperty, value); }
        }

        /// <summary>
        /// The FileFolderPath root when opening the File Dialog or Folder Browser
        /// </summary>
        public string DialogRootFolder
        {
            get { return (string)GetValue(DialogRootFolderProperty); }
            set { SetValue(DialogRootFolderProperty, value); }
        }

        public bool? HasError
        {
            get { return (bool?)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        public string ValidationStatusIconTooltip
        {
            get { return (string)GetValue(ValidationStatusIconTooltipProperty); }
            set { SetValue(ValidationStatusIconTooltipProperty, value); }
        }

        public bool ValidationIsRunning
        {
            get { return (bool)GetValue(ValidationIsRunningProperty); }
            set { SetValue(ValidationIsRunningProperty, value); }
        }

        /// <summary>
        /// Specify the minimum width for the button control. The default value is 100.
        /// </summary>
        public int ButtonMinWidth
        {
            get { return (int)GetValue(ButtonMinWidthProperty); }
            set { SetValue(ButtonMinWidthProperty, value); }
        }

        /// <summary>
        /// Specify a Command to execute when the FilePathTextBox lose focus.  This useful for verifying the FileFolderPath exists.
        /// </summary>
        public ICommand ValidationCommand
        {
            get { return (ICommand)GetValue(ValidationCommandProperty); }
            set { SetValue(ValidationCommandProperty, value); }
        }

        /// <summary>
        /// If true, the FolderBrowserDialog will show the New Folder button to display the folder creation button.
        /// </summary>
        public bool FolderDialogShowNewFolderButton
        {
            get { return (bool)GetValue(ShowNewFolderButtonProperty); }
            set { SetValue(ShowNewFolderButtonProperty, value); }
        }

        /// <summary>
        /// Specify the default extension to be added if the filename doesn't provide the extension itself.
        /// The period is optional.  It will be added automatically if it's not typed.
        /// </summary>
        public string FileDialogDefaultExtension
        {
            get { return (string)GetValue(FileDialogDefaultExtensionProperty); }
            set { SetValue(FileDialogDefaultExtensionProperty, value); }
        }

        /// <summary>
        /// Specify the file filter to determine what files are to be displayed in the File Dialog.
        /// Example: Binary Files|*.bin|Text Files|*.txt|All Files|*.*
        /// </summary>
        public string FileDialogFilter
        {
            get { return (string)GetValue(FileDialogFilterProperty); }
            set { SetValue(FileDialogFilterProperty, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created on first access and then reused, so every binding to OpenDialogCommand gets the
        /// same command instance.
        /// </summary>
        private ICommand _openDialogCommand;
        public ICommand OpenDialogCommand
        {
            get
            {
                if (_openDialogCommand == null)
                {
                    _openDialogCommand = new DelegateCommand(OpenDialog);
                }

                return _openDialogCommand;
            }
        }

        #endregion

        #region Ctor

        public FileFolderSelectionControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Private Command Functions

        /// <summary>
        /// Opens either a Win32 OpenFileDialog or a WinForms FolderBrowserDialog, depending on
        /// IsFileDialog. It seeds the dialog from the optional properties and writes an accepted
        /// choice to FileFolderPath. ValidationCommand then runs, except when the folder dialog was
        /// cancelled.
        /// </summary>
        private void OpenDialog()
        {
            if (IsFileDialog)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                if (FileDialogDefaultExtension.IsNotNullOrEmpty())
                {
                    dialog.DefaultExt = FileDialogDefaultExtension;
                }

                if (FileDialogFilter.IsNotNullOrEmpty())
                {
                    dialog.Filter = FileDialogFilter;
                }

                if (DialogRootFolder.IsNotNullOrEmpty())
                {
                    dialog.InitialDirectory = DialogRootFolder;
                }

                if (DialogDescription.IsNotNullOrEmpty())
                {
                    dialog.Title = DialogDescription;
                }

                // Single selection keeps FileName as the one path to store.
                dialog.Multiselect = false;

                var result = dialog.ShowDialog();
                // ShowDialog returns true only when the user accepted; null or false means the
                // dialog was closed without a choice.
                if (result.HasValue && result.Value == true && dialog.FileName != null)
                {
                    // Going through the CLR setter also points DialogRootFolder at the picked
                    // file's directory.
                    FileFolderPath = dialog.FileName;
                }
            }
            else
            {
                // The WinForms dialog is disposable, so the using block releases it once the
                // choice has been read.
                using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    dialog.ShowNewFolderButton = FolderDialogShowNewFolderButton;

                    if (DialogDescription.IsNotNullOrEmpty())
                    {
                        dialog.Description = DialogDescription;
                    }

                    if (DialogRootFolder.IsNotNullOrEmpty())
                    {
                        // SelectedPath serves as the starting folder here, since the code sets no
                        // separate initial-directory value.
                        dialog.SelectedPath = DialogRootFolder;
                    }

                    System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                    // Cancelling leaves the path untouched and returns before the validation step
                    // below.
                    if (result != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }

                    FileFolderPath = dialog.SelectedPath;
                }
            }

            // This step is reached after an accepted folder pick and after any file dialog,
            // whether or not that dialog was cancelled. The control itself is passed as the
            // parameter, and CanExecute is not consulted.
            if (ValidationCommand.IsNotNull())
            {
                ValidationCommand.Execute(this);
            }
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Completion state kept between Tab presses: the index of the next candidate to show, the
        /// candidate folder list, and the path this handler last wrote. Together they let the
        /// handler tell a repeated Tab from a path the user has edited.
        /// </summary>
        int _enumerationIndex = 0;
        private string[] _folderPaths;
        private string _lastCompletedPath;

        /// <summary>
        /// Handled in the preview (tunnelling) phase so Tab can be intercepted before it moves
        /// focus. Only Tab is acted on.
        /// </summary>
        private void FilePathTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                    // Returning here leaves e.Handled false, so with an empty path or a sender
                    // that is not a TextBox, Tab still moves focus as usual.
                    if (string.IsNullOrEmpty(FileFolderPath))
                    {
                        return;
                    }

                    TextBox txtBox = sender as TextBox;
                    if (txtBox == null)
                    {
                        return;
                    }

                    string filePath = FileFolderPath;
                    string parentFilePath = string.Empty;

                    // Points just past the last separator. For C:\temp\pro the last '\' is at
                    // index 7, giving 8, so the parent is C:\temp\ and the fragment is "pro".
                    int indexLastDirSeparator = filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString(CultureInfo.CurrentCulture), StringComparison.OrdinalIgnoreCase) + 1;

                    // Zero means no DirectorySeparatorChar was found. A path written only with the
                    // alternate separator ('/' on Windows) lands here, so nothing is completed.
                    if (indexLastDirSeparator > 0)
                    {
                        parentFilePath = FileFolderPath.Substring(0, indexLastDirSeparator);

                        string check = FileFolderPath.Substring(indexLastDirSeparator);
                        if (Directory.Exists(parentFilePath))
                        {
                            // The path ends in a separator and no cycle is under way, or the path
                            // was changed since the last Tab, so every subfolder of that folder
                            // becomes a candidate. Once a cycle wraps back to 0, the next Tab
                            // lists the subfolders of the folder just shown and so goes one level
                            // deeper.
                            if (string.IsNullOrEmpty(check) && (_enumerationIndex == 0 || FileFolderPath != _lastCompletedPath))
                            {
                                // e.g.  c:\temp\
                                // e.g.  \\SharedFolder\Backup\
                                _enumerationIndex = 0;
                                _folderPaths = GetDirectoriesOrEmpty(parentFilePath, "*");
                            }

                            // A non-empty fragment means the user typed part of a name. The list
                            // is rebuilt as matches of that prefix, so C:\temp\pro with subfolders
                            // projA and projB yields both, projA first.
                            if (parentFilePath != FileFolderPath)
                            {
                                _enumerationIndex = 0;

                                _folderPaths = GetDirectoriesOrEmpty(parentFilePath, check + "*");
                            }

                            // The trailing separator makes the next Tab see an empty fragment with
                            // the same parent. It then shows the following sibling: projA, then
                            // projB.
                            if (_enumerationIndex < _folderPaths.Length)
                                FileFolderPath = _folderPaths[_enumerationIndex++] + System.IO.Path.DirectorySeparatorChar;

                            // Moved past the last directory; enumerate from beginning
                            if (_enumerationIndex == _folderPaths.Length)
                            {
                                _enumerationIndex = 0;
                            }

                            // Lets the next press tell "Tab again on my own result" from "the user
                            // edited the text". If nothing matched, this stores the typed text,
                            // which is harmless because a non-empty fragment always rebuilds the
                            // list.
                            _lastCompletedPath = FileFolderPath;
                        }
                    }
                    // Breaking rather than returning marks Tab as handled even when no folder
                    // matched or the parent does not exist, so focus stays in the text box.
                    break;

                default:
                    // All other keys return before e.Handled is set, so typing works normally.
                    return;
            }

            // Marking the event handled stops Tab from moving focus away from the text box after a
            // completion.
            e.Handled = true;

            // Completion replaces the whole text, so the caret is moved to the end to let the user
            // keep typing after the inserted folder.
            FilePathTextBox.CaretIndex = FileFolderPath.Length;
        }

        /// <summary>
        /// Wraps Directory.GetDirectories so that a folder that cannot be read, has vanished since
        /// the Exists check, or has a path or pattern that .NET rejects gives no candidates.
        /// Without it, a key press would throw. An empty array makes the handler leave the path
        /// unchanged and reset the cycle.
        /// </summary>
        private static string[] GetDirectoriesOrEmpty(string path, string searchPattern)
        {
            try
            {
                return Directory.GetDirectories(path, searchPattern);
            }
            catch (UnauthorizedAccessException)
            {
                return new string[0];
            }
            catch (IOException)
            {
                return new string[0];
            }
            catch (ArgumentException)
            {
                return new string[0];
            }
        }


        #endregion
    }
}
