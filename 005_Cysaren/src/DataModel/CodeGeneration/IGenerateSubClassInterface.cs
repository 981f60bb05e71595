using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Sensor data that is stored as its base class together with the specification of its
    /// generated subclass, and turns back into an instance of that subclass on demand.
    /// </summary>
    public interface IGenerateSubClassInterface
    {
        /// <summary>
        /// The stored specification (a packed value list) of the generated subclass.
        /// </summary>
        string CodeGeneratorSpecification { get; set; }

        /// <summary>
        /// Creates the generated subclass holding the values of this instance, or returns this
        /// instance when there is no specification.
        /// </summary>
        SensorData GenerateInterface();
    }
}
