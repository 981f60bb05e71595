/*
 * Wraps a WPF window's native handle so it can serve where Windows Forms expects an IWin32Window
 * owner.
 */
namespace Cysaren.ServerSentinel.GUI
{
    using System;
    using System.Windows;
    using System.Windows.Interop;

    public class Wpf32Window : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle { get; private set; }

        public Wpf32Window(Window pWindow)
        {
            this.Handle = new WindowInteropHelper(pWindow).Handle;
        }
    }
}
