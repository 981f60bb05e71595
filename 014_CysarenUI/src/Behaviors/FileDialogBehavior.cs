/*
 * Turns any element with a Command dependency property into a file-dialog trigger: on attach it
 * swaps the element's command for one that opens a dialog of type T and keeps the previous command
 * aside. ShowDialog builds the dialog, lets Configure apply filter and start folder, and on
 * confirmation writes the chosen paths to SelectedFile and SelectedFiles before handing
 * GetParameter's result to the kept command. A value-changed listener on Command re-runs the swap
 * whenever a binding or setter replaces the command, so the element keeps invoking the replacement
 * while originalCommand follows the latest assigned command.
 */
#region

using System;
using System.Windows;
using System.Windows.Input;
using Jam.IO;
using Cysaren.UI.Commands;
using Microsoft.Win32;
using System.Windows.Interactivity;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;

#endregion

namespace Cysaren.UI.Behaviors
{
    public abstract class FileDialogBehavior<T> : Behavior<FrameworkElement> where T : FileDialog, new()
    {
        public static readonly DependencyProperty InitialDirectoryProperty;
        public static readonly DependencyProperty FilterProperty;
        public static readonly DependencyProperty FiltersProperty;
        public static readonly DependencyProperty InitialSpecialDirectoryProperty;
        public static readonly DependencyProperty SelectedFileProperty;
        public static readonly DependencyProperty SelectedFilesProperty;
        /// <summary>
        /// Descriptor for the element's Command property, looked up by name in OnAttached; it is
        /// used both to read and write that property and to watch it for changes.
        /// </summary>
        DependencyPropertyDescriptor dependencyPropertyDescriptor;
        /// <summary>
        /// The command the element held before the swap; it runs after a confirmed dialog and is
        /// skipped when null.
        /// </summary>
        ICommand originalCommand;
        ICommand replacementCommand;

        static FileDialogBehavior()
        {
            InitialDirectoryProperty = DependencyProperty.Register
                ("InitialDirectory", typeof(string), typeof(FileDialogBehavior<T>), new PropertyMetadata(null));
            FilterProperty = DependencyProperty.Register
                ("Filter", typeof(string), typeof(FileDialogBehavior<T>),
                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            FiltersProperty = DependencyProperty.Register
                ("Filters", typeof(FileFilters), typeof(FileDialogBehavior<T>),
                    new FrameworkPropertyMetadata(FileFilters.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            SelectedFileProperty = DependencyProperty.Register
                ("SelectedFile", typeof(string), typeof(FileDialogBehavior<T>),
                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // Nullable so that null means no special folder; Configure rejects setting this
            // together with InitialDirectory.
            InitialSpecialDirectoryProperty = DependencyProperty.Register
                ("InitialSpecialDirectory", typeof(Environment.SpecialFolder?), typeof(FileDialogBehavior<T>),
                    new PropertyMetadata(null));
            SelectedFilesProperty = DependencyProperty.Register
                ("SelectedFiles", typeof(IEnumerable<string>), typeof(FileDialogBehavior<T>), new PropertyMetadata(null));
        }

        public FileFilters Filters
        {
            get { return (FileFilters)GetValue(FiltersProperty); }
            set { SetValue(FiltersProperty, value); }
        }

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public string InitialDirectory
        {
            get { return (string)GetValue(InitialDirectoryProperty); }
            set { SetValue(InitialDirectoryProperty, value); }
        }

        public Environment.SpecialFolder? InitialSpecialDirectory
        {
            get { return (Environment.SpecialFolder?)GetValue(InitialSpecialDirectoryProperty); }
            set { SetValue(InitialSpecialDirectoryProperty, value); }
        }

        public string SelectedFile
        {
            get { return (string)GetValue(SelectedFileProperty); }
            set { SetValue(SelectedFileProperty, value); }
        }

        public IEnumerable<string> SelectedFiles
        {
            get { return (IEnumerable<string>)GetValue(SelectedFilesProperty); }
            set { SetValue(SelectedFilesProperty, value); }
        }

        protected override void OnAttached()
        {
            // A single replacement instance is reused for every swap while attached.
            replacementCommand = new DelegateCommand(ShowDialog);
            // Looks Command up on the element's runtime type, so the lookup follows whatever
            // concrete element class the behavior is attached to.
            dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromName("Command",
                                                AssociatedObject.GetType(),
                                                AssociatedObject.GetType());
            dependencyPropertyDescriptor.AddValueChanged(AssociatedObject, CommandPropertyChanged);
            // Performs the first swap immediately, since a command assigned before attaching
            // raises no change notification.
            ReplaceCommand();
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            // Stops listening, so later Command changes are no longer intercepted.
            dependencyPropertyDescriptor.RemoveValueChanged(AssociatedObject, CommandPropertyChanged);
            base.OnDetaching();
        }

        void CommandPropertyChanged(object sender, EventArgs e)
        {
            ReplaceCommand();
        }

        protected virtual void Configure(T pDialog)
        {
            var lDialog = (FileDialog)pDialog;
            // Filters takes precedence: the free-form Filter string is used only while Filters is
            // None, its default.
            lDialog.Filter = Filters == FileFilters.None ? Filter : FileFilter.GetFilterString(Filters);
            // Setting both directories is treated as a configuration error, and it throws only
            // when the dialog is about to open, not when the properties are assigned.
            if (InitialDirectory != null && InitialSpecialDirectory != null)
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Only one of the properties {0} and {1} can be configured.", "InitialDirectory", "InitialSpecialDirectory"));
            // For example, InitialSpecialDirectory = MyDocuments resolves through
            // Environment.GetFolderPath to the current user's documents path; with neither
            // property set the dialog's own default location applies.
            if (InitialDirectory != null)
                pDialog.InitialDirectory = InitialDirectory; else
            if (InitialSpecialDirectory != null)
                pDialog.InitialDirectory = Environment.GetFolderPath(InitialSpecialDirectory.Value);
        }

        void ShowDialog()
        {
            // A new dialog is created for each invocation, so nothing carries over between
            // openings except what Configure sets.
            T lDialog = Activator.CreateInstance<T>();
            Configure(lDialog);

            bool? lResult = lDialog.ShowDialog();
            // Cancel (false) or a null result ends here and leaves SelectedFile, SelectedFiles and
            // the kept command untouched.
            if (lResult != true) return;
            SelectedFile = lDialog.FileName;
            SelectedFiles = lDialog.FileNames;
            if (originalCommand == null) return;
            object lParameter = GetParameter(lDialog);
            // The kept command still honours its own CanExecute; when it declines, the selections
            // written above stay set.
            if (originalCommand.CanExecute(lParameter)) originalCommand.Execute(lParameter);
        }

        /// <summary>
        /// Overridable to pass something other than the first file name, such as the full
        /// selection.
        /// </summary>
        protected virtual object GetParameter(T pDialog)
        {
            return pDialog.FileName;
        }

        void ReplaceCommand()
        {
            // Unhooks during the swap because SetCurrentValue below raises the Command change
            // again; without this the handler would re-enter and store the replacement itself as
            // originalCommand.
            dependencyPropertyDescriptor.RemoveValueChanged(AssociatedObject, CommandPropertyChanged);
            originalCommand = (ICommand)AssociatedObject.GetValue(dependencyPropertyDescriptor.DependencyProperty);
            // SetCurrentValue leaves any binding on Command in place, so a later binding update
            // fires the handler and the swap repeats with the new command.
            AssociatedObject.SetCurrentValue(dependencyPropertyDescriptor.DependencyProperty, replacementCommand);
            dependencyPropertyDescriptor.AddValueChanged(AssociatedObject, CommandPropertyChanged);
        }
    }
}
