/*
 * Exposes an optional UI element, which may be null, used as an access key target.
 */
namespace Cysaren.ServerSentinel.GUI.Controls {
    using System.Windows;

    public interface IHasAccessKeyTarget {
        UIElement? Target { get; }

    }
}
