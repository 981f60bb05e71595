/*
 * Supplies ActionOpenWebsite's localized name, description and icons at 16, 32 and 48 pixels, then
 * labels Credential and Url. Every string and bitmap is read once from ActionOpenWebsiteResources
 * during construction.
 */
using Jam.ResourceUtils;


namespace Cysaren.ServerSentinel.Actions
{
	public class ActionOpenWebsiteResourceMapping : ResourceMapping<ActionOpenWebsite>
	{
		public ActionOpenWebsiteResourceMapping()
		{
            this.DisplayName = ActionOpenWebsiteResources.Type_DisplayName;
            this.Description = ActionOpenWebsiteResources.Type_Description;

            // Each bitmap arrives through a direct cast in the resource class, so a missing
            // resource yields null. A resource stored under one of these names as another type
            // throws InvalidCastException here.
            this.AddIcon(ActionOpenWebsiteResources.Type_Icon_16x);
            this.AddIcon(ActionOpenWebsiteResources.Type_Icon_32x);
            this.AddIcon(ActionOpenWebsiteResources.Type_Icon_48x);


            // properties

            this.Member(x => x.Credential, x =>
                {
                    x.DisplayName = ActionOpenWebsiteResources.Property_Credential_DisplayName;
                    x.Description = ActionOpenWebsiteResources.Property_Credential_Description;
                });


            this.Member(x => x.Url, x =>
                {
                    x.DisplayName = ActionOpenWebsiteResources.Property_Url_DisplayName;
                    x.Description = ActionOpenWebsiteResources.Property_Url_Description;
                });
        }
    }

}
