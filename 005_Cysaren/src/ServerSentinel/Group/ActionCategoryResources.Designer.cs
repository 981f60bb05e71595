namespace Cysaren.ServerSentinel.Group
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class ActionCategoryResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ActionCategoryResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(pg.ihs(40927), typeof(ActionCategoryResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string IconName_Hardware
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40846), resourceCulture);
            }
        }

        internal static string DisplayName_Hardware
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40849), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Image16_Hardware
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40868), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_Hardware
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40778), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_Hardware
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40792), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IconName_Internal
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40814), resourceCulture);
            }
        }

        internal static string DisplayName_Internal
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40817), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Image16_Internal
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40708), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_Internal
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40746), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_Internal
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40760), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IconName_Network
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40654), resourceCulture);
            }
        }

        internal static string DisplayName_Network
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40658), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Image16_Network
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40678), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_Network
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40693), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_Network
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40580), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IconName_Notification
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40619), resourceCulture);
            }
        }

        internal static string DisplayName_Notification
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40626), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Image16_Notification
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40537), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_Notification
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40547), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_Notification
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40565), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IconName_OperatingSystem
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40479), resourceCulture);
            }
        }

        internal static string DisplayName_OperatingSystem
        {
            get
            {
                return ResourceManager.GetString(pg.ihs(40507), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Image16_OperatingSystem
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40391), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_OperatingSystem
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40430), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_OperatingSystem
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40437), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
