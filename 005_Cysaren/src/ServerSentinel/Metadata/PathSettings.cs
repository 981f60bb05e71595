using Jam.IO;

namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// The property holds a path that is chosen in a file or folder dialog; FileFilters selects the
  /// filters of a file dialog.
  /// </summary>
  public class PathSettings : IAdditionalPropertyMetadataSettings
  {
    private PathMode _Mode = PathMode.FileOpen;
    private FileFilters _FileFilters = FileFilters.All;

    public PathMode Mode { get { return _Mode; } set { _Mode = value; } }
    public FileFilters FileFilters { get { return _FileFilters; } set { _FileFilters = value; } }
  }
}
