/*
 * Holds the settings of a task dialog and displays it. Show and ShowDialog wrap the instance in a
 * new TaskDialogViewModel, set it as the DataContext of a new TaskDialogWindow, and open that
 * window. The view model reads every setting through its TaskDialog property. TaskDialog raises no
 * change notifications, so changing a setting after the window is shown is not signalled to the
 * window's bindings. ShowDialog returns the view model's Result, and the static overloads build an
 * instance from their arguments and show it modally.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Cysaren.UI.TaskDialogs
{
    public class TaskDialog
    {
        // Private Fields

        private readonly List<ITaskDialogContent> content = new List<ITaskDialogContent>();
        /// <summary>
        /// Treated as flags by the view model, which tests each button with HasFlag. None hides
        /// every button.
        /// </summary>
        private TaskDialogButtons buttons;
        /// <summary>
        /// While this is null, the view model's CancelCommand cannot execute. Once it is set, that
        /// command invokes it.
        /// </summary>
        private System.Action cancelAction;
        private bool checkBoxChecked;
        /// <summary>
        /// A non-empty text by itself makes the button area visible, even when Buttons is None.
        /// </summary>
        private string checkBoxText;
        /// <summary>
        /// Used only when Icon is Custom.
        /// </summary>
        private BitmapSource customIcon;
        private string header;
        private TaskDialogIcon icon;
        private string message;
        private Window owner;
        /// <summary>
        /// Holds the last window created by Show or ShowDialog, and Close acts on it. Each new Show
        /// replaces this reference without closing the previous window.
        /// </summary>
        private Window window;

        // Properties

        public TaskDialogButtons Buttons
        {
            get { return buttons; }
            set { buttons = value; }
        }

        // ReSharper disable once UnusedMember.Global
        public System.Action CancelAction
        {
            get { return cancelAction; }
            set { cancelAction = value; }
        }

        // ReSharper disable once UnusedMember.Global
        public bool CheckBoxChecked
        {
            get { return checkBoxChecked; }
            set { checkBoxChecked = value; }
        }

        // ReSharper disable once UnusedMember.Global
        public string CheckBoxText
        {
            get { return checkBoxText; }
            set { checkBoxText = value; }
        }

        // ReSharper disable once UnusedMember.Global
        public ICollection<ITaskDialogContent> Content
        {
            // Returns the live list, so callers add content items to it directly.
            get { return content; }
        }

        public BitmapSource CustomIcon
        {
            get { return customIcon; }
            set { customIcon = value; }
        }

        public string Header
        {
            get { return header; }
            set { header = value; }
        }

        public TaskDialogIcon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public Window Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        // Public Methods

        // ReSharper disable once UnusedMember.Global
        public void Close()
        {
            // Does nothing if neither Show nor ShowDialog has run yet.
            if (window != null)
                window.Close();
        }

        // ReSharper disable once UnusedMember.Global
        public void Show()
        {
            var wVm = new TaskDialogViewModel(this);
            window = new TaskDialogWindow {DataContext = wVm, Owner = Owner};
            // Without an owner, the window keeps its default startup location.
            if (Owner != null)
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.Show();
        }

        // ReSharper disable once UnusedMember.Global
        public bool? ShowDialog()
        {
            var wVm = new TaskDialogViewModel(this);
            window = new TaskDialogWindow {DataContext = wVm, Owner = Owner};
            if (Owner != null)
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowDialog();
            // Stays null unless the Yes or No command ran before the window closed.
            return wVm.Result;
        }

        // Public Static Methods

        // ReSharper disable once UnusedMember.Global
        public static bool? ShowDialog(string pHeader, string pMessage, TaskDialogButtons pButtons, TaskDialogIcon pIcon, BitmapSource pCustomIcon = null)
        {
            // A null owner means the dialog is not centred on any window.
            return ShowDialog(null, pHeader, pMessage, pButtons, pIcon, pCustomIcon);
        }

        // ReSharper disable once UnusedMember.Global
        public static bool? ShowDialog(Window pOwner, string pHeader, string pMessage, TaskDialogButtons pButtons, TaskDialogIcon pIcon, BitmapSource pCustomIcon = null)
        {
            var wTaskDialog = new TaskDialog
            {
                Header = pHeader, Message = pMessage, Buttons = pButtons, Icon = pIcon, CustomIcon = pCustomIcon, Owner = pOwner
            };
            return wTaskDialog.ShowDialog();
        }
    }
}
