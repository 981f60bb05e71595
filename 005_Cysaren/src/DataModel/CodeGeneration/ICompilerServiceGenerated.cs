namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Marks a sensor data class that CodeCompiler generated at run time; its base class is the
    /// sensor data type that is stored.
    /// </summary>
    public interface ICompilerServiceGenerated
    {
    }
}
