namespace Cysaren.ServerSentinel.GUI.SensorsOverview {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BaseViewModelResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BaseViewModelResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.SensorsOverview.BaseViewModelResources", typeof(BaseViewModelResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string Confirmation_Delete_Caption {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete the sensor "{0}"?.
        /// </summary>
        internal static string Confirmation_Delete_Message_Sensor {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Message_Sensor", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete the group "{0}"?.
        /// </summary>
        internal static string Confirmation_Delete_Message_Group {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Message_Group", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete {0} sensors?.
        /// </summary>
        internal static string Confirmation_Delete_Message_Sensors {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Message_Sensors", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete {0} groups?.
        /// </summary>
        internal static string Confirmation_Delete_Message_Groups {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Message_Groups", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete {0} sensors and {1} groups?.
        /// </summary>
        internal static string Confirmation_Delete_Message_SensorsAndGroups {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Message_SensorsAndGroups", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to The sensor "{0}" is used by other sensors ({1}). Do you really want to delete it?.
        /// </summary>
        internal static string Confirmation_DeleteDependency_Message {
            get {
                return ResourceManager.GetString("Confirmation_DeleteDependency_Message", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Delete group "{0}".
        /// </summary>
        internal static string Confirmation_DeleteGroupContent_Caption {
            get {
                return ResourceManager.GetString("Confirmation_DeleteGroupContent_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to The group is not empty. What should happen to its sensors and subgroups?.
        /// </summary>
        internal static string Confirmation_DeleteGroupContent_Message {
            get {
                return ResourceManager.GetString("Confirmation_DeleteGroupContent_Message", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Delete the group and its content.
        /// </summary>
        internal static string Confirmation_DeleteGroupContent_DeleteContentAction_Caption {
            get {
                return ResourceManager.GetString("Confirmation_DeleteGroupContent_DeleteContentAction_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Delete the group only.
        /// </summary>
        internal static string Confirmation_DeleteGroupContent_DeleteGroupOnlyAction_Caption {
            get {
                return ResourceManager.GetString("Confirmation_DeleteGroupContent_DeleteGroupOnlyAction_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to The sensors and subgroups are moved to the parent group..
        /// </summary>
        internal static string Confirmation_DeleteGroupContent_DeleteGroupOnlyAction_Description {
            get {
                return ResourceManager.GetString("Confirmation_DeleteGroupContent_DeleteGroupOnlyAction_Description", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Database error.
        /// </summary>
        internal static string Notification_DatabaseException_Caption {
            get {
                return ResourceManager.GetString("Notification_DatabaseException_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting the sensor "{0}".
        /// </summary>
        internal static string Progress_Delete_Header_Sensor {
            get {
                return ResourceManager.GetString("Progress_Delete_Header_Sensor", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting the group "{0}".
        /// </summary>
        internal static string Progress_Delete_Header_Group {
            get {
                return ResourceManager.GetString("Progress_Delete_Header_Group", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting {0} sensors.
        /// </summary>
        internal static string Progress_Delete_Header_Sensors {
            get {
                return ResourceManager.GetString("Progress_Delete_Header_Sensors", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting {0} groups.
        /// </summary>
        internal static string Progress_Delete_Header_Groups {
            get {
                return ResourceManager.GetString("Progress_Delete_Header_Groups", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting {0} sensors and {1} groups.
        /// </summary>
        internal static string Progress_Delete_Header_SensorsAndGroups {
            get {
                return ResourceManager.GetString("Progress_Delete_Header_SensorsAndGroups", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting sensor "{0}"....
        /// </summary>
        internal static string Progress_Delete_Description_Sensor {
            get {
                return ResourceManager.GetString("Progress_Delete_Description_Sensor", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting group "{0}"....
        /// </summary>
        internal static string Progress_Delete_Description_Group {
            get {
                return ResourceManager.GetString("Progress_Delete_Description_Group", resourceCulture);
            }
        }
            }
}
