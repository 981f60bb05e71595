/*
 * Holds a display name, an editable tooltip, the parent container and a delegate that Execute
 * invokes, so a command can sit beside property metadata in a member list.
 */
using System;
using Cysaren.ExtensionMethods;
using Jam.Observables;

namespace Cysaren.ServerSentinel.Metadata
{
  public class ActionMetadata : IExecutableMetadata
  {
    private readonly Action _Action;
    private readonly string _DisplayName;
    private readonly IHasMemberMetadata _Parent;
    private string _ToolTip;

    public string DisplayName { get { return _DisplayName; } }
    public IHasMemberMetadata Parent { get { return _Parent; } }
    public string ToolTip { get { return _ToolTip; } set { _ToolTip = value; } }
    private Action EditAction { get { return _Action; } }

    public ActionMetadata(string pDisplayName, Action pAction, IHasMemberMetadata pParent)
    {
      _DisplayName = pDisplayName;
      _Parent = pParent;
      _Action = pAction;
    }

    /// <summary>
    /// Calls the delegate given to the constructor; that delegate is not checked for null, so a
    /// null action throws here rather than at construction.
    /// </summary>
    public void Execute()
    {
      EditAction();
    }
  }
}
