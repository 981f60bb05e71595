namespace Cysaren.ServerSentinel.Group
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class GroupIconResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal GroupIconResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(pg.ihs(40348), typeof(GroupIconResources).Assembly);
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

        internal static System.Drawing.Bitmap Image16_CLIENT
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40264), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_CLIENT
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40280), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_CLIENT
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40296), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image16_PRINTER
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40312), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_PRINTER
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40207), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_PRINTER
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40222), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image16_ROOT
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40237), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_ROOT
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40255), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_ROOT
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40137), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image16_SERVER
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40155), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image32_SERVER
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40171), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image48_SERVER
        {
            get
            {
                object obj = ResourceManager.GetObject(pg.ihs(40187), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
