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
  }
}
