using System;
using System.Reflection;
using Jam.Forms.TemplateEngine;
using Jam.TemplateEngine;

namespace Cysaren.DataModel
{
    /// <summary>
    /// The product's entry to the template engine: fills messages, subjects, command lines and URLs
    /// with the variables of the sensor, its data, the condition, the action and the environment.
    /// </summary>
    public static class TemplateEngineWrapper
    {
        /// <summary>
        /// Gets the processor the application shares (its markers are those of every template).
        /// </summary>
        public static TemplateEngineProcessor TemplateEngine
        {
            get { return TemplateEngineProcessor.Default; }
        }

        /// <summary>
        /// Offers the environment variables (date, time, computer, user) in the shared processor.
        /// </summary>
        public static void Initialize()
        {
            TemplateEngine.AddType(typeof(TemplateEnvironment), TemplateEnumerationOptions.IgnoreTypeName);
        }

        /// <summary>
        /// Replaces the variables of <paramref name="pText"/> by the values of the sensor, its data, the
        /// condition, the action and the environment (the first source that offers a variable wins).
        /// </summary>
        /// <param name="pHtml">Produce HTML (texts encoded, HTML variables inserted as markup).</param>
        /// <param name="pUrlEncode">Escape the inserted values for use in a URL.</param>
        public static string AccessibleEvents(string pText, object pSensor, object pSensorData, object pCondition, object pAction, bool pHtml = false, bool pUrlEncode = false)
        {
            return TemplateEngine.Process(pText, new[] { pSensor, pSensorData, pCondition, pAction, new TemplateEnvironment() }, pHtml, pUrlEncode);
        }

        /// <summary>
        /// Creates the variable context of an editor: a processor that offers the variables of the given
        /// types (null types are left out), in the order given, and of the environment if asked for.
        /// </summary>
        public static TemplateVariableContext CreateTemplateContext(Type pSensorType, Type pSensorDataType, Type pConditionType, Type pActionType = null, bool pIncludeEnvironment = false)
        {
            TemplateVariableContext lContext = new TemplateVariableContext { TemplateEngine = new TemplateEngineProcessor() };
            foreach (Type lType in new[] { pSensorType, pSensorDataType, pConditionType, pActionType, pIncludeEnvironment ? typeof(TemplateEnvironment) : null })
            {
                if (lType == null)
                    continue;
                lContext.TemplateEngine.AddType(lType, lType == typeof(TemplateEnvironment) ? TemplateEnumerationOptions.IgnoreTypeName : TemplateEnumerationOptions.EventArgs);
                lContext.Types.Add(lType);
            }
            return lContext;
        }

        /// <summary>
        /// Returns the text a template shows for <paramref name="pProperty"/> of <paramref name="pInstance"/>.
        /// </summary>
        public static string GetFormattedValue(PropertyInfo pProperty, object pInstance)
        {
            return GetFormattedValue(pProperty, pInstance, false);
        }

        /// <summary>
        /// Returns the text a template shows for <paramref name="pProperty"/>; with <paramref name="pIsValue"/>
        /// set, <paramref name="pInstanceOrValue"/> is the value itself, else the object whose property is read.
        /// </summary>
        public static string GetFormattedValue(PropertyInfo pProperty, object pInstanceOrValue, bool pIsValue)
        {
            object lValue = pIsValue ? pInstanceOrValue : pProperty.GetValue(pProperty.GetGetMethod(true).IsStatic ? null : pInstanceOrValue, null);
            return TemplateEngineProcessor.FormatValue(pProperty, lValue);
        }
    }
}
