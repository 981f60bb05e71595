/*
 * Declares a scheduler contract that is initialized and later shut down.
 */
namespace Cysaren.ServerSentinel.Service.Scheduler
{
  public interface IScheduler
  {
    void Initialize();
    void Shutdown();
  } 
}
