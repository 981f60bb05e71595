namespace Cysaren.ServerSentinel.Conditions
{
    /// <summary>
    /// An operand of a criterion: a property (<see cref="PropertyOperand"/>), a constant
    /// (<see cref="ConstantOperand"/>) or a variable (<see cref="VariableOperand"/>); each kind is
    /// resolved by <see cref="Criterion"/> itself.
    /// </summary>
    public interface IOperand
    {
    }
}
