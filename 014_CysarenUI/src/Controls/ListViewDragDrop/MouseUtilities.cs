namespace Cysaren.UI.Controls.ListViewDragDrop
{
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// The position of the mouse while WPF does not report it, e.g. during a drag and drop.
    /// </summary>
    public static class MouseUtilities
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Win32Point pPoint);

        /// <summary>
        /// The mouse position relative to <paramref name="pRelativeTo"/>, or on the screen when it is null.
        /// </summary>
        public static Point GetMousePosition(Visual pRelativeTo)
        {
            var lPoint = new Win32Point();
            GetCursorPos(ref lPoint);
            var lScreenPoint = new Point(lPoint.X, lPoint.Y);
            return pRelativeTo == null ? lScreenPoint : pRelativeTo.PointFromScreen(lScreenPoint);
        }
    }
}
