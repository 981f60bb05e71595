/*
 * Combinable button set of power-of-two flags, so Yes | No equals 12.
 */
using System;

namespace Cysaren.UI.TaskDialogs
{
    [Flags]
    public enum TaskDialogButtons
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Yes = 4,
        No = 8
    }
}
