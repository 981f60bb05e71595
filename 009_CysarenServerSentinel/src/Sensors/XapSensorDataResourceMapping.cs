namespace Cysaren.ServerSentinel.Sensors
	{
	using DataModel ;
	using Jam.ResourceUtils ;

	/// <summary>
	/// Default <see cref="ResourceMapping{T}"/> for <see cref="XapSensorData"/>. </summary>
	/// <seealso cref="XapSensorData"/>
	/// <seealso cref="ResourceMapping{T}"/>
	/// <seealso cref="ResourceFallback{T}"/>
	/// <seealso cref="DataModel.ResourceManager{T}"/>
	public class XapSensorDataResourceMapping : ResourceMapping < XapSensorData >
		{
		#region Construction
		/// <summary>
		/// Constructor </summary>
		public XapSensorDataResourceMapping ()
			{
			// Both labels are read once at construction under the UI culture current then, so a
			// later culture change does not update them.
			DisplayName = XapSensorDataResources.Type_DisplayName ;
			Description = XapSensorDataResources.Type_Description ;
			}
		#endregion
		}
	}
