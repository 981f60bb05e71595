/*
 * A DelegateCommand that also serves as a task dialog content item and carries a caption and a
 * description. Outside code can only read these values. The two-argument constructor forwards with
 * null in the middle position.
 */
using Jam.Observables;
using Cysaren.UI.Commands;

namespace Cysaren.UI.TaskDialogs
{
    // ReSharper disable once UnusedMember.Global
    public partial class TaskDialogCommand : DelegateCommand, ITaskDialogContent
    {
        // Construction/Destruction
        public TaskDialogCommand(string pCaption, System.Action pAction)
            : this(pCaption, null, pAction)
        {
        }

        // Private Fields

        private string caption;
        private string description;

        // Properties

        // ReSharper disable once UnusedMember.Global
        public string Caption
        {
            // The setter is private, so the caption is fixed inside the class.
            get { return caption; }
            private set { caption = value; }
        }

        // ReSharper disable once UnusedMember.Global
        public string Description
        {
            get { return description; }
            private set { description = value; }
        }
    }
}
