namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// A named group of member metadata, shown as one section of the editor.
  /// </summary>
  public interface IGroupMetadata : IMemberMetadata, IHasMemberMetadata
  {
  }
}
