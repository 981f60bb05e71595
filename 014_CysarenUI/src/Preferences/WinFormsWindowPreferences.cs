/*
 * Restores and records the bounds of a Windows Forms window through one shared WindowPreferences
 * instance. Loading has the base class load a location, optionally keyed by a window id. If none
 * is found, the form's current bounds stand in. The result is clamped against
 * SystemInformation.VirtualScreen and copied back onto the form. Saving captures the form's normal
 * bounds and state and passes them to the base-class save.
 */
#region

using System.Windows.Forms;

#endregion

namespace Cysaren.UI.Preferences
{
    public class WinFormsWindowPreferences : WindowPreferences
    {
        /// <summary>
        /// The single shared instance whose WindowLocation the load methods fill, adjust and read
        /// back.
        /// </summary>
        private static readonly WinFormsWindowPreferences Instance = new WinFormsWindowPreferences();

        #region Constructors

        private WinFormsWindowPreferences()
        {
            InitWindowPreferences();
        }

        #endregion

        #region Restore window location

        public static void LoadWindowLocation(Form pFormsWindow)
        {
            Instance.LoadWindowLocation();
            FitFormsWindow(pFormsWindow);
        }

        public static void LoadWindowLocation(Form pFormsWindow, string pWindowId)
        {
            Instance.LoadWindowLocation(pWindowId);
            FitFormsWindow(pFormsWindow);
        }

        /// <summary>
        /// When nothing was loaded, the form's present bounds are used, so fitting still runs and a
        /// form placed off-screen is pulled back into view.
        /// </summary>
        private static void FitFormsWindow(Form pFormsWindow)
        {
            if(Instance.WindowLocation == null)
            {
                Instance.WindowLocation = CreateWindowLocation(pFormsWindow);
            }
            Instance.SizeToFit();
            Instance.MoveIntoView();
            pFormsWindow.Top = Instance.WindowLocation.WindowTop;
            pFormsWindow.Left = Instance.WindowLocation.WindowLeft;
            pFormsWindow.Height = Instance.WindowLocation.WindowHeight;
            pFormsWindow.Width = Instance.WindowLocation.WindowWidth;
            // Only Maximized is restored; any other saved state is not reapplied.
            if((Instance.WindowLocation.WindowState == AbstractWindowState.Maximized))
            {
                pFormsWindow.WindowState = FormWindowState.Maximized;
            }
        }

        public static void SaveWindowLocation(Form pFormsWindow)
        {
            SaveWindowLocation(CreateWindowLocation(pFormsWindow));
        }

        public static void SaveWindowLocation(Form pFormsWindow, string pWindowId)
        {
            SaveWindowLocation(CreateWindowLocation(pFormsWindow), pWindowId);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Outside the Normal state this reads RestoreBounds, so a maximized or minimized form
        /// saves its normal rectangle. The state cast relies on AbstractWindowState matching
        /// FormWindowState's numbering.
        /// </summary>
        private static WindowLocation CreateWindowLocation(Form pFormsWindow)
        {
            var wLocation = new WindowLocation();
            if(pFormsWindow.WindowState == FormWindowState.Normal)
            {
                wLocation.WindowTop = pFormsWindow.Top;
                wLocation.WindowLeft = pFormsWindow.Left;
                wLocation.WindowHeight = pFormsWindow.Height;
                wLocation.WindowWidth = pFormsWindow.Width;
            }
            else
            {
                wLocation.WindowTop = pFormsWindow.RestoreBounds.Top;
                wLocation.WindowLeft = pFormsWindow.RestoreBounds.Left;
                wLocation.WindowHeight = pFormsWindow.RestoreBounds.Height;
                wLocation.WindowWidth = pFormsWindow.RestoreBounds.Width;
            }
            wLocation.WindowState = (AbstractWindowState) pFormsWindow.WindowState;
            return wLocation;
        }

        /// <summary>
        /// This only caps each dimension at the virtual-screen extent; values below zero pass
        /// through unchanged.
        /// </summary>
        protected sealed override void SizeToFit()
        {
            var wScreenBounds = SystemInformation.VirtualScreen;
            if(WindowLocation.WindowHeight > wScreenBounds.Height)
            {
                WindowLocation.WindowHeight = wScreenBounds.Height;
            }
            if(WindowLocation.WindowWidth > wScreenBounds.Width)
            {
                WindowLocation.WindowWidth = wScreenBounds.Width;
            }
        }

        protected sealed override void MoveIntoView()
        {
            var wScreenBounds = SystemInformation.VirtualScreen;
            // The form moves only when more than half of it lies past the bottom or right edge.
            // For example, with left 1700 and width 600 on a 1920-wide virtual screen, 1700 + 300
            // = 2000 > 1920, so left becomes 1920 - 600 = 1320.
            if(WindowLocation.WindowTop + (WindowLocation.WindowHeight / 2) > wScreenBounds.Height)
            {
                WindowLocation.WindowTop = wScreenBounds.Height - WindowLocation.WindowHeight;
            }
            if(WindowLocation.WindowLeft + WindowLocation.WindowWidth / 2 > wScreenBounds.Width)
            {
                WindowLocation.WindowLeft = wScreenBounds.Width - WindowLocation.WindowWidth;
            }
            // A top or left smaller than the virtual screen's Top or Left is reset to 0.
            if(WindowLocation.WindowTop < wScreenBounds.Top)
            {
                WindowLocation.WindowTop = 0;
            }
            if(WindowLocation.WindowLeft < wScreenBounds.Left)
            {
                WindowLocation.WindowLeft = 0;
            }
        }

        #endregion
    }
}
