namespace Cysaren.UI.TaskDialogs
{
    public partial class TaskDialogCommand
    {
        // Construction/Destruction

        /// <summary>
        /// The command runs <paramref name="pAction"/> whatever parameter the button passes; the
        /// description is shown below the caption and may be null or empty.
        /// </summary>
        public TaskDialogCommand(string pCaption, string pDescription, System.Action pAction)
            : base(o => pAction())
        {
            Caption = pCaption;
            Description = pDescription;
        }
    }
}
