/*
 * Declares an empty library type deriving from LibraryBase.
 */
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel
{
    public class MailLibrary : LibraryBase
    {
        public MailLibrary() { }
    }
}
