using System;
using Cysaren.DataModel;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// The template variables an editor offers for one action: those of the sensor, its sensor data, the
    /// condition and the action (null types are left out), and of the environment.
    /// </summary>
    public class SentinelTemplateEngineContext
    {
        public SentinelTemplateEngineContext(Type pSensorType, Type pSensorDataType, Type pConditionType, Type pActionType)
        {
            TemplateEngine = TemplateEngineWrapper.CreateTemplateContext(pSensorType, pSensorDataType, pConditionType, pActionType, true).TemplateEngine;
        }

        /// <summary>
        /// The processor that knows the variables of the context's types.
        /// </summary>
        public TemplateEngineProcessor TemplateEngine { get; }
    }
}
