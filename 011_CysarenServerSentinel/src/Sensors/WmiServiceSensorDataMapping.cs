/*
 * Persists WmiServiceSensorData through NHibernate as a union subclass, mapping its Path, Started,
 * StartMode and State properties.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	public class WmiServiceSensorDataMapping :
		NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping<WmiServiceSensorData>
	{
		public WmiServiceSensorDataMapping()
		{
			this.Property(x => x.Path);
			this.Property(x => x.Started);
			this.Property(x => x.StartMode);
			this.Property(x => x.State);
		}
	}
}
