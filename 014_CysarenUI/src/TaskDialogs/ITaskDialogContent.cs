namespace Cysaren.UI.TaskDialogs
{
    /// <summary>
    /// Marks an object that a <see cref="TaskDialog"/> shows in its content area below the message:
    /// a command button (<see cref="TaskDialogCommand"/>), a progress bar (<see cref="TaskDialogProgressBar"/>)
    /// or sign-in fields (<see cref="TaskDialogAuthorization"/>). The window picks the template by the
    /// object's type.
    /// </summary>
    public interface ITaskDialogContent
    {
    }
}
