namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// A sensor whose data class is generated from its settings; CodeGenerator creates its data
    /// through this specifier.
    /// </summary>
    public interface IUseCodeGeneration
    {
        IClassSpecifier ClassSpecifier { get; }
    }
}
