using Net = Cysaren.ServerSentinel.Net;
using Sensors = Cysaren.ServerSentinel.Sensors;
using VDS = Cysaren.ServerSentinel.VDS;
using VDSCOM = Cysaren.ServerSentinel.VDS.COM;

namespace Cysaren.ServerSentinel.Components
{
  /// <summary>
  /// Interface for helping to list recognized harddisks on a host.
  /// </summary>
  public interface IListHarddisks
  {
    /// <summary>
    /// The credential used when connecting to Host; it travels with the host and disk name, so the
    /// three are set together before listing.
    /// </summary>
    Net.Credential Credential { get; set; }
    string Host { get; set; }
    /// <summary>
    /// Names the disk to look at on Host; it is kept beside the host so one instance describes one
    /// disk query.
    /// </summary>
    string DiskName { get; set; }
  }
}
