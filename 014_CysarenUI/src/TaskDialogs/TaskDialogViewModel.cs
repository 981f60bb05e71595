/*
 * Adapts a TaskDialog for binding. Each property reads the dialog's current settings on every get:
 * the Buttons flags become per-button visibility, and the Icon choice becomes an image. Commands
 * set Result or run the cancel action. Result starts as null, only the Yes and No commands set it,
 * and TaskDialog.ShowDialog returns it after the window closes. Each command getter builds a new
 * DelegateCommand every time it is read.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using Cysaren.ExtensionMethods;
using Cysaren.UI.Commands;

using static Jam.JamUtilsCore;

namespace Cysaren.UI.TaskDialogs
{
    public class TaskDialogViewModel
    {
        // Private Fields

        private bool? result;
        /// <summary>
        /// Fixed at construction, because the setter is private.
        /// </summary>
        private TaskDialog taskDialog;

        // Construction/Destruction

        public TaskDialogViewModel(TaskDialog pTaskDialog)
        {
            TaskDialog = pTaskDialog;
        }

        // Properties

        public ICommand CancelCommand
        {
            // The command can execute only while CancelAction is non-null. It does not touch
            // Result, so a cancelled dialog reports null.
            get { return new DelegateCommand(o => TaskDialog.CancelAction(), o => TaskDialog.CancelAction != null); }
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public BitmapSource Icon
        {
            get
            {
                // Built-in icons are embedded bitmaps converted again on every get. Custom returns
                // CustomIcon as given, which may be null.
                switch (TaskDialog.Icon)
                {
                    case TaskDialogIcon.Error:
                        return TaskDialogResources.Error.ToBitmapSource();
                    case TaskDialogIcon.Information:
                        return TaskDialogResources.Information.ToBitmapSource();
                    case TaskDialogIcon.Question:
                        return TaskDialogResources.Question.ToBitmapSource();
                    case TaskDialogIcon.Warning:
                        return TaskDialogResources.Warning.ToBitmapSource();
                    case TaskDialogIcon.Custom:
                        return TaskDialog.CustomIcon;
                }
                // Any Icon value not listed above gives no image.
                return null;
            }
        }

        // ReSharper disable once UnusedMember.Global, CSharpWarnings::CS1591
        public bool IsButtonAreaVisible
        {
            // The area shows when Buttons is anything other than None or the check box has text.
            // For example, Buttons None with an empty CheckBoxText hides it.
            get { return TaskDialog.Buttons != TaskDialogButtons.None || !String.IsNullOrEmpty(TaskDialog.CheckBoxText); }
        }

        // ReSharper disable once UnusedMember.Global, CSharpWarnings::CS1591
        public bool IsCancelButtonVisible
        {
            // HasFlag is true when all bits of the flag are set in Buttons, so a combined value of
            // Yes and No makes both of those buttons visible.
            get { return TaskDialog.Buttons.HasFlag(TaskDialogButtons.Cancel); }
        }

        // ReSharper disable once UnusedMember.Global, CSharpWarnings::CS1591
        public bool IsNoButtonVisible
        {
            get { return TaskDialog.Buttons.HasFlag(TaskDialogButtons.No); }
        }

        // ReSharper disable once UnusedMember.Global, CSharpWarnings::CS1591
        public bool IsOkButtonVisible
        {
            get { return TaskDialog.Buttons.HasFlag(TaskDialogButtons.Ok); }
        }

        // ReSharper disable once UnusedMember.Global, CSharpWarnings::CS1591
        public bool IsYesButtonVisible
        {
            get { return TaskDialog.Buttons.HasFlag(TaskDialogButtons.Yes); }
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public ICommand NoCommand
        {
            // Sets Result to false without closing the window here.
            get { return new DelegateCommand(o => Result = false); }
        }

        // ReSharper disable once UnusedMember.Global, CSharpWarnings::CS1591
        public bool? Result
        {
            get { return result; }
            private set { result = value; }
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public TaskDialog TaskDialog
        {
            get { return taskDialog; }
            private set { taskDialog = value; }
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public static string Title
        {
            // The title is static, so every dialog shows the same CoreObject.Product value
            // whatever its settings.
            get { return CoreObject.Product; }
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public ICommand YesCommand
        {
            // Sets Result to true without closing the window here.
            get { return new DelegateCommand(o => Result = true); }
        }
    }
}
