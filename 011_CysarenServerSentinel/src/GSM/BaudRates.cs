namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// The baud rates a <see cref="GsmDevice"/> can be driven at; each value is the rate itself. Stored by name.
    /// </summary>
    public enum BaudRates
    {
        Baud110 = 110,
        Baud300 = 300,
        Baud600 = 600,
        Baud1200 = 1200,
        Baud2400 = 2400,
        Baud4800 = 4800,
        Baud9600 = 9600,
        Baud14400 = 14400,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud56000 = 56000,
        Baud57600 = 57600,
        Baud115200 = 115200,
        Baud128000 = 128000,
        Baud256000 = 256000
    }
}
