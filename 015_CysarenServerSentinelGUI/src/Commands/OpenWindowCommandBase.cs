/*
 * Base WPF command that opens a window on Execute. A subclass supplies the window through
 * CreateWindow and can reshape its DataContext through CreateDataContext. The owner is the open
 * window whose Name equals OwnerWindowName. When there is none, the command logs a warning and
 * uses the application's main window. The new window is shown modally or modelessly, depending on
 * IsDialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Jam.Diagnostics.Logging;

namespace Cysaren.ServerSentinel.GUI.Commands
{
    public abstract class OpenWindowCommandBase : ICommand
    {
        private static readonly ILog sLog = LogManager.GetLogger(typeof(OpenWindowCommandBase));
        private bool mIsDialog;
        private string mOwnerWindowName;

        protected abstract Window CreateWindow(object pParameter);

        #region  ICommand Implementation

        /// <summary>
        /// Forwards to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
        /// input and focus changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(object pParameter)
        {
            return true;
        }

        #endregion  ICommand Implementation

        /// <summary>
        /// By default the command parameter itself becomes the new window's DataContext.
        /// </summary>
        protected virtual object CreateDataContext(object pParameter)
        {
            return pParameter;
        }

        public void Execute(object pParameter)
        {
            // SingleOrDefault throws InvalidOperationException if two open windows share the owner
            // name, so names used here must be unique.
            Window lWindowOwner =
                System.Windows.Application.Current.Windows.OfType<Window>().SingleOrDefault(IsWindowWithName);
            if (lWindowOwner == null)
            {
                sLog.WarnFormat("Could not find window with name '{0}'. Using main window as owner instead.",
                    OwnerWindowName);
                lWindowOwner = System.Windows.Application.Current.MainWindow;
            }

            // The window is created, owned and given its DataContext before it is shown, so
            // bindings see the context when it first renders.
            var lNewWindow = CreateWindow(pParameter);
            lNewWindow.Owner = lWindowOwner;

            lNewWindow.DataContext = CreateDataContext(pParameter);

            if (IsDialog)
                lNewWindow.ShowDialog();
            else
                lNewWindow.Show();
        }

        protected virtual bool IsDialog
        {
            get { return mIsDialog; }
            set { mIsDialog = value; }
        }

        public string OwnerWindowName
        {
            get { return mOwnerWindowName; }
            set { mOwnerWindowName = value; }
        }

        private bool IsWindowWithName(Window pWindow)
        {
            // Static object.Equals compares the strings by value and does not throw when either
            // name is null.
            return Equals(pWindow.Name, OwnerWindowName);
        }
    }
}
