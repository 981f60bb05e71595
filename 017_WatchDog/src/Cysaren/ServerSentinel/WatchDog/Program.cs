using System;
namespace Cysaren.ServerSentinel.WatchDog
{
    public static class Program
    {
        /// <summary>
        /// Main program.
        /// </summary>
        /// <param name="pArgs">The executable to start, the PID to wait for, the service name and optionally the arguments for the executable.</param>
        public static void Main(string[] pArgs)
        {
            // The watcher is run even when the PID argument is not an integer, in which case the
            // service name and arguments stay unset and only the executable is started.
            ProcessWatcher wd = new ProcessWatcher();
            try
            {
                wd.FilePath = pArgs[0];
                int itemp;
                if (int.TryParse(pArgs[1], out itemp))
                {
                    wd.ProcessId = itemp;
                    wd.ServiceName = pArgs[2];
                    // The fourth argument is optional; without it the executable is started with
                    // no arguments.
                    if (pArgs.Length >= 4)
                        wd.Arguments = pArgs[3];
                }
                wd.WatchProcess();
            }
            catch (System.ArgumentException)
            {
            }
        }
    }
}
