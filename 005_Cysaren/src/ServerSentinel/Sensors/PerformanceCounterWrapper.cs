namespace Cysaren.ServerSentinel.Sensors
{
   using System;
   using System.Diagnostics;
   using System.IO;
   using System.Linq;
   using System.ServiceProcess;
   using System.Threading;
   using System.ComponentModel;

   using Jam.Net;

   using Core = Cysaren.ServerSentinel.Core.Properties;

   public static class PerformanceCounterWrapper
   {
      private const string cPerfHost = "PerfHost";

      private const string cRemoteRegistry = "RemoteRegistry";

      /// <summary>
      /// Returns null when the machine is unreachable or its services cannot be prepared; a failing
      /// counter read itself throws.
      /// </summary>
      public static float? QueryData(string pCategory, string pCounter, string pInstance, string pMachineName)
      {
         float? result = null;

         if (FEnableFileAndPrinterSharing(pMachineName))
         {
            // Loopback names are replaced by the local machine name before creating the counter.
            var machine = (
                 Network.IsLocalHost(pMachineName)
                 ? Environment.MachineName 
                 : pMachineName);

            //// Beim ersten Mal kommt oft kein vernünftiger Wert rüber, also noch einmal abfragen
            using (var hostPC = new PerformanceCounter(pCategory, pCounter, pInstance, machine))
            {
               // Rate counters return 0 on the first NextValue because they need two samples.
               result = hostPC.NextValue();

               // A genuine zero is only accepted after the second sample, which costs the caller
               // one extra second.
               if (result.Value != 0f)
               {
                  return result;
               }

               // Wait a second before reading the value again
               Thread.Sleep(TimeSpan.FromSeconds(1));
               result = hostPC.NextValue();
               return result;
            }
         }

         return null;
      }

      /// <summary>
      /// Local names are valid without any network check; remote ones must pass the full service
      /// preparation.
      /// </summary>
      public static bool IsMachineValid(string pMachine)
      {
         try
         {
            if (Network.IsLocalHost(pMachine))
            {
               return true;
            }

            return FEnableFileAndPrinterSharing(pMachine);
         }
         catch (IOException)
         {
            // it seems to be an invalid ipaddress or hostname
            return false;
         }
      }

      /// <summary>
      /// Ensures that the remote registry service (remote computers only) and the performance host
      /// service are running on the given computer, so that its performance counters can be read.
      /// </summary>
      /// <param name="pRemoteComputer">Computer to prepare for reading performance counters.</param>
      /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
      private static bool FEnableFileAndPrinterSharing(string pRemoteComputer)
      {
         // Stopped services are started and awaited here, so a check may block until they are
         // running.
         try
         {
            if (Network.IsReachable(pRemoteComputer))
            {
               // Start remote registry service on remote computers
               if (!Network.IsLocalHost(pRemoteComputer))
               {
                  if (!PerformanceSensor.IsRemoteRegistryServiceEnabled(pRemoteComputer))
                  {
                     // A disabled remote registry service is never started; the exception is
                     // caught below and yields false.
                     throw new InvalidOperationException(Core.Resources.Performance_Sensor_Remote_Service_Disabled);
                  }

                  using (var sc = new ServiceController(cRemoteRegistry, pRemoteComputer))
                  {
                     var name = sc.Status;

                     if (name == ServiceControllerStatus.Stopped)
                     {
                        sc.Start();
                        FWaitForRunning(sc);
                     }
                  }
               }

               // Check if performance host service is installed on remote computer
               if (!PerformanceSensor.IsPerformanceHostServiceEnabled(pRemoteComputer))
               {
                  throw new InvalidOperationException(Core.Resources.Performance_Sensor_Remote_Services_Not_Installed);
               }

               using (var scPerf = new ServiceController(cPerfHost, pRemoteComputer))
               {
                  // Check/start performance host service
                  if (scPerf.Status == ServiceControllerStatus.Stopped)
                  {
                     scPerf.Start();
                     FWaitForRunning(scPerf);
                  }
               }

               return true;
            }
         }
         catch (Exception ex)
         {
            // Check if file and printing sharing is disabled
            var e = ex as ArgumentException;

            // Argument, Win32 and InvalidOperation errors become false, so the services' status is
            // not reported to the caller; anything else is rethrown.
            if (e != null || ex is Win32Exception || ex is InvalidOperationException)
            {
               return false;
            }

            throw;
         }

         // Reached only when the machine is not reachable.
         return false;
      }

      private static void FWaitForRunning(ServiceController pService)
      {
         pService.Refresh();
         while (pService.Status != ServiceControllerStatus.Running)
         {
            if (pService.Status == ServiceControllerStatus.Stopped)
            {
               throw new InvalidOperationException();
            }

            Thread.Sleep(TimeSpan.FromSeconds(1));
            pService.Refresh();
         }
      }

      public static PerformanceCounterCategory[] GetCategories(string pHost)
      {
         if (string.IsNullOrEmpty(pHost))
         {
            throw new ArgumentNullException(Core.Resources.ERROR_GETCATEGORIES);
         }

         // The local overload is used for loopback names so that no remote connection is made to
         // the own machine.
         var categories = Network.IsLocalHost(pHost)
            ? PerformanceCounterCategory.GetCategories() 
            : PerformanceCounterCategory.GetCategories(pHost);

         // Sorted by name so callers get a stable alphabetical list.
         return categories.OrderBy(i => i.CategoryName).ToArray();
      }
   }
}
