using System;
using System.Linq;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions
{
  /// <summary>
  /// Base metadata for every action type; it builds the General group that each derived action's
  /// editor shows before its own groups.
  /// </summary>
  public abstract class ActionMetadata<TAction> : ClassMetadata<TAction> where TAction : Action
  {
    protected ActionMetadata(TAction pAction) : base(pAction)
    {
      Group(ActionResources.Group_General, i =>
      {
        i.Property(_ => _.Active);
        i.Property(_ => _.Name, j =>
        {
          // An Id of -1 marks an action not yet saved, so only new actions get a generated default
          // name; existing names are left as stored.
          if (pAction.Id == -1)
            j.Value = CreateDefaultName();
          // A name must be non-empty and unique among actions; both checks run on every edit.
          j.AddValidation(Validators.StringIsNotNullOrEmptyValidator, ActionResources.Validation_Name_NotEmpty);
          j.AddValidation(ValidateUniqueName, ActionResources.Validation_Name_NotUnique);
        });
        i.Property(_ => _.Description, j => j.AdditionalSettings = new TextSettings { Size = TextSize.Medium });
        i.Property(_ => _.IsLoggingEnabled);
      });
    }
  
    /// <summary>
    /// A name for a new action: the display name of its type, numbered when an action of that name
    /// exists.
    /// </summary>
    protected string CreateDefaultName()
    {
      var _BaseName = typeof(TAction).GetDisplayName();
      var _Names = WatchConfig.Instance.ActionRepository.Select(i => i.Name).ToList();
      var _Name = _BaseName;
      for (int _Number = 2; _Names.Contains(_Name, StringComparer.CurrentCultureIgnoreCase); _Number++)
      {
        _Name = _BaseName + " " + _Number;
      }
      return _Name;
    }

    /// <summary>
    /// True when no other action has the name (ignoring case).
    /// </summary>
    protected bool ValidateUniqueName(string pName)
    {
      return !WatchConfig.Instance.ActionRepository.Any(i => i.Guid != EditObject.Guid && string.Equals(i.Name, pName, StringComparison.CurrentCultureIgnoreCase));
    }
  }
}
