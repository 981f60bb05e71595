using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Cysaren.ServerSentinel.Actions
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionNotificationResources
    { 
    	
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
    	
        internal ActionNotificationResources()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Cysaren.ServerSentinel.Actions.ActionNotification", typeof(ActionNotificationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Property_MessageTemplate_Description {
            get {
                return ResourceManager.GetString("Property_MessageTemplate_Description", resourceCulture);
            }
        }
        
        public static string Property_MessageTemplate_DisplayName {
            get {
                return ResourceManager.GetString("Property_MessageTemplate_DisplayName", resourceCulture);
            }
        }
    }
}
