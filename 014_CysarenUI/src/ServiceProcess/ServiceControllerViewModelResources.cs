namespace Cysaren.UI.ServiceProcess
{
    #region ServiceControllerViewModelResources
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class ServiceControllerViewModelResources
    {
        static global::System.Resources.ResourceManager resourceMan;
        static global::System.Globalization.CultureInfo resourceCulture;

        internal ServiceControllerViewModelResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jam.UI.ServiceProcess.ServiceControllerViewModelResources", typeof(ServiceControllerViewModelResources).Assembly);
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

        internal static string StatusText_ContinuePending
        {
            get
            {
                return ResourceManager.GetString("StatusText_ContinuePending", resourceCulture);
            }
        }

        internal static string StatusText_NotInstalled
        {
            get
            {
                return ResourceManager.GetString("StatusText_NotInstalled", resourceCulture);
            }
        }

        internal static string StatusText_Paused
        {
            get
            {
                return ResourceManager.GetString("StatusText_Paused", resourceCulture);
            }
        }

        internal static string StatusText_PausePending
        {
            get
            {
                return ResourceManager.GetString("StatusText_PausePending", resourceCulture);
            }
        }

        internal static string StatusText_Prefix
        {
            get
            {
                return ResourceManager.GetString("StatusText_Prefix", resourceCulture);
            }
        }

        internal static string StatusText_Running
        {
            get
            {
                return ResourceManager.GetString("StatusText_Running", resourceCulture);
            }
        }

        internal static string StatusText_StartPending
        {
            get
            {
                return ResourceManager.GetString("StatusText_StartPending", resourceCulture);
            }
        }

        internal static string StatusText_Stopped
        {
            get
            {
                return ResourceManager.GetString("StatusText_Stopped", resourceCulture);
            }
        }

        internal static string StatusText_StopPending
        {
            get
            {
                return ResourceManager.GetString("StatusText_StopPending", resourceCulture);
            }
        }
    }
    #endregion
}
