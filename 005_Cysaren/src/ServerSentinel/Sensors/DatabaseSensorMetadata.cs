
/*
 * Places the DatabaseSensor's connection string, SQL statement and isolation level, in that order,
 * under the connection settings group.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	public class DatabaseSensorMetadata : SensorMetadata<DatabaseSensor>
	{
		public DatabaseSensorMetadata(DatabaseSensor pSensor) : base(pSensor)
		{
			Group(DatabaseSensorResources.ConnectionSettingsGroup, i =>
			{
				i.Property(p => p.ConnectionString);
				i.Property(p => p.SqlStatement);
				i.Property(p => p.IsolationLevel);
			});
		}
	}
}
