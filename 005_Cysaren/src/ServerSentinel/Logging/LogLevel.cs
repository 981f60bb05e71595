/*
 * Seven log levels, from Off at 0 through Fatal, Error, Warn, Info and Debug to All at 6.
 */
namespace Cysaren.ServerSentinel.Logging
{
    public enum LogLevel
    {
        Off, Fatal, Error, Warn, Info, Debug, All
    }
}
