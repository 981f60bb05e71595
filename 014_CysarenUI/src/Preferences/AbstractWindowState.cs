/*
 * Window states Normal, Minimized and Maximized, numbered zero to two.
 */
namespace Cysaren.UI.Preferences
{
    public enum AbstractWindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }
}
