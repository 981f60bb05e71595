/*
 * Attaches a localized display name and description to the Value property of ConditionSensorData,
 * by building an expression that selects the property and passing it to Member with a setup
 * callback.
 */
using Jam.ResourceUtils;
using System;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Conditions
{
	public class ConditionSensorDataResourceMapping : ResourceMapping<ConditionSensorData>
	{
		// Constructors (1) 

		public ConditionSensorDataResourceMapping()
		{
			ParameterExpression valueParam = Expression.Parameter(typeof(ConditionSensorData), "value");
			// The getter is looked up by its method name, so renaming Value makes GetMethod return
			// null and construction fails.
			Expression<Func<ConditionSensorData, object>> getterExp = Expression.Lambda<Func<ConditionSensorData, object>>(Expression.Property(valueParam, typeof(ConditionSensorData).GetMethod("get_Value")), valueParam);

			Member(getterExp, map =>
			{
				map.DisplayName = ConditionSensorDataResources.ConditionSensorDataValueDisplayName;
				map.Description = ConditionSensorDataResources.ConditionSensorDataValueDescription;
			});
		}
	}
}
