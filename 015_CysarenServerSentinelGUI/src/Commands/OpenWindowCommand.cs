/*
 * Opens a window of the type set in WindowType, built through its public parameterless constructor
 * by Activator. It also makes the base IsDialog flag public so XAML can choose modal display.
 */
using System;
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.Commands
{
    public class OpenWindowCommand : OpenWindowCommandBase
    {
        /// <summary>
        /// Set from XAML before Execute runs. When it is null, Activator.CreateInstance throws
        /// ArgumentNullException.
        /// </summary>
        private Type mWindowType;

        protected override Window CreateWindow(object pParameter)
        {
            return (Window)Activator.CreateInstance(WindowType);
        }

        public new bool IsDialog { get { return base.IsDialog; } set { base.IsDialog = value; } }

        public Type WindowType { get { return mWindowType; } set { mWindowType = value; } }
    }
}
