namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// One value of a generated class: property name, value text and type name.
    /// </summary>
    public interface IGenerateValues
    {
        string Key { get; set; }

        string Value { get; set; }

        string Type { get; set; }
    }
}
