/*
 * Value metadata that is not bound to a property of an edited object. Only the display name and
 * parent are fixed at construction. ToolTip and Value are read and written through
 * ObservableObject's GetValue and SetValue under the keys "ToolTip" and "Value".
 */
using System.ComponentModel;
using Jam.Observables;

namespace Cysaren.ServerSentinel.Metadata
{
  public class StubPropertyMetadata : ObservableObject, IValueMetadata
  {
    private readonly string _DisplayName;
    private readonly IHasMemberMetadata _Parent;
    public string DisplayName { get { return _DisplayName; } }
    public IHasMemberMetadata Parent { get { return _Parent; } }
    public string ToolTip { get { return GetValue<string>("ToolTip"); } set { SetValue(value, "ToolTip"); } }
    public object Value { get { return GetValue<object>("Value"); } set { SetValue(value, "Value"); } }

    public StubPropertyMetadata(string pDisplayName, IHasMemberMetadata pParent)
    {
      _DisplayName = pDisplayName;
      _Parent = pParent;
    }
  }
}
