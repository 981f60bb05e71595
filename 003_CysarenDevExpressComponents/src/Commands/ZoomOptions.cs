/*
 * Holds a zoom percentage and a ZoomMode value as settable properties.
 */
namespace Cysaren.DevExpressComponents.Commands
{
    public class ZoomOptions
    {
        public double Percent { get; set; }

        public ZoomMode Mode { get; set; }
    }
}
