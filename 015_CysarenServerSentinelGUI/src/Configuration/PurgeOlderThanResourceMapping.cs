/*
 * Gives each of seven PurgeOlderThan values a localized display name. Each value is registered
 * with a delegate that sets DisplayName on the configurator it receives, using a string read from
 * the PurgeOlderThanResources table.
 */
using Jam.ResourceUtils;
using System;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
	public class PurgeOlderThanResourceMapping : ResourceMapping<PurgeOlderThan>
	{
		public PurgeOlderThanResourceMapping()
		{
			// Each string is read when its delegate runs, not when this constructor registers it,
			// under PurgeOlderThanResources.Culture or the current UI culture if that is null.
			base.Member((Enum)PurgeOlderThan.Disabled, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.Disabled_DisplayName;
			});
			base.Member((Enum)PurgeOlderThan.One, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.One_DisplayName;
			});
			base.Member((Enum)PurgeOlderThan.Seven, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.Seven_DisplayName;
			});
			base.Member((Enum)PurgeOlderThan.Fourteen, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.Fourteen_DisplayName;
			});
			base.Member((Enum)PurgeOlderThan.Thirty, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.Thirty_DisplayName;
			});
			base.Member((Enum)PurgeOlderThan.Sixty, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.Sixty_DisplayName;
			});
			// Any PurgeOlderThan value not listed here gets no display name from this mapping.
			base.Member((Enum)PurgeOlderThan.OneYear, delegate(IResourceConfigurator config)
			{
				config.DisplayName = PurgeOlderThanResources.OneYear_DisplayName;
			});
		}
	}
}
