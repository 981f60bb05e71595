/*
 * Button display states; Enabled is zero, so it is the enum's default value.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration
{
    public enum ButtonDisplayState
    {
        Enabled = 0,
        Disable,
        Started,
        Stopped
    }
}
