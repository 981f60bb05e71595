namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// Metadata of one member (a group or a property) of the edited object: its display name, the
  /// metadata it belongs to, and the members nested in it.
  /// </summary>
  public abstract class MemberMetadataBase<TClass> : MetadataBase<TClass>, IMemberMetadata
  {
    private readonly string _DisplayName;
    private readonly IHasMemberMetadata _Parent;

    public string DisplayName { get { return _DisplayName; } }
    public IHasMemberMetadata Parent { get { return _Parent; } }
    public string ToolTip { get { return GetValue<string>("ToolTip"); } set { SetValue(value, "ToolTip"); } }

    protected MemberMetadataBase(string pDisplayName, IHasMemberMetadata pParent, TClass pEditObject)
      : base(pEditObject)
    {
      _DisplayName = pDisplayName;
      _Parent = pParent;
    }
  }
}
