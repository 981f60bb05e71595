namespace Cysaren.ServerSentinel.Actions
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionPlayWavResources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ActionPlayWavResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionPlayWavResources", typeof(ActionPlayWavResources).Assembly);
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

        public static string Group_SoundSettings
        {
            get
            {
                return ResourceManager.GetString("Group_SoundSettings", resourceCulture);
            }
        }

        public static string Property_SoundToPlay_Description
        {
            get
            {
                return ResourceManager.GetString("Property_SoundToPlay_Description", resourceCulture);
            }
        }

        public static string Property_SoundToPlay_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Property_SoundToPlay_DisplayName", resourceCulture);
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
