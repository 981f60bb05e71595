/*
 * Supplies the IMAP sensor's display texts and icons. The mapping class reads them from a
 * generated strongly typed resource class, and each getter on that class looks up a named entry
 * through one shared ResourceManager and an optional culture override.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    /// Sets the type's display name, description and its 16, 32 and 48 pixel icons. Only the
    /// Encryption and ImapFolder members get a display name and description here.
    /// </summary>
    public class ImapSensorResourceMapping : ResourceMapping<ImapSensor> {
        public ImapSensorResourceMapping() {
            DisplayName = ImapSensorResources.Type_DisplayName;
            AddIcon(ImapSensorResources.Type_Icon_16x);
            AddIcon(ImapSensorResources.Type_Icon_32x);
            AddIcon(ImapSensorResources.Type_Icon_48x);
            Description = ImapSensorResources.Type_Description;

            Member(x => x.Encryption, x => {
                x.DisplayName = ImapSensorResources.Property_Encryption_DisplayName;
                x.Description = ImapSensorResources.Property_Encryption_Description;
            });

            Member(x => x.ImapFolder, x => {
                x.DisplayName = ImapSensorResources.Property_ImapFolder_DisplayName;
                x.Description = ImapSensorResources.Property_ImapFolder_Description;
            });
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class ImapSensorResources {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs and builds it; after that the
        /// same instance is reused.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// While this is null, GetString and GetObject fall back to the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// ResourceManager.GetString returns null for a key that is not in the resources, so this
        /// getter and every string getter below it except xc can return null.
        /// </summary>
        public static string Condition_CommonDefaultFor_Description => ResourceManager.GetString("Condition_CommonDefaultFor_Description", Culture);

        // A scrambled name that ImapSensor.CreateDefaultCondition reads; the .resx has no entry for it (DESIGN.md, missing
        // text), so it reads as empty and the default condition gets an empty description.
        public static string xc => ResourceManager.GetString("xc", Culture) ?? string.Empty;

        public static string Error_NoImapFolderHasBeenConfigured => ResourceManager.GetString("Error_NoImapFolderHasBeenConfigured", Culture);

        public static string Exception_ServerIsNotReachable => ResourceManager.GetString("Exception_ServerIsNotReachable", Culture);

        public static string Exception_UnableToCheck0ServerServerReturnsError => ResourceManager.GetString("Exception_UnableToCheck0ServerServerReturnsError", Culture);

        public static string Group_ImapSettings => ResourceManager.GetString("Group_ImapSettings", Culture);

        public static string Property_Encryption_Description => ResourceManager.GetString("Property_Encryption_Description", Culture);

        public static string Property_Encryption_DisplayName => ResourceManager.GetString("Property_Encryption_DisplayName", Culture);

        public static string Property_ImapFolder_Description => ResourceManager.GetString("Property_ImapFolder_Description", Culture);

        public static string Property_ImapFolder_DisplayName => ResourceManager.GetString("Property_ImapFolder_DisplayName", Culture);

        public static string Property_RemoteHost_Description => ResourceManager.GetString("Property_RemoteHost_Description", Culture);

        public static string Property_RemoteHost_DisplayName => ResourceManager.GetString("Property_RemoteHost_DisplayName", Culture);

        public static string Type_Description => ResourceManager.GetString("Type_Description", Culture);

        public static string Type_DisplayName => ResourceManager.GetString("Type_DisplayName", Culture);

        public static System.Drawing.Bitmap Type_Icon_16x {
            get {
                // GetObject returns object, so the value is cast to Bitmap, and a missing entry
                // comes back as null.
                object obj = ResourceManager.GetObject("Type_Icon_16x", Culture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        public static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", Culture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        public static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", Culture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        public static string Validation_EmptyFolder => ResourceManager.GetString("Validation_EmptyFolder", Culture);

        /// <summary>
        /// Every member is static, and the internal constructor only lets code in this assembly
        /// create an instance.
        /// </summary>
        internal ImapSensorResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first use with the assembly that holds this type, so
                // it can find the embedded resources.
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.ImapSensorResources", typeof(ImapSensorResources).Assembly);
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
