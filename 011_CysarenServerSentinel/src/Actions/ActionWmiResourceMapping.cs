/*
 * Gives the WMI action's Credential, ManagementPath and UncHost properties localized display names
 * and descriptions taken from ActionWmiResources.
 */
namespace Cysaren.ServerSentinel.Actions
{
    public class ActionWmiResourceMapping : Jam.ResourceUtils.ResourceMapping<ActionWmi>
	{
        /// <summary>
        /// Unlike the play-wav and speech mappings, this sets no type name, description or icons;
        /// it registers only the three member labels.
        /// </summary>
        public ActionWmiResourceMapping()
        {
		    Member(x => x.Credential, y =>  { y.DisplayName = ActionWmiResources.Property_Credential_DisplayName;
                                           y.Description = ActionWmiResources.Property_Credential_Description; });
		    Member(x => x.ManagementPath, y =>  { y.DisplayName = ActionWmiResources.Property_ManagementPath_DisplayName;
                                           y.Description = ActionWmiResources.Property_ManagementPath_Description; });
		    Member(x => x.UncHost, y =>  { y.DisplayName = ActionWmiResources.Property_UncHost_DisplayName;
                                           y.Description = ActionWmiResources.Property_UncHost_Description; });
        }
	}
}
