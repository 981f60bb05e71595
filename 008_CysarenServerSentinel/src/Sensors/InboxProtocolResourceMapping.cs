/*
 * Gives each InboxProtocol value a localized display name. The mapping class takes the names from
 * a generated resource class that looks them up through a shared, lazily built ResourceManager.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    /// Maps both IMAP and POP3 to their own resource strings, keyed by the enum value and not by a
    /// member expression.
    /// </summary>
    public class InboxProtocolResourceMapping : ResourceMapping<InboxProtocol> {
        public InboxProtocolResourceMapping() {
            Member(InboxProtocol.IMAP, x => { x.DisplayName = InboxProtocolResources.IMAP_DisplayName; });
            Member(InboxProtocol.POP3, x => { x.DisplayName = InboxProtocolResources.POP3_DisplayName; });
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class InboxProtocolResources {
        /// <summary>
        /// Built on the first ResourceManager access and reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// A null value here makes lookups use the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Returns null if the resources have no entry for this key.
        /// </summary>
        public static string IMAP_DisplayName => ResourceManager.GetString("IMAP_DisplayName", Culture);

        public static string POP3_DisplayName => ResourceManager.GetString("POP3_DisplayName", Culture);

        internal InboxProtocolResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    // The base name and the assembly of this type tell the manager where to find
                    // the embedded resources.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.InboxProtocolResources", typeof(InboxProtocolResources).Assembly);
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
