/*
 * Maps two Pop3SensorData totals as persisted NHibernate properties in a union-subclass mapping.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	using NHibernate.Mapping.ByCode.Conformist;

	public class Pop3SensorDataMapping : UnionSubclassMapping<Pop3SensorData>
	{
		public Pop3SensorDataMapping()
		{
			Property(x => x.NumberOfMessagesTotal);
			Property(x => x.SizeMessagesTotal);
		}
	}
}
