 /*
  * Maps WmiProcessSensorData as an NHibernate union subclass with no columns of its own.
  */
 namespace Cysaren.ServerSentinel.Sensors
{

	using NHibernate.Mapping.ByCode.Conformist;

	public class WmiProcessSensorDataMapping : UnionSubclassMapping<WmiProcessSensorData>
	{
	}
}
