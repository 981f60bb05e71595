namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// A sensor whose generated data class is only known after a check (e.g. an SNMP sensor); while
    /// it builds the data it suppresses the change notifications of its sensor data.
    /// </summary>
    public interface IPerformCheckToCreateData
    {
        bool SupressPropertyChangedEvents { get; set; }
    }
}
