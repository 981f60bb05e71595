using System;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// Metadata of a view that controls an object (e.g. a hardware device): besides properties it
  /// holds read-only values read from the object and actions the user can run.
  /// </summary>
  public class ControlClassMetadata<TClass> : ClassMetadata<TClass>
  {
    /// <summary>
    /// How long a delayed read waits, so the view is shown before a slow device answers.
    /// </summary>
    private static readonly TimeSpan sReadDelay = TimeSpan.FromMilliseconds(500);

    public ControlClassMetadata(TClass pEditObject) : base(pEditObject) { }

    /// <summary>
    /// Adds a value shown under the display name; it is filled by <see cref="ReadValue"/>.
    /// </summary>
    protected IValueMetadata Value(string pDisplayName)
    {
      var _Metadata = new StubPropertyMetadata(pDisplayName, this);
      MemberMetadata.Add(_Metadata);
      return _Metadata;
    }

    /// <summary>
    /// Adds a value shown under the display name, set at once to the given value.
    /// </summary>
    protected IValueMetadata Value(string pDisplayName, object pValue)
    {
      var _Metadata = Value(pDisplayName);
      _Metadata.Value = pValue;
      return _Metadata;
    }

    /// <summary>
    /// Adds an action the user can run under the display name.
    /// </summary>
    protected IExecutableMetadata Action(string pDisplayName, System.Action pAction)
    {
      if (pAction == null) { throw new ArgumentNullException(@"pAction"); }

      var _Metadata = new ExecutableMetadata(pDisplayName, this, pAction);
      MemberMetadata.Add(_Metadata);
      return _Metadata;
    }

    /// <summary>
    /// Sets the value from the reader: at once when pImmediately is true, otherwise after a short
    /// delay on a worker thread (where a failing read leaves the value empty).
    /// </summary>
    protected void ReadValue(IValueMetadata pValue, Func<object> pReader, bool pImmediately = true)
    {
      if (pValue == null) { throw new ArgumentNullException(@"pValue"); }
      if (pReader == null) { throw new ArgumentNullException(@"pReader"); }

      if (pImmediately)
      {
        pValue.Value = pReader();
        return;
      }

      Task.Delay(sReadDelay).ContinueWith(_ =>
      {
        try
        {
          pValue.Value = pReader();
        }
        catch (Exception)
        {
          pValue.Value = null;
        }
      });
    }

    private sealed class ExecutableMetadata : IExecutableMetadata
    {
      private readonly System.Action _Action;

      public ExecutableMetadata(string pDisplayName, IHasMemberMetadata pParent, System.Action pAction)
      {
        DisplayName = pDisplayName;
        Parent = pParent;
        _Action = pAction;
      }

      public string DisplayName { get; }
      public IHasMemberMetadata Parent { get; }
      public string ToolTip { get; set; }

      public void Execute()
      {
        _Action();
      }
    }
  }
}
