/*
 * Supplies localized texts for MailFlowSensorData. The mapping class sets the type's display name
 * and description and the EmailArrived member's texts, all read from a generated resource class
 * through a shared, lazily built ResourceManager.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    /// No icons are added here; only the type texts and the EmailArrived member texts are set.
    /// </summary>
    public class MailFlowSensorDataResourceMapping : ResourceMapping<MailFlowSensorData> {
        public MailFlowSensorDataResourceMapping() {
            DisplayName = MailFlowSensorDataResources.Type_DisplayName;
            Description = MailFlowSensorDataResources.Type_Description;

            Member(x => x.EmailArrived, x => {
                x.DisplayName = MailFlowSensorDataResources.Property_EmailArrived_DisplayName;
                x.Description = MailFlowSensorDataResources.Property_EmailArrived_Description;
            });
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class MailFlowSensorDataResources {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs, then holds the one manager used
        /// by every getter.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// A null value here makes lookups use the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Each string getter returns null when its key is not in the resources.
        /// </summary>
        public static string Property_EmailArrived_Description => ResourceManager.GetString("Property_EmailArrived_Description", Culture);

        public static string Property_EmailArrived_DisplayName => ResourceManager.GetString("Property_EmailArrived_DisplayName", Culture);

        public static string Type_Description => ResourceManager.GetString("Type_Description", Culture);

        public static string Type_DisplayName => ResourceManager.GetString("Type_DisplayName", Culture);

        /// <summary>
        /// The constructor is internal because every member is static and the class is only reached
        /// through its static getters.
        /// </summary>
        internal MailFlowSensorDataResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built once, on the first lookup, from the base name and this
                // type's assembly.
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.MailFlowSensorDataResources", typeof(MailFlowSensorDataResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
