/*
 * Reads installation settings: the application path from a per-user registry key, and a registry
 * base name taken from ApplicationSettings.
 */
using Microsoft.Win32;

namespace Cysaren.ServerSentinel.Configuration
{
    public static class RegistrySettings
    {
        public static string ApplicationPath
        {
            get
            {
                // Yields null when the key is missing, or when Path is absent or not a string.
                using (var lSubKey = Registry.CurrentUser.OpenSubKey(@"Software\Cysaren.ServerSentinel"))
                    return lSubKey == null ? null : lSubKey.GetValue("Path", null) as string;
            }
        }

        public static string ServerSentinelRegistryBase
        {
            get { return ApplicationSettings.RegistryNamespace; }
        }
    }
}
