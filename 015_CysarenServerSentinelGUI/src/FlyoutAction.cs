/*
 * Internal choice between showing and hiding a flyout.
 */
namespace Cysaren.ServerSentinel.GUI {
    internal enum FlyoutAction {
        Show,
        Hide,
    }
}
