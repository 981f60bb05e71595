/*
 * Gives six members of the Action base type their localized display names and descriptions from
 * ActionResources. Each Member call pairs a property selector with a callback that fills that
 * member's DisplayName and Description entries.
 */
using System;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionResourceMapping : ResourceMapping<Action>
	{
		public ActionResourceMapping()
		{
			Member(i => i.Active, i =>
			{
				i.DisplayName = ActionResources.Property_Active_DisplayName;
				i.Description = ActionResources.Property_Active_Description;
			});

			// Inside this callback, i.Description is the mapping entry's description text, not the
			// Action's own Description property that the selector picks.
			Member(i => i.Description, i =>
			{
				i.DisplayName = ActionResources.Property_Description_DisplayName;
				i.Description = ActionResources.Property_Description_Description;
			});

			Member(i => i.DisableActionLogging, i =>
			{
				i.DisplayName = ActionResources.Property_DisableActionLogging_DisplayName;
				i.Description = ActionResources.Property_DisableActionLogging_Description;
			});

			Member(i => i.ExclusionTimes, i =>
			{
				i.DisplayName = ActionResources.Property_ExclusionTimes_DisplayName;
				i.Description = ActionResources.Property_ExclusionTimes_Description;
			});

			Member(i => i.IsLoggingEnabled, i =>
			{
				i.DisplayName = ActionResources.Property_IsLoggingEnabled_DisplayName;
				i.Description = ActionResources.Property_IsLoggingEnabled_Description;
			});

			Member(i => i.Name, i =>
			{
				i.DisplayName = ActionResources.Property_Name_DisplayName;
				i.Description = ActionResources.Property_Name_Description;
			});
		}
	}
}
