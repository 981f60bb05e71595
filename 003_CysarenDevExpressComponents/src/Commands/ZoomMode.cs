/*
 * Implicit values: Reset is 0, ZoomIn 1, ZoomOut 2.
 */
namespace Cysaren.DevExpressComponents.Commands
{
    public enum ZoomMode
    {
        Reset,
        ZoomIn,
        ZoomOut
    }
}
