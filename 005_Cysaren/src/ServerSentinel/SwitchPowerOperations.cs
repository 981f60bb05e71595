/*
 * Power switching operations: none, off, on or interrupt; None is 0.
 */
namespace Cysaren.ServerSentinel
{
    public enum SwitchPowerOperations
    {
        None,
        Off,
        On,
        Interrupt
    }
}
