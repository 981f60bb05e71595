/*
 * Registers localized display names for StandardEventLevel values, each taken from
 * EventLevelResources. Five members are set in the constructor, and LogAlways gets no entry here.
 */
namespace Cysaren.ServerSentinel
{
	using System.Diagnostics.Eventing.Reader;
	using Jam.ResourceUtils;


	public class StandardEventLevelResourceMapping : ResourceMapping<StandardEventLevel>
	{
		public StandardEventLevelResourceMapping()
		{
			// Each Member call pairs an enum value with a lambda that fills in its display
			// resource.
			this.Member(StandardEventLevel.Critical, r => r.DisplayName = EventLevelResources.Critical_DisplayName);
			this.Member(StandardEventLevel.Error, r => r.DisplayName = EventLevelResources.Error_DisplayName);
			this.Member(StandardEventLevel.Informational, r => r.DisplayName = EventLevelResources.Informational_DisplayName);
			this.Member(StandardEventLevel.Verbose, r => r.DisplayName = EventLevelResources.Verbose_DisplayName);
			this.Member(StandardEventLevel.Warning, r => r.DisplayName = EventLevelResources.Warning_DisplayName);
		}
	}
}
