/*
 * Defines two editor option enums: PathMode, whether a path is a directory to open, a file to open
 * or a file to save, and TextSize, with small, medium and large.
 */
using Jam.Net;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Net.Mail;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Metadata
{
    public enum PathMode
    {
        DirectoryOpen,
        FileOpen,
        FileSave
    }

    public enum TextSize
    {
        Small,
        Medium,
        Large
    }
}
