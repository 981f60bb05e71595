/*
 * Supplies a localized display name and description for each of ten members of
 * WmiProcessSensorDataBase, reading both strings from WmiProcessSensorDataBaseResources when the
 * constructor runs. No type-level name, description or icon is set here; the concrete
 * WmiProcessSensorData gets its type text from its own resource mapping.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	using Jam.ResourceUtils;

	public class WmiProcessSensorDataBaseResourceMapping : 
		ResourceMapping<WmiProcessSensorDataBase>
	{
		public WmiProcessSensorDataBaseResourceMapping()
		{
			// Each Member call pairs a property selector with a callback that fills that member's
			// entry. Keys follow the pattern Property_<Member>_DisplayName and
			// Property_<Member>_Description, and entries are listed in alphabetical member order.
			this.Member(x => x.Caption, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_Caption_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_Caption_Description;
				});
			this.Member(x => x.CommandLine, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_CommandLine_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_CommandLine_Description;
				});
			this.Member(x => x.CpuLoad, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_CpuLoad_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_CpuLoad_Description;
				});
			// The three memory members (plain, private and virtual bytes) each read their own
			// resource pair and share no text.
			this.Member(x => x.MemoryUsageBytes, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_MemoryUsageBytes_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_MemoryUsageBytes_Description;
				});
			this.Member(x => x.MemoryUsagePrivateBytes, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_MemoryUsagePrivateBytes_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_MemoryUsagePrivateBytes_Description;
				});
			this.Member(x => x.MemoryUsageVirtualBytes, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_MemoryUsageVirtualBytes_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_MemoryUsageVirtualBytes_Description;
				});
			this.Member(x => x.ParentProcessId, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_ParentProcessId_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_ParentProcessId_Description;
				});
			this.Member(x => x.Priority, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_Priority_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_Priority_Description;
				});
			this.Member(x => x.ProcessId, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_ProcessId_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_ProcessId_Description;
				});
			// A property added to the type needs its own Member entry here and two matching
			// resource keys.
			this.Member(x => x.ThreadCount, o =>
				{
					o.DisplayName = WmiProcessSensorDataBaseResources.Property_ThreadCount_DisplayName;
					o.Description = WmiProcessSensorDataBaseResources.Property_ThreadCount_Description;
				});
		}
	}
}
