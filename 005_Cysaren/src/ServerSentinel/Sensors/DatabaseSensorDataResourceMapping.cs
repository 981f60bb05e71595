/*
 * Attaches localized display name and description texts to DatabaseSensorData and to its Result
 * and RowsSelected members.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class DatabaseSensorDataResourceMapping : ResourceMapping<DatabaseSensorData>
	{
		public DatabaseSensorDataResourceMapping()
		{
			DisplayName = DatabaseSensorDataResources.DisplayName;
			Description = DatabaseSensorDataResources.Description;
			// CodeGeneratorSpecification and ParseResult are persisted by the data mapping but get
			// no texts here.
			Member(i => i.Result, i =>
			{
				i.DisplayName = DatabaseSensorDataResources.ResultDisplayName;
				i.Description = DatabaseSensorDataResources.ResultDescription;
			});
			Member(i => i.RowsSelected, i =>
			{
				i.DisplayName = DatabaseSensorDataResources.RowsSelectedDisplayName;
				i.Description = DatabaseSensorDataResources.RowsSelectedDescription;
			});
		}
	}
}
