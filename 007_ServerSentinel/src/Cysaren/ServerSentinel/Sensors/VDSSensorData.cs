/*
 * Supplies the data, editor layout and display resources for a sensor whose result is a single
 * Health value. VDSSensorResources lazily creates one ResourceManager and reads each string or
 * bitmap by key on demand. VDSSensorMetadata and VDSSensorResourceMapping draw their group title,
 * display name, description and icons from it. VDSSensorData extends SensorData with a serialized,
 * read-only Health property. The metadata groups the sensor's Host, ObservedObjects and Credential
 * settings and validates the host entry.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	#region usings

	using System.Runtime.Serialization;
	using System.ComponentModel;

	using Cysaren.ServerSentinel.VDS.COM.Enumerations;
	using Cysaren.DataModel.Attributes;

	using Database = Cysaren.ServerSentinel.Database;

	#endregion

	/// <summary>
	/// Strongly typed accessor for the sensor's localized texts and icons; every property fetches
	/// its key from ResourceManagerInstance on each read.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class VDSSensorResources
    {
        /// <summary>
        /// Created on first access and then reused; the base name and this type's assembly locate
        /// the embedded resources.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// Null unless Culture is set; with null, lookups use the current UI culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

        internal VDSSensorResources() {
        }

        /// <summary>
        /// Creates the shared manager on first read and returns the cached instance afterwards.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManagerInstance {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.VDSSensorResources", typeof(VDSSensorResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting this changes the culture for all later lookups through this class, including the
        /// group title and icons used by the metadata and mapping types.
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
        /// GetString returns null when the key is missing from every culture in the fallback chain.
        /// </summary>
        internal static string Changed {
            get {
                return ResourceManagerInstance.GetString("Changed", resourceCulture);
            }
        }

        internal static string CheckObject {
            get {
                return ResourceManagerInstance.GetString("CheckObject", resourceCulture);
            }
        }

        internal static string ConfigureAgain {
            get {
                return ResourceManagerInstance.GetString("ConfigureAgain", resourceCulture);
            }
        }

        internal static string CouldNotConnectToVDS {
            get {
                return ResourceManagerInstance.GetString("CouldNotConnectToVDS", resourceCulture);
            }
        }

        internal static string CouldNotQuery {
            get {
                return ResourceManagerInstance.GetString("CouldNotQuery", resourceCulture);
            }
        }

        internal static string CouldNotQueryObject {
            get {
                return ResourceManagerInstance.GetString("CouldNotQueryObject", resourceCulture);
            }
        }

        internal static string CouldNotQueryObjectsGUI {
            get {
                return ResourceManagerInstance.GetString("CouldNotQueryObjectsGUI", resourceCulture);
            }
        }

        internal static string DefaultCondition {
            get {
                return ResourceManagerInstance.GetString("DefaultCondition", resourceCulture);
            }
        }

        internal static string ExecutionWarning {
            get {
                return ResourceManagerInstance.GetString("ExecutionWarning", resourceCulture);
            }
        }

        /// <summary>
        /// Used as the title of the settings group built in VDSSensorMetadata.
        /// </summary>
        internal static string Group_RaidSettings {
            get {
                return ResourceManagerInstance.GetString("Group_RaidSettings", resourceCulture);
            }
        }

        internal static string GuidOf {
            get {
                return ResourceManagerInstance.GetString("GuidOf", resourceCulture);
            }
        }

        internal static string HardDiskComboBox_AccessDenied {
            get {
                return ResourceManagerInstance.GetString("HardDiskComboBox_AccessDenied", resourceCulture);
            }
        }

        internal static string HardDiskComboBox_UnauthorizedAccess {
            get {
                return ResourceManagerInstance.GetString("HardDiskComboBox_UnauthorizedAccess", resourceCulture);
            }
        }

        internal static string ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser {
            get {
                return ResourceManagerInstance.GetString("ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser", resourceCulture);
            }
        }

        internal static string LoggedOn {
            get {
                return ResourceManagerInstance.GetString("LoggedOn", resourceCulture);
            }
        }

        internal static string MonitoringOf {
            get {
                return ResourceManagerInstance.GetString("MonitoringOf", resourceCulture);
            }
        }

        internal static string NeedAdminLoggedOn {
            get {
                return ResourceManagerInstance.GetString("NeedAdminLoggedOn", resourceCulture);
            }
        }

        internal static string NotAuthorizedGUI {
            get {
                return ResourceManagerInstance.GetString("NotAuthorizedGUI", resourceCulture);
            }
        }

        internal static string NotClassifiedHealth {
            get {
                return ResourceManagerInstance.GetString("NotClassifiedHealth", resourceCulture);
            }
        }

        internal static string NothingToCheck {
            get {
                return ResourceManagerInstance.GetString("NothingToCheck", resourceCulture);
            }
        }

        internal static string NoValidObject {
            get {
                return ResourceManagerInstance.GetString("NoValidObject", resourceCulture);
            }
        }

        internal static string PleaseNoteThatTheTestOfTheSensorViaTheGUIWillNot {
            get {
                return ResourceManagerInstance.GetString("PleaseNoteThatTheTestOfTheSensorViaTheGUIWillNot", resourceCulture);
            }
        }

        internal static string SensorLibraryHarddiskHealth {
            get {
                return ResourceManagerInstance.GetString("SensorLibraryHarddiskHealth", resourceCulture);
            }
        }

        internal static string StaleHealth {
            get {
                return ResourceManagerInstance.GetString("StaleHealth", resourceCulture);
            }
        }

        /// <summary>
        /// Type_DisplayName and Type_Description feed VDSSensorResourceMapping.
        /// </summary>
        internal static string Type_Description {
            get {
                return ResourceManagerInstance.GetString("Type_Description", resourceCulture);
            }
        }

        internal static string Type_DisplayName {
            get {
                return ResourceManagerInstance.GetString("Type_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        /// GetObject returns the stored resource object, which is cast to Bitmap. A missing key
        /// gives null, and a resource of another type throws InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap Type_Icon_16x {
            get {
                object obj = ResourceManagerInstance.GetObject("Type_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManagerInstance.GetObject("Type_Icon_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManagerInstance.GetObject("Type_Icon_48x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string UnknownType {
            get {
                return ResourceManagerInstance.GetString("UnknownType", resourceCulture);
            }
        }

        internal static string VDSServiceIsNotReady {
            get {
                return ResourceManagerInstance.GetString("VDSServiceIsNotReady", resourceCulture);
            }
        }
    }

	#region VDSSensorData

	/// <summary>
	/// Serialized sensor result that adds Health to the SensorData members; within this class,
	/// Health is the only DataMember.
	/// </summary>
	[DataContract]
	public class VDSSensorData : SensorData
	{
		private Health health;

		/// <summary>
		/// ReadOnly(true) keeps property grids from editing the value and ImportantProperty marks
		/// it, while the setter itself accepts any Health.
		/// </summary>
		[DataMember, ImportantProperty(), ReadOnly(true)]
		public virtual Health Health
		{
			get { return health; }
			set { health = value; }
		}
	}

	#endregion
}

namespace Cysaren.ServerSentinel.Sensors
{
    #region usings

    using System.Linq.Expressions;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using Cysaren.ServerSentinel.VDS;
    using Jam.Validation;
    using Jam.Observables;
    using Cysaren.ServerSentinel.Metadata;
    using Cysaren.ServerSentinel.Net;
    using Jam.ResourceUtils;

    #endregion

    #region Metadata

    /// <summary>
    /// Declares how a VDSSensor's settings are grouped and validated in the editor.
    /// </summary>
    public class VDSSensorMetadata : SensorMetadata<VDSSensor>
    {
        public VDSSensorMetadata(VDSSensor pSensor) : base (pSensor)
        {
            // Places the three properties under the localized Group_RaidSettings title.
            this.Group(VDSSensorResources.Group_RaidSettings, x =>
            {
                // Host gets HostSettings as additional settings, plus the
                // HostnameValidatorWithEmptyCheck validator reported with Error severity.
                x.Property(y => y.Host, hostProperty => {
                    hostProperty.AdditionalSettings = new HostSettings();
                    hostProperty.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
                });
                // Passing null adds ObservedObjects and Credential to the group with no extra
                // settings or validation.
                x.Property(y => y.ObservedObjects, null);
                x.Property(y => y.Credential, null);
            });
        }
    }

    #endregion

    #region ResourceMap

    /// <summary>
    /// Maps the VDSSensor type to its localized display name, description and icons.
    /// </summary>
    public class VDSSensorResourceMapping : ResourceMapping<VDSSensor>
    {
		public VDSSensorResourceMapping()
		{
			DisplayName = VDSSensorResources.Type_DisplayName;
			Description = VDSSensorResources.Type_Description;
			// Icons are added from the 16x, 32x and 48x resources in that order, each read through
			// ResourceManagerInstance when the mapping is constructed.
			AddIcon(VDSSensorResources.Type_Icon_16x);
			AddIcon(VDSSensorResources.Type_Icon_32x);
			AddIcon(VDSSensorResources.Type_Icon_48x);
		}
	}

	#endregion
}
