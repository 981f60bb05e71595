/*
 * Stores the captured output, error text and exit code of an executed command, and can turn parsed
 * output into a generated SensorData subclass. Each GenerateInterface overload builds a class
 * specifier from a GeneratedValueList through ExecSensor.CreateClassSpecifier. It then asks
 * CodeGenerator.Instance for an instance of that generated type, tied to the same DataOrigin, and
 * fills it. The string overload copies this object's values first and then applies the parsed
 * data. The list overload applies the parsed data first and then copies values from a given
 * SensorData by reflection. ParseResult holds the input for the parameterless overload.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public class ExecSensorData : SensorData, IGenerateSubClassInterface
    {
        private const string cErrorStreamContent = "ErrorStreamContent";
        private const string cOutputStreamContent = "OutputStreamContent";
        private const string cExitCode = "ExitCode";

        #region Persistent Fields

        // ReSharper disable InconsistentNaming
        // ReSharper disable EmptyConstructor
        private string _CodeGeneratorSpecification;
        private string _ErrorStreamContent;
        private string _OutputStreamContent;
        private string _ParseResult;
        private int _ExitCode;
        // ReSharper restore EmptyConstructor
        // ReSharper restore InconsistentNaming

        #endregion

        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cOutputStreamContent, "TemplateEngine_Group_SensorData")]
        public virtual string OutputStreamContent
        {
            get { return _OutputStreamContent; }
            // Null stays null; any other string passes through Truncate with a limit of 3999.
            set { _OutputStreamContent = (value != null) ? value.Truncate(3999) : null; }
        }

        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cErrorStreamContent, "TemplateEngine_Group_SensorData")]
        public virtual string ErrorStreamContent
        {
            get { return _ErrorStreamContent; }
            set { _ErrorStreamContent = (value != null) ? value.Truncate(3999) : null; }
        }

        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cExitCode, "TemplateEngine_Group_SensorData")]
        [ImportantProperty]
        public virtual int ExitCode
        {
            get { return _ExitCode; }
            set { _ExitCode = value; }
        }

        [DataMember]
        [ReadOnly(true)]
        [ImportantProperty]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        public virtual string ParseResult
        {
            get { return _ParseResult; }
            // Holds the source text that GenerateInterface() parses; it is stored through Truncate
            // with a limit of 2048.
            set { _ParseResult = value.Truncate(2048); }
        }

        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual string CodeGeneratorSpecification
        {
            get { return _CodeGeneratorSpecification; }
            set { _CodeGeneratorSpecification = value.Truncate(1024); }
        }

        /// <summary>
        /// Use this interface in conjunction with the properties of an overlying Sensor if it exists. ie. To parse the output of some
        /// command line utility/syntax to retrieve data.
        /// </summary>
        public virtual SensorData GenerateInterface()
        {
            return GenerateInterface(ParseResult);
        }

        public virtual SensorData GenerateInterface(string pResult)
        {
            // With nothing to parse, the current instance itself is returned, not a copy.
            if (String.IsNullOrEmpty(pResult))
                return this;

            var lClassSpecifier = ExecSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
            // The cast assumes the generator produces an ExecSensorData subtype; if it does not,
            // the cast throws.
            var lExecSensorData = (ExecSensorData)CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifier, DataOrigin);

            // This object's state is copied into the new instance first, so ApplyData runs last,
            // on top of the copied values.
            DataOperation.ShallowCopyObject<SensorData>(this, GetType(), (SensorData) lExecSensorData, null);

            lClassSpecifier.ApplyData(lExecSensorData, lClassSpecifier.PropertyDefinitionData);

            return lExecSensorData;

        }

        public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
        {
            if (pResult == null)
                return this;

            var lClassSpecifier = ExecSensor.CreateClassSpecifier(pResult);
            var lExecSensorData = (ExecSensorData)CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifier, DataOrigin);
            // Unlike the string overload, the property definitions are derived again from pResult
            // rather than taken from the specifier.
            var lDerivedPropertyDefinitionData = ClassSpecifierExec.GetPropertyDefinitionData(pResult);
            lClassSpecifier.ApplyData(lExecSensorData, lDerivedPropertyDefinitionData);

            // overrided by copied values.
            var lPropertyInfos = pSensorData.GetType().GetProperties();
            foreach (var propertyInfo in lPropertyInfos)
            {
                var lPropertyValue = propertyInfo.GetValue(pSensorData, null);
                var lThisPropertyInfo = lExecSensorData.GetType().GetProperty(propertyInfo.Name);

                // Properties of pSensorData with no writable property of the same name on the
                // generated type are skipped. Matching ones replace what ApplyData set; for
                // example, pSensorData's ExitCode wins.
                if (lThisPropertyInfo == null || (!lThisPropertyInfo.CanWrite))
                    continue;

                lThisPropertyInfo.SetValue(lExecSensorData, lPropertyValue, null);
            }

            return lExecSensorData;

        }

    }
}
