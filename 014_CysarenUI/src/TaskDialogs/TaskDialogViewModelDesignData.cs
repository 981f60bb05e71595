/*
 * Creates a populated TaskDialogViewModel for design-time previews. It fills one dialog with
 * sample commands, progress bars and an authorization block, then wraps it in a view model.
 */
using System.Collections.Generic;
using Cysaren.ExtensionMethods;

namespace Cysaren.UI.TaskDialogs
{
    public static class TaskDialogViewModelDesignData
    {
        public static TaskDialogViewModel Sample
        {
            // Each read of the property builds a fresh dialog and view model.
            get
            {
                var content = new List<ITaskDialogContent>();

                // The commands use empty lambdas, so activating them in a preview does nothing.
                content.Add(new TaskDialogCommand("Custom Button", "Custom Button Description",
                    () => { }));
                content.Add(new TaskDialogCommand("Custom Button",
                    "Custom Button With A Long, Long, Long, Long, Long, Long, Long, Long, Long, Long, Long, Long, Long, Long, Description",
                    () => { }));
                // Shows a command whose description is empty.
                content.Add(new TaskDialogCommand("Custom Button", string.Empty, () => { }));
                // This progress bar sets Value 33.33 against Maximum 100, while the second one
                // sets only a description and leaves the other values at their defaults.
                content.Add(new TaskDialogProgressBar { Value = 33.33, Maximum = 100 });
                content.Add(new TaskDialogProgressBar {Description = "Progress Description"});
                content.Add(new TaskDialogAuthorization
                {
                    Username = "John Doe",
                    Password = "ShouldBeNotVisible"
                });

                var dialog = new TaskDialog
                {
                    Header = "Message Box",
                    Message = "This is a message box.",
                    Buttons = TaskDialogButtons.Cancel | TaskDialogButtons.Yes | TaskDialogButtons.No,
                    Icon = TaskDialogIcon.Information,
                    CheckBoxChecked = true,
                    CheckBoxText = "Test CheckBox"
                };

                // The content is appended after construction because Content is filled through
                // AddRange rather than the initializer.
                dialog.Content.AddRange(content);

                return new TaskDialogViewModel(dialog);
            }
        }
    }
}
