/*
 * Compiles sensor data classes from class specifiers when they are first needed and hands out
 * instances of them. One shared CodeGenerator, reached through Instance, keeps a lock-guarded
 * table of specifiers keyed by full type name. The first CreateSensorDataInstance call for a name
 * compiles the type and registers display names and descriptions for it; later calls only
 * instantiate. GetDataTypeDerivingFrom reads that table and DeregisterDatatype removes entries
 * from it. The static CreateSensorDataInstance takes the specifier from a sensor, or else rebuilds
 * the class from the sensor's latest stored data loaded through NHibernate.
 */
namespace Cysaren.DataModel.CodeGeneration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;

    using global::Cysaren.DataModel.Service;
    using global::Jam.Diagnostics.Logging;
    using global::Cysaren.ExtensionMethods;
    using global::Jam.ResourceUtils;
    using global::Cysaren.ServerSentinel;
    using global::Cysaren.ServerSentinel.CodeGeneration;
    using global::Cysaren.ServerSentinel.Sensors;

    using NHibernate;

    #region CodeGenerator Class

    public class CodeGenerator
    {
        #region Property

        #region Logger
        private static readonly ILog fLogger = LogManager.GetLogger(typeof(CodeGenerator));
        #endregion //Logger

        #region CodeGenerator Instance

        /// <summary>
        /// Created on the first read; because the constructor is private, this property is the only
        /// way to get an instance.
        /// </summary>
        public static CodeGenerator Instance
        {
            get
            {
                if (CodeGenerator.msCodeGenerator == null)
                {
                    CodeGenerator.msCodeGenerator = new CodeGenerator();
                }
                return CodeGenerator.msCodeGenerator;
            }
        }

        private static CodeGenerator msCodeGenerator;

        #endregion //CodeGenerator Instance

        #region Dictionary<string, IClassSpecifier> DataTypes

        /// <summary>
        /// Maps TypeNameFull to the specifier whose type has already been compiled; every read and
        /// write of it happens inside a lock on this dictionary.
        /// </summary>
        private readonly Dictionary<string, IClassSpecifier> maDataTypes = new Dictionary<string, IClassSpecifier>();

        #endregion //Dictionary<string, IClassSpecifier> DataTypes

        #endregion //Property

        #region Constructor

        private CodeGenerator() { }

        #endregion //Constructor

        #region Methods

        #region SensorData CreateSensorDataInstance(ClassSpecifierBase pSensorDataSpecifier, Sensor pDataOrigin)
        /// <summary>
        /// Creates an instance of the data type specified by ClassSpecifierBase
        /// </summary>
        /// <param name="pSensorDataSpecifier"></param>
        /// <returns></returns>
        public SensorData CreateSensorDataInstance(IClassSpecifier pSensorDataSpecifier, ServerSentinel.Sensors.Sensor pDataOrigin)
        {
            try
            {
                string typeName = pSensorDataSpecifier.TypeNameFull;

                // The lock covers the check, the compilation and the registration together, so two
                // callers passing the same specifier cannot both compile it.
                lock (this.maDataTypes)
                {
                    if (!this.maDataTypes.ContainsKey(typeName))
                    {
                        Assembly xAssembly = CodeCompiler.CompileSensorData(pSensorDataSpecifier);
                        // Recorded right after compiling, so later calls with the same
                        // TypeNameFull go straight to instantiation.
                        this.maDataTypes.Add(pSensorDataSpecifier.TypeNameFull, pSensorDataSpecifier);

                        Type type = xAssembly.GetType(typeName);

                        // The class-level display name and description come from the generated
                        // type's base type, while each property listed in PropertyDefinitionData
                        // gets the texts the specifier gives for that definition, looked up by the
                        // PropDef name.
                        GeneratedPropertyResourceMapping map = new GeneratedPropertyResourceMapping(type)
                        {
                            DisplayName = type.BaseType.GetDisplayName(),
                            Description = type.BaseType.GetDescription()
                        };

                        foreach (PropDef iProp in pSensorDataSpecifier.PropertyDefinitionData)
                        {
                            PropertyInfo pi = type.GetProperty(iProp.Name);

                            map.Member(pi, (e) =>
                            {
                                e.DisplayName = pSensorDataSpecifier.DisplayNameOf(iProp);
                                e.Description = pSensorDataSpecifier.DescriptionOf(iProp);
                            });
                        }
                        ResourceProvider.DefaultInstance.Register(map);
                    }
                }
                // Runs outside the lock on every call, whether or not this call compiled the type;
                // a null result becomes a CodeGenerationException naming the type.
                SensorData data = typeName.Instantiate<SensorData>();
                if (data == null)
                    throw new CodeGenerationException(string.Format(CultureInfo.CurrentCulture, "SensorData couldn't be create. This may be due to a error in the generated code. SensorData type could be found. Missing type is {0}", typeName));
                data.DataOrigin = pDataOrigin;

                return data;
            }
            catch (System.Exception ex)
            {
                fLogger.ErrorFormat(ex.Message);
                // The bare throw keeps the original stack trace once the message has been logged.
                throw;
            }
        }
        #endregion //SensorData CreateSensorDataInstance(ClassSpecifierBase pSensorDataSpecifier, Sensor pDataOrigin)

        #region List<T> GetDataTypeDerivingFrom<T>(Type pBaseType)

        /// <summary>
        /// Returns a list of data type possible data type derived from pBaseType
        /// </summary>
        /// <typeparam name="T">T must implement the IClassSpecifier interface</typeparam>
        /// <param name="pBaseType">The base type for every data type to be returned</param>
        /// <returns></returns>
        public List<T> GetDataTypeDerivingFrom<T>(Type pBaseType) where T : IClassSpecifier
        {
            List<T> result = new List<T>();

            lock (this.maDataTypes)
            {
                foreach (IClassSpecifier specifier in this.maDataTypes.Values)
                {
                    // The test is made against the specifier object and not the compiled type, so
                    // pBaseType selects by specifier class; a matching specifier that is not a T
                    // makes the cast throw InvalidCastException.
                    if (pBaseType.IsInstanceOfType(specifier))
                    {
                        result.Add((T)specifier);
                    }
                }
            }
            // The list is a copy filled under the lock, so callers can iterate it without holding
            // the lock.
            return result;
        }
        #endregion //List<T> GetDataTypeDerivingFrom<T>(Type pBaseType)

        #region void DeregisterDatatype(ClassSpecifierBase pTypespecifier)
        public void DeregisterDatatype(IClassSpecifier pTypespecifier)
        {
            lock (this.maDataTypes)
            {
                // Only the table entry is removed; afterwards GetDataTypeDerivingFrom no longer
                // returns it, and the next CreateSensorDataInstance for the same name compiles
                // again.
                if (this.maDataTypes.ContainsKey(pTypespecifier.TypeNameFull))
                    this.maDataTypes.Remove(pTypespecifier.TypeNameFull);
            }
        }
        #endregion //void DeregisterDatatype(ClassSpecifierBase pTypespecifier)

        #region Static Methods

        /// <summary>
        /// Create a new instance of the SensorData class that meets the criteria defined in the specified
        /// sensor instance
        /// </summary>
        /// <param name="pSensor"></param>
        /// <remarks>
        /// If pSensor implements IUseCodeGeneration, its class specifier is used. Otherwise the latest stored
        /// data of pSensor generates the instance if it implements IGenerateSubClassInterface
        /// </remarks>
        /// <returns>SensorData</returns>
        public static SensorData CreateSensorDataInstance(Sensor pSensor)
        {
            // try to get a defined Sensor-Data-Class from Codegenerator and generate an instance of it
            IUseCodeGeneration cg = pSensor as IUseCodeGeneration;
            // A sensor that implements IUseCodeGeneration never reaches the stored-data branch, so
            // a null ClassSpecifier ends in a null result.
            if (cg != null)
            {
                IClassSpecifier sp = cg.ClassSpecifier;
                if (sp != null)
                {
                    return Instance.CreateSensorDataInstance(sp, pSensor);
                }
            }
            else if (pSensor.SensorData != null
                && pSensor.SensorData is IGenerateSubClassInterface
                && !string.IsNullOrEmpty(((IGenerateSubClassInterface)pSensor.SensorData).CodeGeneratorSpecification))
            {
                try
                {
                    using (ISession xSession = WatchConfig.Instance.SessionFactory.OpenSession())
                    using (var trans = xSession.BeginTransaction())
                    {
                        // Orders the sensor's records by CheckTime descending and keeps one, so
                        // data is the most recent record, or null when there is none.
                        var data = xSession
                            .QueryDataFor(pSensor) // take only the latest data 
                            .Where(det => det.DataOrigin.Id == pSensor.Id)
                            .OrderBy(det => det.CheckTime).Desc
                            .Take(1)
                            .SingleOrDefault();

                        // When no record exists, or the record doesn't implement
                        // IGenerateSubClassInterface, this call throws; the catch below logs it
                        // and the method returns null.
                        return (data as IGenerateSubClassInterface).GenerateInterface();
                    }
                }
                catch (System.Exception ex)
                {
                    fLogger.ErrorFormat("Exception occured on creating class of sensor {0}. Exception:{1}", pSensor.Id, ex.Message);
                }
            }
            // Reached when neither path produced data.
            return null;
        }

        #endregion //Static Methods

        #endregion //Methods
    }
    #endregion //CodeGenerator Class
}
