/*
 * Whether a check result is left alone, shown, saved, or both saved and shown; None is 0.
 */
namespace Cysaren.ServerSentinel.GUI
{
    public enum ThreadCheckResultBehaviour
    {
        None,
        Show,
        Save,
        SaveAndShow
    }
}
