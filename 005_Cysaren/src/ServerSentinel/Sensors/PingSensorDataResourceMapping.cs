/*
 * Attaches localized display names and descriptions to PingSensorData for presentation. The type
 * gets a name and description, then eight result members each get a text and description pair from
 * PingSensorDataResources. These are the six persisted ping measures plus LostPackagesPercentage
 * and NumPackages.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Sensors
{
	public class PingSensorDataResourceMapping : ResourceMapping<PingSensorData>
	{
		public PingSensorDataResourceMapping()
		{
			DisplayName = Cysaren.ServerSentinel.Sensors.PingSensorDataResources.PingSensorData;
			Description = Cysaren.ServerSentinel.Sensors.PingSensorDataResources.PingSensorDataDescription;
			// Each selector casts the property to object, so the expression body is a conversion
			// around the member access; the configure callback then sets that member's DisplayName
			// and Description.
			Member(x => (object)x.AnswerPackages, x => { x.DisplayName = PingSensorDataResources.AnswerPackagesText; x.Description = PingSensorDataResources.AnswerPackagesDescription; });
			Member(x => (object)x.AverageTime, x => { x.DisplayName = PingSensorDataResources.AverageTimeText; x.Description = PingSensorDataResources.AverageTimeDescription; });
			Member(x => (object)x.LostPackages, x => { x.DisplayName = PingSensorDataResources.LostPackagesText; x.Description = PingSensorDataResources.LostPackagesDescription; });
			Member(x => (object)x.MaximumTime, x => { x.DisplayName = PingSensorDataResources.MaximumTimeText; x.Description = PingSensorDataResources.MaximumTimeDescription; });
			Member(x => (object)x.MinimumTime, x => { x.DisplayName = PingSensorDataResources.MinimumTimeText; x.Description = PingSensorDataResources.MinimumTimeDescription; });
			Member(x => (object)x.StandardDeviation, x => { x.DisplayName = PingSensorDataResources.StandardDeviationText; x.Description = PingSensorDataResources.StandardDeviationDescription; });
			// These two members are labelled like the others but have no column in the NHibernate
			// mapping.
			Member(x => (object)x.LostPackagesPercentage, x => { x.DisplayName = PingSensorDataResources.LostPackagesPercentageText; x.Description = PingSensorDataResources.LostPackagesPercentageDescription; });
			Member(x => (object)x.NumPackages, x => { x.DisplayName = PingSensorDataResources.NumPackagesText; x.Description = PingSensorDataResources.NumPackagesDescription; });
		}
	}
}
