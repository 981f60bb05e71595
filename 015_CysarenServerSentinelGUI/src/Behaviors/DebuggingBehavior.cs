/*
 * Breaks into the debugger when attached to any element, so the attach point can be inspected.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class DebuggingBehavior : Behavior<DependencyObject>
    {
        protected override void OnAttached()
        {
            System.Diagnostics.Debugger.Break();
            base.OnAttached();
        }
    }
}
