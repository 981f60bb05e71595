/*
 * Names three logical connectives: And, Or and Xor.
 */
namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
    public enum ConditionalOperator {
        And,
        Or,
        Xor,

    }
}
