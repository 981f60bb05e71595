using System;
using System.Windows.Forms;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Runs code on the thread that owns a WinForms control.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs <paramref name="pAction"/> on the control's thread and waits for it; called on that
        /// thread (or before the control has a handle) it runs at once. A disposed control runs nothing.
        /// </summary>
        public static void InvokeEX(this Control pControl, Action pAction)
        {
            if (pControl.IsDisposed)
                return;
            if (pControl.InvokeRequired)
                pControl.Invoke(pAction);
            else
                pAction();
        }

        /// <summary>
        /// Queues <paramref name="pAction"/> to run on the control's thread without waiting; without a
        /// handle it runs at once. A disposed control runs nothing.
        /// </summary>
        public static void BeginInvokeEX(this Control pControl, Action pAction)
        {
            if (pControl.IsDisposed)
                return;
            if (pControl.IsHandleCreated)
                pControl.BeginInvoke(pAction);
            else
                pAction();
        }
    }
}
