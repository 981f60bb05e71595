/*
 * Binds the FTP size sensor's display name, description and icons to resource entries. It also
 * supplies labels for two members, PersistContent and RecursiveLookup, each taking a display name
 * and a description from the resources.
 */
using System.ComponentModel;
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Defines how resources are mapped.
	/// </summary>
	public class FTPSizeSensorResourceMapping : ResourceMapping<Sensors.FTPSizeSensor>
	{
		public FTPSizeSensorResourceMapping()
		{
			DisplayName = FTPSizeSensorResources.FTPSizeSensor_DisplayName;
			Description = FTPSizeSensorResources.FTPSizeSensor_Description;

			// Three icon sizes are registered: 16, 20 and 24.
			AddIcon(FTPSizeSensorResources.FTPSizeSensorIcon_16);
			AddIcon(FTPSizeSensorResources.FTPSizeSensorIcon_20);
			AddIcon(FTPSizeSensorResources.FTPSizeSensorIcon_24);

			// PersistContent takes its texts from the StorageContent resource keys, so renaming
			// those entries changes this property's label.
			Member(el => el.PersistContent,
				(IResourceConfigurator pConfig) =>
				{
					pConfig.DisplayName = FTPSizeSensorResources.FTPSizeSensor_StorageContent_DisplayName;
					pConfig.Description = FTPSizeSensorResources.FTPSizeSensor_StorageContent_Description;
				});
			// RecursiveLookup uses the Recursive resource keys for its label.
			Member(el => el.RecursiveLookup,
				(IResourceConfigurator pConfig) =>
				{
					pConfig.DisplayName = FTPSizeSensorResources.FTPSizeSensor_Recursive_DisplayName;
					pConfig.Description = FTPSizeSensorResources.FTPSizeSensor_Recursive_Description;
				});
		}
	}
}
