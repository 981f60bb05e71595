using System;

namespace Cysaren.UI.Preferences
{
    /// <summary>
    /// The stored bounds and state of one window. Top, left, height and width are the normal
    /// (restore) bounds, also while the window is maximized.
    /// </summary>
    [Serializable]
    public class WindowLocation
    {
        public int WindowTop { get; set; }

        public int WindowLeft { get; set; }

        public int WindowHeight { get; set; }

        public int WindowWidth { get; set; }

        public AbstractWindowState WindowState { get; set; }
    }
}
