using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Cysaren.ServerSentinel.Actions
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionResources
    { 
    	
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
    	
        internal ActionResources()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Cysaren.ServerSentinel.Actions.ActionResources", typeof(ActionResources).Assembly);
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

        public static string Group_General {
            get {
                return ResourceManager.GetString("Group_General", resourceCulture);
            }
        }
        
        public static string Property_Active_Description {
            get {
                return ResourceManager.GetString("Property_Active_Description", resourceCulture);
            }
        }
        
        public static string Property_Active_DisplayName {
            get {
                return ResourceManager.GetString("Property_Active_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_Description_Description {
            get {
                return ResourceManager.GetString("Property_Description_Description", resourceCulture);
            }
        }
        
        public static string Property_Description_DisplayName {
            get {
                return ResourceManager.GetString("Property_Description_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_DisableActionLogging_Description {
            get {
                return ResourceManager.GetString("Property_DisableActionLogging_Description", resourceCulture);
            }
        }
        
        public static string Property_DisableActionLogging_DisplayName {
            get {
                return ResourceManager.GetString("Property_DisableActionLogging_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_ExclusionTimes_Description {
            get {
                return ResourceManager.GetString("Property_ExclusionTimes_Description", resourceCulture);
            }
        }
        
        public static string Property_ExclusionTimes_DisplayName {
            get {
                return ResourceManager.GetString("Property_ExclusionTimes_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_IsLoggingEnabled_Description {
            get {
                return ResourceManager.GetString("Property_IsLoggingEnabled_Description", resourceCulture);
            }
        }
        
        public static string Property_IsLoggingEnabled_DisplayName {
            get {
                return ResourceManager.GetString("Property_IsLoggingEnabled_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_Name_Description {
            get {
                return ResourceManager.GetString("Property_Name_Description", resourceCulture);
            }
        }
        
        public static string Property_Name_DisplayName {
            get {
                return ResourceManager.GetString("Property_Name_DisplayName", resourceCulture);
            }
        }
        
        public static string String_Warning_AttachmentNotFound {
            get {
                return ResourceManager.GetString("String_Warning_AttachmentNotFound", resourceCulture);
            }
        }
        
        public static string Validation_Name_NotEmpty {
            get {
                return ResourceManager.GetString("Validation_Name_NotEmpty", resourceCulture);
            }
        }
        
        public static string Validation_Name_NotUnique {
            get {
                return ResourceManager.GetString("Validation_Name_NotUnique", resourceCulture);
            }
        }
    }
}
