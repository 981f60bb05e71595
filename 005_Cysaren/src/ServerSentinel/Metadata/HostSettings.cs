namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// The property holds a host name or address; by default a single host given by name or address.
  /// </summary>
  public class HostSettings : IAdditionalPropertyMetadataSettings
  {
    private bool _AllowMultipleHosts;
    private bool _AllowIpAddressesOnly;

    public bool AllowMultipleHosts { get { return _AllowMultipleHosts; } set { _AllowMultipleHosts = value; } }
    public bool AllowIpAddressesOnly { get { return _AllowIpAddressesOnly; } set { _AllowIpAddressesOnly = value; } }
  }
}
