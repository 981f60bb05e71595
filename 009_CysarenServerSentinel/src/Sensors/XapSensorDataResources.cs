/*
 * Exposes the display names and descriptions for XAP sensor data and its readings as static string
 * properties. Each getter reads the key named after the property from one lazily created
 * ResourceManager, using the culture held in Culture. XapSensorDataResourceMapping reads
 * Type_DisplayName and Type_Description from here.
 */
namespace Cysaren.ServerSentinel.Sensors
	{
	/// <summary>
	/// Resource strings for <see cref="Jam.ServerSentinel.Sensors.XapSensorData"/> </summary>
	/// <seealso cref="Jam.ServerSentinel.Sensors.XapSensorData"/>
	[ System.CodeDom.Compiler.GeneratedCode ( "System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0" ) ]
	internal class XapSensorDataResources
		{
		#region Construction
		/// <summary>
		/// Instances are never needed, since every member is static.
		/// </summary>
		internal XapSensorDataResources () {}
		#endregion

		#region Sensor Resources

		#region Descriptions
		/// <summary>
		/// Each getter in this group and the next passes resourceCulture, so a null culture gives
		/// the current thread's UI culture, and GetString returns null for a key that is not in the
		/// resources.
		/// </summary>
		internal static string Description_curr
			{
			get { return ( ResourceManager.GetString ( "Description_curr", resourceCulture ) ) ; }
			}
		internal static string Description_fanAuxFan
			{
			get { return ( ResourceManager.GetString ( "Description_fanAuxFan", resourceCulture ) ) ; }
			}
		internal static string Description_fanChassis
			{
			get { return ( ResourceManager.GetString ( "Description_fanChassis", resourceCulture ) ) ; }
			}
		internal static string Description_fanCPUFan
			{
			get { return ( ResourceManager.GetString ( "Description_fanCPUFan", resourceCulture ) ) ; }
			}
		internal static string Description_fanFan
			{
			get { return ( ResourceManager.GetString ( "Description_fanFan", resourceCulture ) ) ; }
			}
		internal static string Description_fanSysFan
			{
			get { return ( ResourceManager.GetString ( "Description_fanSysFan", resourceCulture ) ) ; }
			}
		internal static string Description_tempAmbient
			{
			get { return ( ResourceManager.GetString ( "Description_tempAmbient", resourceCulture ) ) ; }
			}
		internal static string Description_tempAUX
			{
			get { return ( ResourceManager.GetString ( "Description_tempAUX", resourceCulture ) ) ; }
			}
		internal static string Description_tempCore
			{
			get { return ( ResourceManager.GetString ( "Description_tempCore", resourceCulture ) ) ; }
			}
		internal static string Description_tempCPU
			{
			get { return ( ResourceManager.GetString ( "Description_tempCPU", resourceCulture ) ) ; }
			}
		internal static string Description_tempGPU
			{
			get { return ( ResourceManager.GetString ( "Description_tempGPU", resourceCulture ) ) ; }
			}
		internal static string Description_tempHD
			{
			get { return ( ResourceManager.GetString ( "Description_tempHD", resourceCulture ) ) ; }
			}
		internal static string Description_tempMB
			{
			get { return ( ResourceManager.GetString ( "Description_tempMB", resourceCulture ) ) ; }
			}
		internal static string Description_tempRemote
			{
			get { return ( ResourceManager.GetString ( "Description_tempRemote", resourceCulture ) ) ; }
			}
		internal static string Description_tempSystem
			{
			get { return ( ResourceManager.GetString ( "Description_tempSystem", resourceCulture ) ) ; }
			}
		internal static string Description_tempTemp
			{
			get { return ( ResourceManager.GetString ( "Description_tempTemp", resourceCulture ) ) ; }
			}
		internal static string Description_want
			{
			get { return ( ResourceManager.GetString ( "Description_want", resourceCulture ) ) ; }
			}
		internal static string Description_warn
			{
			get { return ( ResourceManager.GetString ( "Description_warn", resourceCulture ) ) ; }
			}


		/// <summary>
		/// Looked up under the "DescriptionName_" prefix rather than the "Description_" prefix used
		/// by the rest of this group.
		/// </summary>
		internal static string DescriptionName_fanCPU
			{
			get { return ( ResourceManager.GetString ( "DescriptionName_fanCPU", resourceCulture ) ) ; }
			}

		#endregion
		#region Display Names
		/// <summary>
		/// These getters mirror the description group, each reading the "DisplayName_" key for the
		/// same reading.
		/// </summary>
		internal static string DisplayName_curr
			{
			get { return ( ResourceManager.GetString ( "DisplayName_curr", resourceCulture ) ) ; }
			}
		internal static string DisplayName_fanAuxFan
			{
			get { return ( ResourceManager.GetString ( "DisplayName_fanAuxFan", resourceCulture ) ) ; }
			}
		internal static string DisplayName_fanChassis
			{
			get { return ( ResourceManager.GetString ( "DisplayName_fanChassis", resourceCulture ) ) ; }
			}
		internal static string DisplayName_fanCPU
			{
			get { return ( ResourceManager.GetString ( "DisplayName_fanCPU", resourceCulture ) ) ; }
			}
		internal static string DisplayName_fanCPUFan
			{
			get { return ( ResourceManager.GetString ( "DisplayName_fanCPUFan", resourceCulture ) ) ; }
			}
		internal static string DisplayName_fanFan
			{
			get { return ( ResourceManager.GetString ( "DisplayName_fanFan", resourceCulture ) ) ; }
			}
		internal static string DisplayName_fanSysFan
			{
			get { return ( ResourceManager.GetString ( "DisplayName_fanSysFan", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempAmbient
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempAmbient", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempAUX
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempAUX", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempCore
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempCore", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempCPU
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempCPU", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempGPU
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempGPU", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempHD
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempHD", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempMB
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempMB", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempRemote
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempRemote", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempSystem
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempSystem", resourceCulture ) ) ; }
			}
		internal static string DisplayName_tempTemp
			{
			get { return ( ResourceManager.GetString ( "DisplayName_tempTemp", resourceCulture ) ) ; }
			}
		internal static string DisplayName_want
			{
			get { return ( ResourceManager.GetString ( "DisplayName_want", resourceCulture ) ) ; }
			}
		internal static string DisplayName_warn
			{
			get { return ( ResourceManager.GetString ( "DisplayName_warn", resourceCulture ) ) ; }
			}
		#endregion

		#region Assembly Descriptions
		/// <summary>
		/// Read by XapSensorDataResourceMapping as the type's description.
		/// </summary>
		internal static string Type_Description
			{
			get { return ( ResourceManager.GetString ( "Type_Description", resourceCulture ) ) ; }
			}
		#endregion
		#region Assembly Names
		/// <summary>
		/// Read by XapSensorDataResourceMapping as the type's display name.
		/// </summary>
		internal static string Type_DisplayName
			{
			get	{ return ( ResourceManager.GetString ( "Type_DisplayName", resourceCulture ) ) ; }
			}
		#endregion
		#endregion // Sensor Resources

		#region Standards members
		#region Generated code stuff
		/// <summary>
		/// Created on the first ResourceManager access and reused after that.
		/// </summary>
		private static System.Resources.ResourceManager resourceMan ;
		/// <summary>
		/// Null until Culture is set, which means lookups follow the current thread's UI culture.
		/// </summary>
		private static System.Globalization.CultureInfo resourceCulture ;

		[ System.ComponentModel.EditorBrowsableAttribute ( System.ComponentModel.EditorBrowsableState.Advanced )]
		internal static System.Resources.ResourceManager ResourceManager
			{
			get
				{
				// The manager is built only when none exists, from the given base name in this
				// class's assembly.
				if ( object.ReferenceEquals ( resourceMan, null ) )
					resourceMan = new System.Resources.ResourceManager ( "Jam.ServerSentinel.Sensors.XapSensorDataResources", typeof ( XapSensorDataResources ).Assembly ) ;
				return ( resourceMan ) ;
				}
			}
		
		/// <summary>
		/// The resource manager under its scrambled name, as ClassSpecifierXap reads it. </summary>
		internal static System.Resources.ResourceManager dt
			{
			// Returns the same lazily created manager as ResourceManager.
			get { return ( ResourceManager ) ; }
			}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class. </summary>
		[ System.ComponentModel.EditorBrowsableAttribute ( System.ComponentModel.EditorBrowsableState.Advanced )]
		internal static System.Globalization.CultureInfo
			Culture
			{
				get { return ( resourceCulture ) ; }
				// Setting this changes the culture for all later lookups made by every getter in
				// this class.
				set { resourceCulture = value ; }
			}
		#endregion
		#endregion // Standard members
		}
	}
