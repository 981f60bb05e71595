namespace Cysaren.DevExpressComponents.Behaviors
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Texts of the close dialog that <see cref="NotifyIconBehavior"/> shows when the close
    /// operation has not been chosen yet.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class NotifyIconBehaviorResources
    {
        private static ResourceManager _resourceMan;
        private static CultureInfo _resourceCulture;

        internal NotifyIconBehaviorResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceMan == null)
                {
                    _resourceMan = new ResourceManager("Jam.DevExpressComponents.Behaviors.NotifyIconBehaviorResources", typeof(NotifyIconBehaviorResources).Assembly);
                }
                return _resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return _resourceCulture;
            }
            set
            {
                _resourceCulture = value;
            }
        }

        internal static string Close
        {
            get
            {
                return ResourceManager.GetString("Close", _resourceCulture);
            }
        }

        /// <summary>
        /// Header of the dialog; {0} is the product name.
        /// </summary>
        internal static string ConfirmClose
        {
            get
            {
                return ResourceManager.GetString("ConfirmClose", _resourceCulture);
            }
        }

        internal static string DefaultActionNextTime
        {
            get
            {
                return ResourceManager.GetString("DefaultActionNextTime", _resourceCulture);
            }
        }

        /// <summary>
        /// Message of the dialog; {0} is the product name.
        /// </summary>
        internal static string MinimizeOrClose
        {
            get
            {
                return ResourceManager.GetString("MinimizeOrClose", _resourceCulture);
            }
        }

        internal static string MinimizeToSystemTray
        {
            get
            {
                return ResourceManager.GetString("MinimizeToSystemTray", _resourceCulture);
            }
        }
    }
}
