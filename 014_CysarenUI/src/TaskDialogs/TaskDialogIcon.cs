/*
 * Icon choices: None is zero, and the others are multiples of sixteen.
 */
namespace Cysaren.UI.TaskDialogs
{
    public enum TaskDialogIcon
    {
        None = 0,

        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64,
        Custom = 128
    }
}
