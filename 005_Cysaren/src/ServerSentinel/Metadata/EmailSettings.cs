namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// The property holds an e-mail address, or with AllowMultipleAddresses a list of them.
  /// </summary>
  public class EmailSettings : IAdditionalPropertyMetadataSettings
  {
    private bool _AllowMultipleAddresses;

    public bool AllowMultipleAddresses { get { return _AllowMultipleAddresses; } set { _AllowMultipleAddresses = value; } }
  }
}
