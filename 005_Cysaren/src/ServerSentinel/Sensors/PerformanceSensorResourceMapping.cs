/*
 * Attaches localized presentation metadata to PerformanceSensor. The constructor takes a display
 * name, a description and three icons from the generated PerformanceSensorResources class. It then
 * gives each of four configuration members its own display text and description.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Sensors
{
	public class PerformanceSensorResourceMapping : ResourceMapping<PerformanceSensor>
	{
		public PerformanceSensorResourceMapping()
		{
			DisplayName = Cysaren.ServerSentinel.Sensors.PerformanceSensorResources.PerformanceSensor;
			Description = Cysaren.ServerSentinel.Sensors.PerformanceSensorResources.Description;
			AddIcon(Cysaren.ServerSentinel.Sensors.PerformanceSensorResources.PerformanceSensor16);
			AddIcon(Cysaren.ServerSentinel.Sensors.PerformanceSensorResources.PerformanceSensor32);
			AddIcon(Cysaren.ServerSentinel.Sensors.PerformanceSensorResources.PerformanceSensor48);
			// Each Member call pairs a property selector with a callback that fills in that
			// member's display name and description from the matching Text and Description
			// resource entries.
			Member(x => x.CategoryName, x => { x.DisplayName = PerformanceSensorResources.CategoryNameText; x.Description = PerformanceSensorResources.CategoryNameDescription; });
			Member(x => x.CounterName, x => { x.DisplayName = PerformanceSensorResources.CounterNameText; x.Description = PerformanceSensorResources.CounterNameDescription; });
			Member(x => x.InstanceName, x => { x.DisplayName = PerformanceSensorResources.InstanceNameText; x.Description = PerformanceSensorResources.InstanceNameDescription; });
			Member(x => x.MachineName, x => { x.DisplayName = PerformanceSensorResources.MachineNameText; x.Description = PerformanceSensorResources.MachineNameDescription; });
		}
	}
}
