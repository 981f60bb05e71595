/*
 * Resize axes allowed: none, vertical, horizontal, or both together.
 */
namespace Cysaren.UI.Controls
{
    public enum ResizeDirection
    {
        None,
        Vertical,
        Horizontal,
        Both
    }
}
