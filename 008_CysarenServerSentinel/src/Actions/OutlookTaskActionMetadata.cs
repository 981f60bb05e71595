/*
 * Declares how the editor presents and validates an OutlookTaskAction. Its fields are arranged in
 * three groups: Exchange connection, task scheduling and task content. All setup happens in the
 * constructor. Each Property call may attach a settings object, which tells the editor what kind
 * of input to offer, and validators with a severity. Nested Property calls tie dependent fields to
 * a parent field.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

using System;
using System.Linq;

using Cysaren.ExtensionMethods;


namespace Cysaren.ServerSentinel.Actions
{
    public class OutlookTaskActionMetadata : ActionMetadata<OutlookTaskAction>
    {
        public OutlookTaskActionMetadata(OutlookTaskAction pAction) : base(pAction)
        {
            // The server must be non-empty and pass host name validation, both at Error severity.
            // This matches how Execute inserts it into the service URL.
            this.Group(OutlookTaskActionResources.Group_ExchangeSettings, m =>
                                                      {
                                                          m.Property(y => y.ExchangeServer, y =>
                                                                                                {
                                                                                                    y.AdditionalSettings = new HostSettings();
                                                                                                    y.AddValidation(Validators.StringIsNotNullOrEmptyValidator, OutlookTaskActionResources.Validation_ExchangeServer_NotEmpty, ValidationSeverity.Error);
                                                                                                    y.AddValidation(Validators.HostnameValidator, ValidationSeverity.Error);
                                                                                                });
                                                          // No validation is added, so the credential may stay
                                                          // empty. Execute then falls back to default
                                                          // credentials.
                                                          m.Property<Net.Credential>(y => y.Credential);
                                                          // Only email validation is added here, with no
                                                          // non-empty check. An empty mailbox leads Execute to
                                                          // create the task without a target folder.
                                                          m.Property(y => y.TargetMailbox, y =>
                                                                                               {
                                                                                                   y.AdditionalSettings = new EmailSettings();
                                                                                                   y.AddValidation(Validators.EmailValidator, ValidationSeverity.Error);
                                                                                               });
                                                      });
            this.Group(OutlookTaskActionResources.Group_TaskSettings, m =>
                                                 {
                                                     m.Property(y => y.StartInXDays);
                                                     m.Property(y => y.DueInXDays);

                                                     // The choices are every Importance value except
                                                     // None, each paired with the display name from
                                                     // GetDisplayName. None can therefore not be chosen
                                                     // for Priority here.
                                                     m.Property(y => y.Priority, y => y.ItemsSource = Enum.GetValues(typeof(Independentsoft.Exchange.Importance)).Cast<Independentsoft.Exchange.Importance>().Except(new [] {Independentsoft.Exchange.Importance.None}).Select(z => new DisplayNameValuePair<Independentsoft.Exchange.Importance>(z, ((Enum)z).GetDisplayName())));
                                                     // RemindInXDays and ReminderTime are registered
                                                     // under IsReminderEnabled, matching Execute, which
                                                     // reads them only when the flag is true.
                                                     m.Property(y => y.IsReminderEnabled, y =>
                                                                                              {
                                                                                                  // Only RemindInXDays gets NumericSettings.
                                                                                                  // StartInXDays and DueInXDays are registered without
                                                                                                  // extra settings.
                                                                                                  y.Property(z => z.RemindInXDays, z => z.AdditionalSettings = new NumericSettings());
                                                                                                  y.Property(z => z.ReminderTime);
                                                                                              });
                                                 });
            this.Group(OutlookTaskActionResources.Group_TaskContent, m =>
                                              {
                                                  // The subject uses the template engine in a small
                                                  // text box and is required at Error severity, since
                                                  // Execute always uses it as the task subject.
                                                  m.Property(y => y.SubjectTemplate,
                                                                      y =>
                                                                      {
                                                                          y.AdditionalSettings =
                                                                              new TextSettings
                                                                                  {UseTemplateEngine = true, Size = TextSize.Small};
                                                                          y.AddValidation(
                                                                              Validators.StringIsNotNullOrEmptyValidator,
                                                                              OutlookTaskActionResources.Validation_Subject_NotEmpty,
                                                                              ValidationSeverity.Error);
                                                                      });
                                                  // The message uses the template engine in a large
                                                  // text box and has no validators, so an empty body
                                                  // is allowed. Execute sends it as the HTML task
                                                  // body.
                                                  m.Property(y => y.MessageTemplate,
                                                                      y =>
                                                                      y.AdditionalSettings =
                                                                      new TextSettings
                                                                          {
                                                                              UseTemplateEngine = true,
                                                                              Size = TextSize.Large
                                                                          });
                                              });
        }
    }
}
