/*
 * Attaches display texts and icons from the OutlookTaskActionResources class to the
 * OutlookTaskAction type and to ten of its properties. All of the work happens in one constructor.
 * It first sets the type's own name and description and registers three icons. It then makes one
 * Member call per property, each pairing a property selector with a callback that fills in that
 * property's display name and description. Each text is read from a static resource member, so
 * nothing is computed here.
 */
using System;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// The generic argument ties the base mapping to OutlookTaskAction, so every selector lambda
    /// below is typed against that action's properties and is checked at compile time.
    /// </summary>
    public class OutlookTaskActionResourceMapping : ResourceMapping<OutlookTaskAction>
    {
        /// <summary>
        /// Everything is registered while the object is built; there is no later setup step and no
        /// state beyond what the base class keeps.
        /// </summary>
        public OutlookTaskActionResourceMapping()
        {
            // Type-level texts come first, before any per-property mapping, and use the Type_
            // prefix that the property entries do not use.
            DisplayName = OutlookTaskActionResources.Type_DisplayName;
            Description = OutlookTaskActionResources.Type_Description;
            // Three icon resources are added in ascending order of the size in their names; a new
            // size needs its own AddIcon call and resource entry.
            AddIcon(OutlookTaskActionResources.Type_Icon_16x);
            AddIcon(OutlookTaskActionResources.Type_Icon_32x);
            AddIcon(OutlookTaskActionResources.Type_Icon_48x);
            // Two separate lambdas both use the name x: in the selector it is the
            // OutlookTaskAction, in the second it is the IResourceConfigurator. The cast gives
            // that second lambda the Action<IResourceConfigurator> delegate type before it reaches
            // Member.
            Member(x => x.Credential, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_Credential_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_Credential_Description;
                                                                          }));
            // Every block has the same shape: a selector, then DisplayName and Description read
            // from entries named Property_<member>_DisplayName and Property_<member>_Description.
            // A renamed property or a missing resource entry therefore stops the build rather than
            // failing at run time.
            Member(x => x.DueInXDays, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_DueInXDays_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_DueInXDays_Description;
                                                                          }));
            Member(x => x.ExchangeServer, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_ExchangeServer_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_ExchangeServer_Description;
                                                                          }));
            Member(x => x.IsReminderEnabled, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_IsReminderEnabled_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_IsReminderEnabled_Description;
                                                                          }));
            // The properties are registered in alphabetical order of their names; the order has no
            // other role in this constructor.
            Member(x => x.Priority, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_Priority_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_Priority_Description;
                                                                          }));
            Member(x => x.ReminderTime, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_ReminderTime_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_ReminderTime_Description;
                                                                          }));
            Member(x => x.RemindInXDays, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_RemindInXDays_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_RemindInXDays_Description;
                                                                          }));
            Member(x => x.StartInXDays, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_StartInXDays_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_StartInXDays_Description;
                                                                          }));
            Member(x => x.SubjectTemplate, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_SubjectTemplate_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_SubjectTemplate_Description;
                                                                          }));
            // TargetMailbox is the last mapped member. Any OutlookTaskAction property with no
            // Member call here gets no display text or description from this mapping.
            Member(x => x.TargetMailbox, (Action<IResourceConfigurator>)(x =>
                                                                          {
                                                                              x.DisplayName = OutlookTaskActionResources.Property_TargetMailbox_DisplayName;
                                                                              x.Description = OutlookTaskActionResources.Property_TargetMailbox_Description;
                                                                          }));
        }
    }
}
