/*
 * Named sub-container of member metadata that shares the parent's edited object; created by
 * MetadataBase.Group.
 */
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Metadata
{
  public class GroupMetadata<TClass> : MemberMetadataBase<TClass>, IGroupMetadata
  {
    public GroupMetadata(string pDisplayName, IHasMemberMetadata pParent, TClass pEditObject) : base(pDisplayName, pParent, pEditObject) { }
  }
}
