/*
 * Runs configured command line programs on this machine or on a remote host and returns output,
 * error text, exit code and any exception in an ExecHelperData. Local runs go through
 * Execute(ProcessStartInfoEx), which starts the process (under the credential if one is set),
 * captures output only when waiting, and kills it after a time limit. ExecuteProcess can instead
 * start an impersonated helper process and drive it over WCF, but only when running as a service
 * with a credential. Remote runs rewrite PowerShell and VBScript files into interpreter command
 * lines, join file and arguments into one string and start it with WMI Win32_Process.Create. A
 * second thread watches Win32_ProcessStopTrace for the matching process id to read the exit code.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics;
using Jam.Diagnostics.Logging;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Jam.IO;
using Jam.ServiceModel;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Properties;
using Jam.Utils;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Launches command line programs locally, in an impersonated user context or on a remote host.
    /// </summary>
    public static class ExecHelper
    {
        /// <summary>
        /// WMI names used to call Win32_Process.Create on the remote host, set its parameters and
        /// subscribe to process stop events.
        /// </summary>
        private const string WmiCommandLine = "CommandLine";
        private const string WmiCurrentDirectory = "CurrentDirectory";
        private const string WmiCreate = "Create";
        private const string WmiNamespace = "\\root\\cimv2";
        private const string WmiProcessClass = "Win32_Process";
        private const string WmiProcessStopTrace = "Win32_ProcessStopTrace";

        private static readonly ILog _log = LogManager.GetLogger(typeof(ExecHelper));

        /// <summary>
        /// Execute command line program.
        /// </summary>
        public static ExecHelperData ExecuteActionProcess(this IExecute pExecute, ServerSentinel.Sensors.Sensor pSensor, ServerSentinel.Conditions.Condition pCondition)
        {
            // Copies Filename, Arguments, WorkingDirectory (surrounding quotes trimmed),
            // Credential, LoadUserProfile and WaitForExit from pExecute; Sensor, Condition and
            // Action start as null.
            ProcessStartInfoEx startInfoex = new ProcessStartInfoEx(pExecute);
            // On the local host, sensor, action and condition are attached so Execute applies the
            // template engine to the arguments alone; the remote branch templates the whole joined
            // command line instead.
            if (Jam.Net.Network.IsLocalHost(pExecute.UncHost))
            {
                startInfoex.Sensor = pSensor;
                startInfoex.Action = pExecute.Action;
                startInfoex.Condition = pCondition;
                return Execute(startInfoex);
            }

            // Only the remote branch rewrites script files to their interpreter, because WMI is
            // given a single command line. For example, Filename "ping.exe" and Arguments "-n 1
            // host" become "ping.exe -n 1 host".
            ImpersonationFileInfo(startInfoex);
            string arguments = startInfoex.Filename;
            if (!string.IsNullOrEmpty(startInfoex.Arguments))
                arguments += " " + startInfoex.Arguments;
            arguments = TemplateEngineWrapper.AccessibleEvents(arguments, pSensor, pSensor.SensorData, pCondition, pExecute.Action);
            return Execute(pExecute, arguments);
        }

        /// <summary>
        /// Execute command line program, impersonated when a credential is given.
        /// </summary>
        public static ExecHelperData ExecuteProcess(this IExecute pExecute)
        {
            ProcessStartInfoEx startInfoex = new ProcessStartInfoEx(pExecute);
            // The unquoted name is used only for the ".cmd" test that picks the logon type below.
            string filename = startInfoex.Filename.Trim('"');
            if (!Jam.Net.Network.IsLocalHost(pExecute.UncHost))
            {
                ImpersonationFileInfo(startInfoex);
                string arguments = startInfoex.Filename;
                if (!string.IsNullOrEmpty(startInfoex.Arguments))
                    arguments += " " + startInfoex.Arguments;
                return Execute(pExecute, arguments);
            }
            // Without a credential the local run uses no impersonation at all.
            ServerSentinel.Net.Credential credential = pExecute.Credential;
            if (credential == null)
                return Execute(startInfoex);

            ExecHelperData execHelperData = new ExecHelperData();
            // Process context must be SYSTEM user or have ADMIN rights.
            if (!WatchConfig.IsService)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Resources.msg_WcfClientConfigApplicationContextImpersonation, ApplicationName.Active, pExecute.Credential.Username);
                message += Environment.NewLine + string.Format(CultureInfo.CurrentCulture, Resources.msg_WcfClientConfigProcessContext, Environment.UserName);
                MessageBox.Show(message, Resources.msg_WcfClientConfigTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return Execute(startInfoex);
            }

            try
            {
                NetworkCredential credential1 = credential.ToNetworkCredential();
                ImpersonationInfo impersonationInfo =
                    new ImpersonationInfo(credential1.Domain, credential1.UserName, credential1.Password);
                // The impersonated process runs the helper executable with the execute Id as its
                // whole command line; the same Id is passed to CreateWcfServiceInstance below, so
                // both sides use that one value.
                impersonationInfo.Application = ImpersonationExecuteHelper.ExecutablePath;
                impersonationInfo.Commandline = pExecute.Id.ToString(CultureInfo.InvariantCulture);
                impersonationInfo.WorkingDirectory = startInfoex.WorkingDirectory;
                // When Files.FileContainsString reports ".cmd" for the file name, the helper is
                // created with LogonType.Batch; otherwise the default CreateProcess overload is
                // used.
                if (Files.FileContainsString(filename, ".cmd"))
                    ImpersonatedProcess.CreateProcess(impersonationInfo, LogonType.Batch);
                else
                    ImpersonatedProcess.CreateProcess(impersonationInfo);
                WCFServiceHost serviceHost;
                // The program itself runs through the helper's Execute call, and the helper is
                // told to shut down before the service host is disposed at the end of the using
                // block.
                using (serviceHost = ImpersonationExecuteHelper.CreateWcfServiceInstance(pExecute.Id))
                {
                    IImpersonationExecuteHelper impersonationHelper = ImpersonationExecuteHelper.GetWcfObject(serviceHost);
                    ImpersonationExecuteResult impersonationResult = impersonationHelper.Execute(startInfoex.Filename,
                        startInfoex.Arguments);
                    execHelperData.ErrorStream = impersonationResult.Error;
                    execHelperData.OutputStream = impersonationResult.Output;
                    execHelperData.Exception = impersonationResult.Exception;
                    execHelperData.ExitCode = impersonationResult.ExitCode;
                    IApplicationControl applicationControl = ImpersonationExecuteHelper.GetWcfControlObject(serviceHost);
                    applicationControl.ShutdownApplication();
                }
            }
            catch (Exception exception)
            {
                // Any failure in logon, process creation or WCF calls is returned in the result
                // instead of thrown; the output, error and exit code fields keep their defaults.
                execHelperData.Exception = exception;
            }
            return execHelperData;
        }

        /// <summary>
        /// Changes pInfo in place. For "C:\s\a.ps1" with arguments "x", Filename becomes
        /// PowerShellPath and Arguments becomes -ExecutionPolicy RemoteSigned -file "C:\s\a.ps1" x.
        /// A null argument string formats as empty, leaving a trailing space. Other file types are
        /// left unchanged.
        /// </summary>
        private static void ImpersonationFileInfo(ProcessStartInfoEx pInfo)
        {
            string filename = pInfo.Filename.Trim('"');
            string arguments = pInfo.Arguments;
            // PowerShell files are not directly executable.
            if (Files.IsPowerShellScript(filename))
            {
                pInfo.Filename = ApplicationSettings.PowerShellPath;
                pInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "-ExecutionPolicy RemoteSigned -file \"{0}\" {1}", filename, arguments);
            }
            else if (Files.IsVisualBasicScript(filename))
            {
                pInfo.Filename = ApplicationSettings.VBScriptPath;
                pInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "//Nologo \"{0}\" {1}", filename, arguments);
            }
        }

        /// <summary>
        /// Starts the process on the local host and, if requested, waits for it to exit.
        /// </summary>
        /// <param name="pInfo">The process start information.</param>
        /// <returns>The output, error output and exit code of the process.</returns>
        public static ExecHelperData Execute(ProcessStartInfoEx pInfo)
        {
            // Templates are applied only when both sensor and action are set; otherwise the raw
            // arguments are passed through.
            string arguments = pInfo.Arguments;
            if (pInfo.Sensor != null && pInfo.Action != null)
                arguments = TemplateEngineWrapper.AccessibleEvents(pInfo.Arguments, pInfo.Sensor, pInfo.Sensor.SensorData, pInfo.Condition, pInfo.Action);

            // Standard output and error are redirected only when waiting, since the no-wait branch
            // never reads them and returns empty strings.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = pInfo.Filename,
                Arguments = arguments,
                WorkingDirectory = pInfo.WorkingDirectory,
                CreateNoWindow = true,      // Jam.Diagnostics.ProcessEx.Start() method requires this be set to true.
                UseShellExecute = false,    // Jam.Diagnostics.ProcessEx.Start() method requires this be set to false.
                LoadUserProfile = pInfo.LoadUserProfile,
                WindowStyle = ProcessWindowStyle.Normal,
                RedirectStandardOutput = pInfo.WaitForExit,
                RedirectStandardError = pInfo.WaitForExit,
            };
            // The credential is split into domain, user name and SecurePassword for
            // ProcessStartInfo.
            if (pInfo.Credential != null)
            {
                NetworkCredential networkCredential = pInfo.Credential.ToNetworkCredential();
                startInfo.Domain = networkCredential.Domain;
                startInfo.UserName = networkCredential.UserName;
                startInfo.Password = networkCredential.SecurePassword;
            }
            // Stays 0 when the call does not wait, so a fire-and-forget launch reports exit code
            // 0.
            int exitCode = 0;
            Jam.Diagnostics.ProcessEx process = Jam.Diagnostics.ProcessEx.Start(startInfo, pInfo.WaitForExit);
            try
            {
                if (pInfo.WaitForExit)
                {
                    _log.DebugFormat("Waiting on process '{0}' for exit.", pInfo.Filename);
                    // Waits 300 * 1000 = 300,000 ms, that is 300 seconds. On timeout the process
                    // is killed, and the result carries whatever output can be read (3999 is
                    // passed to Read), exit code -1, WARNING status and the expired message.
                    if (!process.WaitForExit(300 * 1000))
                    {
                        process.Kill();
                        return new ExecHelperData(process.StandardErrorEx.Read(3999), process.StandardOutputEx.Read(3999), -1,
                            SensorStatus.WARNING, Resources.msg_CommandActionExpiredSlowFinishCommand, null);
                    }
                    else 
                    {
                        exitCode = process.ExitCode;
                    }
                    return new ExecHelperData(process.StandardErrorEx.Read(3999), process.StandardOutputEx.Read(3999), exitCode);
                }
                _log.DebugFormat("Not waiting on process '{0}' for exit.", pInfo.Filename);
                return new ExecHelperData(string.Empty, string.Empty, exitCode);
            }
            finally
            {
                // Runs on every return path, so the process handle is released whether or not the
                // run timed out.
                if (process != null)
                    process.Dispose();
            }
        }

        #region Impersonated WMI Process Launching

        /// <summary>
        /// Starts the command line on the host of <paramref name="pExecute"/> using WMI
        /// and waits up to five minutes for the process to exit.
        /// </summary>
        /// <param name="pExecute">The host, credential and working directory.</param>
        /// <param name="pCommandline">The command line to start.</param>
        /// <returns>The exit code of the remote process.</returns>
        private static ExecHelperData Execute(IExecute pExecute, string pCommandline)
        {
            // Only ExitCode is filled in, by the watcher thread; output streams are not captured
            // for remote runs.
            ExecHelperData execHelperData = new ExecHelperData();
            ConnectionOptions connection = new ConnectionOptions();
            if (pExecute.Credential != null)
            {
                connection.EnablePrivileges = true;
                connection.Impersonation = ImpersonationLevel.Impersonate;
                NetworkCredential credential = pExecute.Credential.ToNetworkCredential();
                connection.Username = credential.UserName;
                connection.Password = credential.Password;
                // With no domain on the credential, the local machine's DNS domain name is used
                // instead. Domain "CORP" gives "ntlmdomain:CORP".
                connection.Authority = string.IsNullOrEmpty(credential.Domain) ? "ntlmdomain:" + IPGlobalProperties.GetIPGlobalProperties().DomainName : "ntlmdomain:" + credential.Domain;
            }
            string uncHostName = pExecute.UncHost;
            // Ensures a UNC prefix, so "server1" becomes "\\server1" and the scope path becomes
            // "\\server1\root\cimv2".
            if (!uncHostName.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
                uncHostName = @"\\" + uncHostName;
            ManagementScope scope = new ManagementScope(uncHostName + WmiNamespace, connection);
            scope.Connect();
            using (ManagementClass managementClass = new ManagementClass(scope, new ManagementPath(WmiProcessClass), new ObjectGetOptions()))
            {
                ManagementBaseObject inParams = managementClass.GetMethodParameters(WmiCreate);
                inParams[WmiCommandLine] = pCommandline;
                if (!string.IsNullOrEmpty(pExecute.WorkingDirectory))
                    inParams[WmiCurrentDirectory] = pExecute.WorkingDirectory;
                int processId = 0;
                // createdEvent holds the watcher thread until Create has returned and processId is
                // stored; exitEvent tells this thread that the matching stop event arrived.
                ManualResetEvent exitEvent = new ManualResetEvent(false);
                ManualResetEvent createdEvent = new ManualResetEvent(false);
                WqlEventQuery query = new WqlEventQuery("SELECT * FROM " + WmiProcessStopTrace);
                ManagementEventWatcher watcher = new ManagementEventWatcher(scope, query);
                Thread thread = null;
                try
                {
                    // The lambda captures processId by reference, so the value stored by TryParse
                    // below is the one the thread compares against.
                    thread = new Thread(() =>
                    {
                        try
                        {
                            while (true)
                            {
                                ManagementBaseObject e = watcher.WaitForNextEvent();
                                // Every process stopping on the host raises an event, so events
                                // are skipped until one matches our process id. Events are only
                                // compared after Create returns and the id is stored.
                                createdEvent.WaitOne();
                                // WMI gives these properties as boxed uint, so they are unboxed to
                                // uint first; a direct int cast would throw InvalidCastException.
                                if ((int)(uint)e.Properties["ProcessId"].Value != processId)
                                    continue;
                                execHelperData.ExitCode = (int)(uint)e.Properties["ExitStatus"].Value;
                                exitEvent.Set();
                                return;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            _log.InfoFormat("Process {0} has not exited. Killing process.", processId);
                        }
                        catch (Exception ex)
                        {
                            _log.Error(string.Format(CultureInfo.InvariantCulture, "Waiting for process {0} to exit FAILED.", processId), ex);
                        }
                    });
                    thread.Start();
                    // Create reports failure through ReturnValue rather than an exception, so
                    // null, unparsable and nonzero values are each turned into an
                    // ExecutionException.
                    ManagementBaseObject methodBaseObject = managementClass.InvokeMethod(WmiCreate, inParams, null);
                    if (methodBaseObject == null || methodBaseObject["ReturnValue"] == null)
                        throw new ExecutionException(Resources.msg_CommandActionProcessFailInvocation);
                    int returncode;
                    if (!int.TryParse(methodBaseObject["ReturnValue"].ToString(), out returncode))
                        throw new ExecutionException(Resources.msg_CommandActionProcessReturnCodeUnreadable);
                    if (returncode != 0)
                        throw new ExecutionException(GetExecStatusMessage(returncode));
                    // If ProcessId is missing, processId stays 0; if it cannot be parsed, TryParse
                    // also sets it to 0.
                    if (methodBaseObject["ProcessId"] != null && int.TryParse(methodBaseObject["ProcessId"].ToString(), out processId))
                        _log.InfoFormat("Commandline returned status '{0}'. Waiting for process '{1}' to exit.", returncode, processId);
                    else
                        _log.InfoFormat("Commandline returned status '{0}'.", returncode);
                    // From here the watcher thread starts comparing stop events with processId.
                    createdEvent.Set();
                    // Waits the same 300,000 ms as the local path. On timeout the watcher is
                    // stopped, the remote process is found by id and terminated, and the run fails
                    // with the expired message.
                    if (!exitEvent.WaitOne(300 * 1000, false))
                    {
                        thread.Abort();
                        watcher.Dispose();
                        ManagementObjectCollection queryCollection;
                        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, new SelectQuery("SELECT * FROM Win32_Process WHERE ProcessId = " + processId)))
                            queryCollection = searcher.Get();
                        foreach (ManagementObject managementObject in queryCollection)
                        {
                            managementObject.InvokeMethod("Terminate", null);
                            managementObject.Dispose();
                        }
                        throw new ExecutionException(Resources.msg_LocalExecutionProcessExpired);
                    }
                }
                finally
                {
                    // Runs after success, timeout and Create failures alike, so the thread, the
                    // WMI subscription and both wait handles are released.
                    if (thread != null && thread.IsAlive)
                        thread.Abort();
                    watcher.Dispose();
                    exitEvent.Close();
                    createdEvent.Close();
                }
            }
            return execHelperData;
        }

        /// <summary>
        /// Maps a nonzero Create return value to a message; for example, 9 gives
        /// msg_ExitCodeFileDoesNotExist, and any value not listed gives msg_ExitCodeUnknown.
        /// </summary>
        private static string GetExecStatusMessage(int status)
        {
            switch (status)
            {
                case 2:
                    return Resources.msg_ExitCodeAccessDenied;
                case 3:
                    return Resources.msg_ExitCodeOutOfMemory;
                case 9:
                    return Resources.msg_ExitCodeFileDoesNotExist;
                case 21:
                    return Resources.msg_ExitCodeInvalidParameter;
                default:
                    return Resources.msg_ExitCodeUnknown;
            }
        }
        #endregion
    }
}
