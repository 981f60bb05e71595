namespace Cysaren.DevExpressComponents.Behaviors {
    [
        global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"),
    ]
    internal class GridControlSortManagerResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal GridControlSortManagerResources() {
        }

        [
            global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced),
        ]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.DevExpressComponents.Behaviors.GridControlSortManagerResources", typeof(GridControlSortManagerResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [
            global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced),
        ]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Button_Ascending_Content {
            get {
                return ResourceManager.GetString("Button_Ascending_Content", resourceCulture);
            }
        }

        internal static string Button_Descending_Content {
            get {
                return ResourceManager.GetString("Button_Descending_Content", resourceCulture);
            }
        }
    }
}
