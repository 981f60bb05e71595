namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// The start mode of a Windows service as Win32_Service.StartMode names it (read by <see cref="WmiServiceSensor"/>).
    /// </summary>
    public enum ServiceStartMode
    {
        Auto,
        AutoDelay,
        Manual,
        Disabled,
        Unknown
    }
}
