/*
 * Gives the WmiEventLogSensorData type and nine of its properties a display name and description,
 * all taken from the WmiEventLogSensorDataResources strings. The constructor does all the work,
 * registering each label with the ResourceMapping base.
 */
using System.Management;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class WmiEventLogSensorDataResourceMapping : ResourceMapping<WmiEventLogSensorData>
	{
		#region Constructors

		/// <summary>
		/// Sets the type-level labels first, then registers the members one by one.
		/// </summary>
		public WmiEventLogSensorDataResourceMapping()
			: base()
		{
			this.DisplayName = WmiEventLogSensorDataResources.WmiEventLogSensorData;
			this.Description = WmiEventLogSensorDataResources.WmiEventLogSensorDataDescription;

			// Each call pairs a property selector with a callback that fills DisplayName and
			// Description on the ri object the base supplies. A property left out of this list
			// gets no labels from this mapping.
			base.Member(x => x.Category, ri => { ri.DisplayName = WmiEventLogSensorDataResources.Category; ri.Description = WmiEventLogSensorDataResources.CategoryDescription; } );
			base.Member(x => x.ComputerName, ri => { ri.DisplayName = WmiEventLogSensorDataResources.ComputerName; ri.Description = WmiEventLogSensorDataResources.ComputerNameDescription; } );
			base.Member(x => x.EventCode, ri => { ri.DisplayName = WmiEventLogSensorDataResources.EventCode; ri.Description = WmiEventLogSensorDataResources.EventCodeDescription; } );
			base.Member(x => x.EventIdentifier, ri => { ri.DisplayName = WmiEventLogSensorDataResources.EventIdentifier; ri.Description = WmiEventLogSensorDataResources.EventIdentifierDescription; } );
			base.Member(x => x.EventType, ri => { ri.DisplayName = WmiEventLogSensorDataResources.EventType; ri.Description = WmiEventLogSensorDataResources.EventTypeDescription; } );
			base.Member(x => x.Message, ri => { ri.DisplayName = WmiEventLogSensorDataResources.Message; ri.Description = WmiEventLogSensorDataResources.MessageDescription; } );
			base.Member(x => x.RecordNumber, ri => { ri.DisplayName = WmiEventLogSensorDataResources.RecordNumber; ri.Description = WmiEventLogSensorDataResources.RecordNumberDescription; } );
			base.Member(x => x.SourceName, ri => { ri.DisplayName = WmiEventLogSensorDataResources.SourceName; ri.Description = WmiEventLogSensorDataResources.SourceNameDescription; } );
			// Time is the last of the nine registered properties.
			base.Member(x => x.Time, ri => { ri.DisplayName = WmiEventLogSensorDataResources.Time; ri.Description = WmiEventLogSensorDataResources.TimeDescription; } );
		}

		#endregion
	}
}
