namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// Marks the extra settings of a property (text, numeric, path, host, e-mail …) by which the
  /// editor chooses how to show it.
  /// </summary>
  public interface IAdditionalPropertyMetadataSettings
  {
  }
}
