using System;
using System.Linq.Expressions;
using Cysaren.ExtensionMethods;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Triggers;


/// <summary>
/// Global namespace, so the extension is visible wherever the assembly is referenced without an
/// extra using.
/// </summary>
internal static class JobBuilderExtensions
{
  /// <summary>
  /// Adds the specified JobData parameter to a job data map
  /// and sets it to the passed IJobBuilder.
  /// </summary>
  /// <typeparam name="T">Should be an implementation of IJob.</typeparam>
  /// <param name="pJobBuilder">The job builder instance.</param>
  /// <param name="pExpression">The expression that defines 
  /// the property name of the job data map.</param>
  /// <param name="pValue">The value to set.</param>
  /// <returns>The JobBuilder instance.</returns>
  internal static JobBuilder AddJobData<T>(this JobBuilder pJobBuilder, Expression<Func<T, object>> pExpression, object pValue)
  {
    // The key is the property name taken from the lambda, e.g. x => x.SensorGuid gives
    // "SensorGuid", which Quartz then assigns to that job property.
    return pJobBuilder
        .UsingJobData(new JobDataMap()
            {
              { pExpression.GetPropertyInfo().Name, pValue }
            });

  }
}
