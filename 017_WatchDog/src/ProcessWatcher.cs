using System;
using System.Diagnostics;
using System.Threading;
using System.ServiceProcess;
using Jam.ServiceProcess;

internal class ProcessWatcher
{
    /// <summary>
    ///  How many times the process has been waited on without exiting.
    /// </summary>
    private int _broken_for;
    /// <summary>
    ///  The id of the process to wait for.
    /// </summary>
    private int _processid;
    /// <summary>
    ///  The executable used to restart the process from <seealso cref="_processid"/>
    /// </summary>
    private string _processexe;
    /// <summary>
    ///  The arguments that will be passed to <see cref="_processexe"/>
    /// </summary>
    private string _processargs;
    /// <summary>
    ///  The service that is started if it is not running.
    /// </summary>
    private string _service=null;
    /// <summary>
    /// The PID that is monitored.
    /// </summary>
    public int ProcessId
    {
        get 
        {
            return _processid;
        }
        set 
        {
            _processid = value;
        }
    }
    /// <summary>
    /// The Executable to be run once the PID has stopped.
    /// </summary>
    public string FilePath
    {
        get 
        {
            return _processexe;
        }
        set 
        {
            _processexe = value;
        }
    }
    /// <summary>
    /// The Arguments that will be passed to <see cref="FilePath"/>
    /// </summary>
    public string Arguments
    {
        get 
        {
            return _processargs;
        }
        set 
        {
            _processargs = value;
        }
    }
    /// <summary>
    ///  The name of the Windows service that is started if it is not running.
    /// </summary>
    public string ServiceName
    {
        get
        {
            return _service;
        }
        set
        {
            _service = value;
        }
    }

    /// <summary>
    /// Part of the engine of this class. Once called it waits, one second at a time,
    /// for the PID to exit, for at most about a minute. Then it starts the executable
    /// with its arguments and makes sure the service is running.
    /// </summary>
    public void WatchProcess()
    {
        try
        {
            try
            {
                // If no process has this PID, an ArgumentException is thrown and the wait is
                // skipped, so the executable is started straight away.
                if (this.ProcessId == 0)
                    throw new ArgumentException("No process to wait for.", "ProcessId");
                Process proc = Process.GetProcessById(this.ProcessId);
                bool b;
                // The counter starts at zero and the loop continues while it is at most 60, so
                // this waits at most 61 one-second periods. The restart then goes ahead whether or
                // not the process has exited.
                do
                {
                    Stopwatch lSecond = Stopwatch.StartNew();
                    b = proc.WaitForExit(1000);
                    // Under Mono the wait returns at once for a process that is not a child: sleep out the second.
                    if (!b && lSecond.ElapsedMilliseconds < 1000) Thread.Sleep(1000 - (int)lSecond.ElapsedMilliseconds);
                    _broken_for++;
                }
                while (!b && _broken_for <= 60);
            }
            catch (System.ArgumentException)
            {
            }
            Thread.Sleep(1000);
            // The sleeps separate the exit from the new start, and the new start from the service
            // check, by one second each.
            Process.Start(FilePath, Arguments);
            Thread.Sleep(1000);
            RestartProcess();
        }
        catch (Exception ex)
        {
            // Every failure, including a failed start or service action, ends here and is logged
            // with the watched PID under the "WatchDog" source.
            EventLog.WriteEntry("WatchDog",
                "PID: " + ProcessId + Environment.NewLine + ex, EventLogEntryType.Error);
        }
    }
    /// <summary>
    /// Using the Windows service name this method starts the service if it is not running.
    /// </summary>
    private void RestartProcess()
    {
        // With no service name given, only the executable is restarted.
        if (string.IsNullOrEmpty(_service))
            return;
        if (Service.GetServiceStatus(_service, ".") != ServiceControllerStatus.Running)
        {
            Service.ActOnService(_service, ServiceControllerStatus.Running);
        }
    }
}
