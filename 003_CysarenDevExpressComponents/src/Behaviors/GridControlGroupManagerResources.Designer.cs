namespace Cysaren.DevExpressComponents.Behaviors
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Resources;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class GridControlGroupManagerResources
    {
        private static ResourceManager _resourceMan;
        private static CultureInfo _resourceCulture;

        internal GridControlGroupManagerResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceMan == null)
                {
                    _resourceMan = new ResourceManager("Jam.DevExpressComponents.Behaviors.GridControlGroupManagerResources", typeof(GridControlGroupManagerResources).Assembly);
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

        internal static string Button_Ascending_Content
        {
            get
            {
                return ResourceManager.GetString("Button_Ascending_Content", _resourceCulture);
            }
        }

        internal static string Button_ClearGrouping_Content
        {
            get
            {
                return ResourceManager.GetString("Button_ClearGrouping_Content", _resourceCulture);
            }
        }

        internal static string Button_Descending_Content
        {
            get
            {
                return ResourceManager.GetString("Button_Descending_Content", _resourceCulture);
            }
        }
    }
}
