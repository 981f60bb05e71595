/*
 * Implicit values: Close is 0, Minimize 1, Ask 2.
 */
namespace Cysaren.DevExpressComponents.Behaviors
{
    public enum CloseOperation
    {
        Close,
        Minimize,
        Ask
    }
}
