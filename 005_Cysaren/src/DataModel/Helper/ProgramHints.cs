namespace Cysaren.DataModel.Helper
{
    /// <summary>
    /// Positions of the values a notification template is formatted with: the sensor type name
    /// and the sensor data type name.
    /// </summary>
    public static class ProgramHints
    {
        public const string _SENSOR_TYPE = "0";

        public const string _SENSOR_DATA = "1";
    }
}
