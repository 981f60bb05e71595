/*
 * Immutable event payload that carries a sensor reading, a condition-evaluation exception and a
 * thread check-result behaviour, all fixed once by the constructor and exposed only through
 * read-only properties.
 */
using System;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.GUI
{
    public class ThreadedEventArgs: EventArgs
        {
            readonly SensorData sensorData;
            readonly ConditionEvaluationException conditionEvaluationException;
            readonly ThreadCheckResultBehaviour checkResult;

            public SensorData SensorData
            {
                get { return sensorData; }
            }

            public ConditionEvaluationException ConditionEvaluationException
            {
                get { return conditionEvaluationException; }
            }

            public ThreadCheckResultBehaviour ThreadCheckResultBehaviour
            {
                get { return checkResult; }
            }

            /// <summary>
            /// Stores the three arguments as given, with no validation; because the fields are
            /// readonly, handlers always see exactly the values the raiser passed.
            /// </summary>
            public ThreadedEventArgs(SensorData pSensorData, 
                ConditionEvaluationException pConditionEvaluationException, 
                ThreadCheckResultBehaviour pCheckResult)
            {
                this.sensorData = pSensorData;
                this.conditionEvaluationException = pConditionEvaluationException;
                this.checkResult = pCheckResult;
            }
        }
}
