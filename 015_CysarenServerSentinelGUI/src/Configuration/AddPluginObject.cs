/*
 * Holds a path and a name together; both stay settable after construction.
 */
using System.IO;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    public class AddPluginObject
    {
        public string Path { get; set; } 
        public string Name { get; set; }

        public AddPluginObject(string pPath, string pName)
        {
            Path = pPath;
            Name = pName;
        }

    }
}
