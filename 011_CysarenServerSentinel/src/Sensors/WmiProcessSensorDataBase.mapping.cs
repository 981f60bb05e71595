 /*
  * Maps nine process figures of WmiProcessSensorDataBase as NHibernate union-subclass properties.
  * Column names and types are left to NHibernate's defaults for each property.
  */
 namespace Cysaren.ServerSentinel.Sensors
{

	using NHibernate.Mapping.ByCode.Conformist;

	public class WmiProcessSensorDataBaseMapping : UnionSubclassMapping<WmiProcessSensorDataBase>
	{
		public WmiProcessSensorDataBaseMapping()
		{
			this.Property(x => x.Caption);
			this.Property(x => x.CpuLoad);
			this.Property(x => x.MemoryUsageBytes);
			this.Property(x => x.MemoryUsagePrivateBytes);
			this.Property(x => x.MemoryUsageVirtualBytes);
			this.Property(x => x.ParentProcessId);
			this.Property(x => x.Priority);
			this.Property(x => x.ProcessId);
			this.Property(x => x.ThreadCount);
		}   
	}
}
