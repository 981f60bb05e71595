/*
 * Quartz job that restarts this Windows service when its process has grown too large and has been
 * running long enough. Execute asks CheckMemorySizeForNeedRestart, which refreshes a cached
 * Process handle and compares private memory and uptime with the configured thresholds. Only when
 * both are exceeded does RestartService launch cmd to stop and start the service. Failures are
 * logged and rethrown as JobExecutionException for Quartz.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceProcess;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Quartz;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
  [DisallowConcurrentExecution]
  public class MemoryLeakJob : IJob
  {
    // ####### FIELDS #######
    private static readonly ILog _Log = LogManager.GetLogger(typeof(MemoryLeakJob));
    /// <summary>
    /// Filled lazily by CurrentProcess on first use and kept for the life of the type.
    /// </summary>
    private static Process mCurrentProcess;

    // ####### PROPERTIES #######

    private static Process CurrentProcess
    {
      get
      {
        if (mCurrentProcess == null)
          mCurrentProcess = Process.GetCurrentProcess();

        return mCurrentProcess;
      }
    }

    private static bool CheckMemorySizeForNeedRestart
    {
      get
      {
        long currentMemory;
        TimeSpan currentProcessRuntime;

        // Get memory status and uptime of the service
        CurrentProcess.Refresh();
        // Bytes become whole megabytes by truncating division, e.g. 1,572,864,000 bytes / 1024 /
        // 1024 = 1500.
        currentMemory = CurrentProcess.PrivateMemorySize64 / 1024 / 1024;
        currentProcessRuntime = DateTime.Now - CurrentProcess.StartTime;
        _Log.DebugFormat("Process is running since {0} and uses at the moment {1}MB of private memory.", currentProcessRuntime, currentMemory);

        // A restart needs memory strictly above the size threshold and runtime strictly above the
        // time threshold; e.g. 1500 MB against a 1024 threshold still returns false while the
        // runtime is within RestartThresholdTime.
        if (currentMemory <= Settings.Service.General.RestartThresholdSize)
          return false;

        if (currentProcessRuntime > Settings.Service.General.RestartThresholdTime)
        {
          // Restart the service if threshold memory size and service runtime was reached. To avoid leaks.
          _Log.Warn("Memory usage reached threshold. Service restart is required.");
          return true;
        }
        else
          return false;
      }
    }

    public Task Execute(IJobExecutionContext pContext)
    {
      try
      {
        if (CheckMemorySizeForNeedRestart)
          RestartService();
      }
      catch (Exception ex)
      {
        _Log.Error("Exception while checking for a memory leak or restarting the service.", ex);
        throw new JobExecutionException(ex);
      }

      return Task.CompletedTask;
    }

    private static void RestartService()
    {
      // Restart the service via a command prompt
      string command;
      ProcessStartInfo cmdStartInfo;

      _Log.Info("Restarting the service...");
      // With "&&", net start runs only if net stop succeeds.
      command = string.Format(CultureInfo.InvariantCulture, "/c net stop {0} && net start {0}", "ServerSentinelService");
      cmdStartInfo = new ProcessStartInfo()
      {
        FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cmd.exe"),
        Arguments = command,
        CreateNoWindow = true,
        LoadUserProfile = false,
        UseShellExecute = false
      };
      // The started process is neither awaited nor kept, so Execute returns right after launching
      // it.
      Process.Start(cmdStartInfo);
    }
  }
}
