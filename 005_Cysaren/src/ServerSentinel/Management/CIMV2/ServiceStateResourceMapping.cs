/*
 * Builds the display-name table for ServiceState: the constructor registers each of the eight
 * listed states with ResourceMapping, and each callback sets DisplayName from the matching
 * localized string in ServiceStateResources. A new ServiceState value needs its own Member call
 * and resource string to get a display name.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
   public class ServiceStateResourceMapping: ResourceMapping<ServiceState>
   {
      public ServiceStateResourceMapping()
      {
         Member(ServiceState.Stopped, rgo => rgo.DisplayName = ServiceStateResources.Stopped);
         Member(ServiceState.StopPending, rgo => rgo.DisplayName = ServiceStateResources.StopPending);
         Member(ServiceState.Paused, rgo => rgo.DisplayName = ServiceStateResources.Paused);
         Member(ServiceState.PausePending, rgo => rgo.DisplayName = ServiceStateResources.PausePending);
         Member(ServiceState.ContinuePending, rgo => rgo.DisplayName = ServiceStateResources.ContinuePending);
         Member(ServiceState.Running, rgo => rgo.DisplayName = ServiceStateResources.Running);
         Member(ServiceState.StartPending, rgo => rgo.DisplayName = ServiceStateResources.StartPending);
         Member(ServiceState.Unknown, rgo => rgo.DisplayName = ServiceStateResources.Unknown);
      }
   }
}
