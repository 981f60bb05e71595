/*
 * Exposes an editable reference-type object; covariance lets view models of derived types pass as
 * base-type ones.
 */
namespace Cysaren.ServerSentinel.GUI.Commands {
    public interface IEditableViewModel<out T> where T : class {
        T EditableObject { get; }

    }
}
