namespace Cysaren.UI.Presentation
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Registers the program with the Windows restart manager, so that Windows starts it again after
    /// an update or a crash.
    /// </summary>
    public static class RestartManager
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegisterApplicationRestart(string pCommandLine, int pFlags);

        /// <summary>
        /// Registers the program for a restart with its command line; where the restart manager is
        /// missing (not Windows), nothing is registered.
        /// </summary>
        public static void RegisterApplicationRecoveryAndRestart()
        {
            try
            {
                RegisterApplicationRestart(string.Empty, 0);
            }
            catch (Exception lException) when (lException is DllNotFoundException || lException is EntryPointNotFoundException)
            {
            }
        }
    }
}
