/*
 * Pairs a sensor with a condition as a template variable context. The grid's text editor finds it
 * on an action's Tag and uses it to learn the sensor, sensor data, action and condition types.
 * CopyObject is a separate reflection helper for making shallow copies.
 */
using System.Reflection;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Sensors;
using Jam.Forms.TemplateEngine;

namespace Cysaren.DataModel.Editors.Grid
{
    public class ActionTestContext : TemplateVariableContext
    {
        public Sensor Sensor
        {
            get
            {
                return mSensorTestContext;
            }
        }

        private readonly Sensor mSensorTestContext;
        private readonly Condition mConditionTestContext;

        public Condition Condition
        {
            get
            {
                return mConditionTestContext;
            }
        }

        /// <summary>
        /// Makes a shallow copy. Only public fields that GetFields finds on the runtime type are
        /// copied, not properties, and reference-typed values end up shared between the source and
        /// the copy.
        /// </summary>
        public static T CopyObject<T>(T pData) where T : new()
        {
            T lResult = new T();
            FieldInfo[] lFields = pData.GetType().GetFields();
            for (int i = 0; i < lFields.Length; i++)
            {
                FieldInfo lField = lFields[i];
                object lFieldValue = lField.GetValue(pData);
                lField.SetValue(lResult, lFieldValue);
            }
            return lResult;
        }

        public ActionTestContext(Sensor pSensorTestContext, Condition pConditionTestContext)
        {
            mSensorTestContext = pSensorTestContext;
            mConditionTestContext = pConditionTestContext;
        }
    }
}
