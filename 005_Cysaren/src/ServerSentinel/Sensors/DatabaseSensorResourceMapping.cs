/*
 * Attaches localized name, description and icons to DatabaseSensor, plus display name and
 * description texts for its connection string and SQL statement.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class DatabaseSensorResourceMapping : ResourceMapping<DatabaseSensor>
	{
		public DatabaseSensorResourceMapping()
		{
			DisplayName = DatabaseSensorResources.DisplayName;
			Description = DatabaseSensorResources.Description;
			// Three icon sizes are registered, from large to small.
			AddIcon(DatabaseSensorResources.DatabaseSensorIconLarge);
			AddIcon(DatabaseSensorResources.DatabaseSensorIcon);
			AddIcon(DatabaseSensorResources.DatabaseSensorIconSmall);

			// IsolationLevel gets no member text here, although the metadata shows it.
			Member(i => i.ConnectionString, i =>
			{
				i.DisplayName = DatabaseSensorResources.ConnectionStringDisplayName;
				i.Description = DatabaseSensorResources.ConnectionStringDescription;
			});
			Member(i => i.SqlStatement, i =>
			{
				i.DisplayName = DatabaseSensorResources.SqlStatementDisplayName;
				i.Description = DatabaseSensorResources.SqlStatementDescription;
			});
		}
	}
}
