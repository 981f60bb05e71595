/*
 * Describes how ActionOpenWebsite's settings are grouped and checked. The constructor passes the
 * action to the ActionMetadata base, then places Url and Credential in one group titled from the
 * resources. Url gets template-engine text settings and an OrValidatorChain over an HTTP URL check
 * and a template syntax check.
 */
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;
using System.ComponentModel.DataAnnotations;


namespace Cysaren.ServerSentinel.Actions
{
	public class ActionOpenWebsiteMetadata : ActionMetadata<ActionOpenWebsite>
	{
		public ActionOpenWebsiteMetadata(ActionOpenWebsite pAction) : base(pAction)
		{
            this.Group(ActionOpenWebsiteResources.Group_RequestSettings, x =>
            {
                x.Property(y => y.Url, y =>
                {
                    y.AdditionalSettings = new TextSettings { UseTemplateEngine = true };
                    y.AddValidation(new Validation.OrValidatorChain<string>(
                            Validators.HttpUrlValidatorWithEmptyCheck,
                            new Validation.TemplateEngineSyntaxValidator()));
                });

                // Credential is added with no configuration callback.
                x.Property(y => y.Credential);
            });
        }
    }


}
