namespace Cysaren.ServerSentinel.Actions
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionSpeechSynthesisResources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ActionSpeechSynthesisResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionSpeechSynthesisResources", typeof(ActionSpeechSynthesisResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string Group_MessageSettings
        {
            get
            {
                return ResourceManager.GetString("Group_MessageSettings", resourceCulture);
            }
        }

        public static string Property_ShowBalloonTip_Description
        {
            get
            {
                return ResourceManager.GetString("Property_ShowBalloonTip_Description", resourceCulture);
            }
        }

        public static string Property_ShowBalloonTip_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Property_ShowBalloonTip_DisplayName", resourceCulture);
            }
        }

        public static string Property_VoiceName_Description
        {
            get
            {
                return ResourceManager.GetString("Property_VoiceName_Description", resourceCulture);
            }
        }

        public static string Property_VoiceName_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Property_VoiceName_DisplayName", resourceCulture);
            }
        }

        public static string String_ExecuteDescription
        {
            get
            {
                return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
            }
        }

        public static string Type_Description
        {
            get
            {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }

        public static string Type_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap Type_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Type_Icon_32x
        {
            get
            {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Type_Icon_48x
        {
            get
            {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
