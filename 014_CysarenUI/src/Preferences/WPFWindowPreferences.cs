/*
 * Restores and records the bounds of a WPF window through one shared WindowPreferences instance.
 * Loading first has the base class load a WindowLocation, optionally keyed by a window id. The
 * size is then clamped to the virtual screen, the window is pulled back into view, and the result
 * is copied onto the window. Saving goes the other way: the window's normal bounds and state are
 * captured as a WindowLocation and passed to the base-class save.
 */
#region

using System.Windows;

#endregion

namespace Cysaren.UI.Preferences
{
    public class WPFWindowPreferences : WindowPreferences
    {
        /// <summary>
        /// The single shared instance, created when the class is first used. The load methods fill,
        /// adjust and read back its WindowLocation, so every window shares this one state.
        /// </summary>
        private static readonly WPFWindowPreferences Instance = new WPFWindowPreferences();

        #region Constructors

        private WPFWindowPreferences()
        {
            InitWindowPreferences();
        }

        #endregion

        #region Restore window location

        public static void LoadWindowLocation(Window pWpfWindow)
        {
            Instance.LoadWindowLocation();
            FitWpfWindow(pWpfWindow);
        }

        public static void LoadWindowLocation(Window pWpfWindow, string pWindowId)
        {
            Instance.LoadWindowLocation(pWindowId);
            FitWpfWindow(pWpfWindow);
        }

        /// <summary>
        /// Returns without touching the window when nothing was loaded. SizeToFit must run before
        /// MoveIntoView because the move arithmetic uses the clamped width and height.
        /// </summary>
        private static void FitWpfWindow(Window pWPFWindow)
        {
            if(Instance.WindowLocation == null)
            {
                return;
            }
            Instance.SizeToFit();
            Instance.MoveIntoView();
            pWPFWindow.Top = Instance.WindowLocation.WindowTop;
            pWPFWindow.Left = Instance.WindowLocation.WindowLeft;
            pWPFWindow.Height = Instance.WindowLocation.WindowHeight;
            pWPFWindow.Width = Instance.WindowLocation.WindowWidth;
            // Only Maximized is reapplied; any other saved state leaves the window's current state
            // as it is.
            if(Instance.WindowLocation.WindowState == AbstractWindowState.Maximized)
            {
                pWPFWindow.WindowState = WindowState.Maximized;
            }
        }

        public static void SaveWindowLocation(Window pWpfWindow)
        {
            SaveWindowLocation(CreateWindowLocation(pWpfWindow));
        }

        public static void SaveWindowLocation(Window pWpfWindow, string pWindowId)
        {
            SaveWindowLocation(CreateWindowLocation(pWpfWindow), pWindowId);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Reads RestoreBounds when the window is maximized or minimized, so the saved rectangle is
        /// the normal one rather than the screen-filling one. The int casts truncate, so a Left of
        /// 100.7 is stored as 100. The state is cast by numeric value, which requires
        /// AbstractWindowState to share WindowState's numbering.
        /// </summary>
        public static WindowLocation CreateWindowLocation(Window pWPFWindow)
        {
            var wLocation = new WindowLocation();
            if(pWPFWindow.WindowState == WindowState.Normal)
            {
                wLocation.WindowTop = (int) pWPFWindow.Top;
                wLocation.WindowLeft = (int) pWPFWindow.Left;
                wLocation.WindowHeight = (int) pWPFWindow.Height;
                wLocation.WindowWidth = (int) pWPFWindow.Width;
            }
            else
            {
                wLocation.WindowTop = (int) pWPFWindow.RestoreBounds.Top;
                wLocation.WindowLeft = (int) pWPFWindow.RestoreBounds.Left;
                wLocation.WindowHeight = (int) pWPFWindow.RestoreBounds.Height;
                wLocation.WindowWidth = (int) pWPFWindow.RestoreBounds.Width;
            }
            wLocation.WindowState = (AbstractWindowState) pWPFWindow.WindowState;
            return wLocation;
        }

        /// <summary>
        /// Clamps each dimension to the range from 0 to the virtual-screen extent. For example, a
        /// saved height of 2000 on a 1080-high virtual screen becomes 1080.
        /// </summary>
        protected sealed override void SizeToFit()
        {
            if(WindowLocation.WindowHeight > SystemParameters.VirtualScreenHeight)
            {
                WindowLocation.WindowHeight = (int) SystemParameters.VirtualScreenHeight;
            }
            else if(WindowLocation.WindowHeight < 0)
            {
                WindowLocation.WindowHeight = 0;
            }

            if(WindowLocation.WindowWidth > SystemParameters.VirtualScreenWidth)
            {
                WindowLocation.WindowWidth = (int) SystemParameters.VirtualScreenWidth;
            }
            else if(WindowLocation.WindowWidth < 0)
            {
                WindowLocation.WindowWidth = 0;
            }
        }

        protected sealed override void MoveIntoView()
        {
            // The window moves only when more than half of it lies past the bottom or right edge.
            // For example, with top 900 and height 400 on a 1080-high screen, 900 + 200 = 1100 >
            // 1080, so top becomes 1080 - 400 = 680.
            if((WindowLocation.WindowTop + (WindowLocation.WindowHeight/2)) > SystemParameters.VirtualScreenHeight)
            {
                WindowLocation.WindowTop = (int) (SystemParameters.VirtualScreenHeight - WindowLocation.WindowHeight);
            }
            if((WindowLocation.WindowLeft + (WindowLocation.WindowWidth/2)) >
               SystemParameters.VirtualScreenWidth)
            {
                WindowLocation.WindowLeft =
                    (int) (SystemParameters.VirtualScreenWidth - WindowLocation.WindowWidth);
            }
            // A top or left above or left of the virtual screen's origin is reset to 0.
            if((WindowLocation.WindowTop < SystemParameters.VirtualScreenTop))
            {
                WindowLocation.WindowTop = 0;
            }
            if((WindowLocation.WindowLeft < SystemParameters.VirtualScreenLeft))
            {
                WindowLocation.WindowLeft = 0;
            }
        }

        #endregion
    }
}
