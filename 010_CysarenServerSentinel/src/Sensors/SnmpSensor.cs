/*
 * SNMP results arrive as strings and are turned into runtime-generated SensorData subclasses whose
 * shape depends on the keys and types in the result. SnmpSensor hashes the result's key and type
 * pairs into a class name, asks CodeGenerator for an instance of that class and fills it through
 * ClassSpecifierSnmp.ApplyData. Its SensorData getter swaps a plain SnmpSensorData that holds a
 * Result for the generated subclass under SensorDataLock, and persisted data is converted the same
 * way when reloaded. SnmpSensorData keeps the result as UTF-16 bytes and offers GenerateInterface
 * overloads that build the generated instance from its own Result, from a string, or from a value
 * list plus another SensorData.
 */
using Briderix.Snmp;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors.General;
using NHibernate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.Sensors
{
    [NHibernate.Mapping.Attributes.JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "Sensor_Id")]
    [Visibility(Visibility.None)]
    [System.Runtime.Serialization.DataContract]
    public abstract class SnmpSensor : Sensor, IPerformCheckToCreateData, IUseCodeGeneration
    {
        /// <summary>
        /// Holds the first result string recorded by StartClassSpecifikation and is the input of
        /// ClassSpecifier; the setter passes values through Truncate(1024), matching the mapped
        /// column length.
        /// </summary>
        private string classSpecification;
        [NHibernate.Mapping.Attributes.Property(Length = 1024)]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [System.Runtime.Serialization.DataMember]
        public virtual string ClassSpecification
        {
            get { return classSpecification; }
            set { classSpecification = value.Truncate(1024); }
        }

        private bool supressPropertyChangedEvents;
        public virtual bool SupressPropertyChangedEvents { 
            get { return supressPropertyChangedEvents; }
            set { supressPropertyChangedEvents = value; }
        }

        /// <summary>
        /// Starts as true for every new instance; nothing in this class changes it.
        /// </summary>
        private bool initialStartup = true;
        [XmlIgnore]
        public virtual bool InitialStartup
        {
            get { return initialStartup; }
            set { initialStartup = value; }
        }

        /// <summary>
        /// An explicit cast, so it throws InvalidCastException when SensorData holds some other
        /// SensorData type; null passes through as null.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual SnmpSensorData SnmpSensorData { get { return (SnmpSensorData) this.SensorData; } }

        [XmlIgnore]
        public override SensorData SensorData
        {
            get
            {
                // The getter may replace base.SensorData, so the check and the swap must happen
                // under the same lock to keep two readers from generating twice.
                lock (SensorDataLock)
                {
                    // Nothing to generate from: data that is not SnmpSensorData, or has no Result,
                    // is returned unchanged.
                    if (!(base.SensorData is SnmpSensorData) || ((SnmpSensorData)base.SensorData).Result == null) return base.SensorData;
                    // Already a generated subclass, so it was converted on an earlier read and is
                    // returned as is.
                    if (((SnmpSensorData)base.SensorData).GetType().IsSubclassOf(typeof(SnmpSensorData))) return (SnmpSensorData)base.SensorData;
                    SnmpSensorData snmpSensorData = ((SnmpSensorData)base.SensorData).GenerateInterface() as SnmpSensorData;
                    // If generation does not yield an SnmpSensorData the stored plain instance is
                    // kept and returned.
                    if (snmpSensorData == null) return base.SensorData;
                    // Storing the generated instance means later reads stop at the subclass check
                    // above instead of regenerating.
                    base.SensorData = snmpSensorData;
                    return snmpSensorData;
                }
            }
            set { base.SensorData = value; }
        }

        /// <summary>
        /// A null specifier gives a plain SnmpSensorData; otherwise CodeGenerator builds the class
        /// named by the hash of the stored ClassSpecification.
        /// </summary>
        public override SensorData CreateSensorData()
        {
            IClassSpecifier classSpecifier = ClassSpecifier;
            if (classSpecifier == null) return new SnmpSensorData();
            return CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this);
        }

        /// <summary>
        /// pSensorDataType is ignored and the base query always uses SnmpSensorData; each row is
        /// then converted with GenerateInterface, dropping rows that are not SnmpSensorData or
        /// whose conversion does not give one.
        /// </summary>
        protected override List<SensorData> GetLastPersistedSensorData(ISession pSession, int pNumber, Type pSensorDataType)
        {
            List<SensorData> allSensorData = base.GetLastPersistedSensorData(pSession, pNumber, typeof(SnmpSensorData));
            if (allSensorData.Count <= 0) return allSensorData;
            List<SensorData> result = new List<SensorData>();
            foreach (SensorData sensorData in allSensorData)
            {
                SnmpSensorData snmpSensorData = sensorData as SnmpSensorData;
                if (snmpSensorData == null) continue;
                SnmpSensorData snmpSensorDataGeneratedyInterface = snmpSensorData.GenerateInterface() as SnmpSensorData;
                if (snmpSensorDataGeneratedyInterface == null) continue;
                result.Add(snmpSensorDataGeneratedyInterface);
            }
            return result;
        }

        /// <summary>
        /// Only the first non-empty result fixes ClassSpecification, but the returned data is
        /// always shaped by pResult itself, so a later result with different keys gets its own
        /// generated class.
        /// </summary>
        public virtual SnmpSensorData StartClassSpecifikation(string pResult)
        {
            SnmpSensorData sensorData;
            if (String.IsNullOrEmpty(ClassSpecification))
            {
                ClassSpecification = pResult;
            }
            Cysaren.ServerSentinel.Sensors.General.ClassSpecifierSnmp classSpecifierSnmp = CreateClassSpecifier(new GeneratedValueList(pResult));
            if (classSpecifierSnmp == null)
            {
                sensorData = CreateSensorData() as SnmpSensorData;
            }
            else
            {
                sensorData = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierSnmp, this) as SnmpSensorData;
                classSpecifierSnmp.ApplyData(sensorData, classSpecifierSnmp.PropertyDefinitionData);
            }
            // Set last so the instance carries the raw string; the Result setter ignores null,
            // leaving ResultBytes as it was.
            sensorData.Result = pResult;
            return sensorData;
        }

        /// <summary>
        /// Builds a name from the list's keys and types only, as "key:type;" joined in list order;
        /// two results with the same keys and types in the same order map to the same class
        /// whatever their values, while reordering the same pairs gives a different name.
        /// </summary>
        public static ClassSpecifierSnmp CreateClassSpecifier(GeneratedValueList pMessage)
        {
            using (SHA256 sha256 = System.Security.Cryptography.SHA256.Create())
            {
                sha256.Initialize();
                String keyList = String.Empty;
                foreach (GeneratedValue pair in pMessage)
                    keyList += pair.Key + ":" + pair.Type + ";";
                byte[] hash = sha256.ComputeHash(new ASCIIEncoding().GetBytes(keyList));
                // SHA-256 has HashSize 256, so 256 >> 3 gives 32 bytes; the sum is only the
                // starting capacity, and the builder grows if the formatted bytes need more
                // characters.
                StringBuilder sb = new StringBuilder(Properties.Resources.StringResource23.Length + 1 + (sha256.HashSize >> 3));
                sb.Append(Properties.Resources.StringResource23);
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, StringLookup.anh(19177), hash[i]));
                }
                // The second argument is the list's own string form, from which the specifier's
                // data is applied later.
                return new ClassSpecifierSnmp(sb.ToString(), pMessage.ToString());
            }
        }

        /// <summary>
        /// A new specifier is built on every read; an empty ClassSpecification hashes an empty key
        /// list.
        /// </summary>
        public virtual IClassSpecifier ClassSpecifier
        {
            get
            {
                GeneratedValueList generatedValueList = new GeneratedValueList();
                if (!string.IsNullOrEmpty(ClassSpecification)) generatedValueList = new GeneratedValueList(ClassSpecification);
                return CreateClassSpecifier(generatedValueList);
            }
        }
    }

    [System.Runtime.Serialization.DataContract]
    public class SnmpSensorData : SensorData, IGenerateSubClassInterface, IMergeGenerator
    {
        private static readonly Jam.Diagnostics.Logging.ILog log = Jam.Diagnostics.Logging.LogManager.GetLogger(typeof(SnmpSensorData));

        private string codeGeneratorSpecification;
        [System.Runtime.Serialization.DataMember]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        public virtual string CodeGeneratorSpecification
        {
            get { return codeGeneratorSpecification; }
            set { codeGeneratorSpecification = value.Truncate(1024); }
        }

        /// <summary>
        /// A view over ResultBytes using UTF-16 (Encoding.Unicode), so the bytes are what is stored
        /// and the string is rebuilt on each read; null cannot clear it because the setter returns
        /// early.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Browsable(false)]
        [ReadOnly(true)]
        [Visibility(Visibility.None)]
        [ImportantProperty]
        public virtual string Result
        {
            get
            {
                byte[] resultBytes = ResultBytes;
                if (resultBytes == null) return null;
                return Encoding.Unicode.GetString(resultBytes);
            }
            set
            {
                if (value == null) return;
                ResultBytes = Encoding.Unicode.GetBytes(value);
            }
        }

        private byte[] resultBytes;
        [System.Runtime.Serialization.DataMember]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        public virtual byte[] ResultBytes
        {
            get { return resultBytes; }
            set { resultBytes = value; }
        }

        /// <summary>
        /// Deletes every OID reference found for this Id through the given session, then logs the
        /// message and rethrows so the caller still sees the failure.
        /// </summary>
        public virtual void DeleteEntries(ISession pSession)
        {
            try
            {
                foreach (SnmpSensor_OIDReference oIDReference in OIDReferenceAccess.GetAllOIDForSensorData(this.Id))
                {
                    pSession.Delete(oIDReference);
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat(StringLookup.anh(19171), e.Message);
                throw;
            }
        }

        /// <summary>
        /// Same deletion for a stateless session, with the same log-and-rethrow handling.
        /// </summary>
        public virtual void DeleteEntries(IStatelessSession pSession)
        {
            try
            {
                foreach (SnmpSensor_OIDReference oIDReference in OIDReferenceAccess.GetAllOIDForSensorData(this.Id))
                {
                    pSession.Delete(oIDReference);
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat(StringLookup.anh(19171), e.Message);
                throw;
            }
        }

        /// <summary>
        /// Generates an instance of the class specified by the class specification stored in sensor data and applies result to it.
        /// </summary>
        /// <returns>Instance of the class specified by the class specification stored in sensor data that represents the result stored in sensor data.</returns>
        public virtual SensorData GenerateInterface()
        {
            return GenerateInterface(Result);
        }

        /// <summary>
        /// Generates an instance of the class specified by the class specification stored in sensor data and applies pResult to it.
        /// </summary>
        /// <param name="pResult">String representation of a result.</param>
        /// <returns>Instance of the class specified by the class specification stored in sensor data that represents the given pResult.</returns>
        public virtual SensorData GenerateInterface(String pResult)
        {
            // A null or empty string yields this instance instead of a generated one.
            if (string.IsNullOrEmpty(pResult)) return this;
            ClassSpecifierSnmp classSpecifierSnmp = SnmpSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
            SnmpSensorData snmpSensorData;
            // DataOrigin is passed where SnmpSensor passes itself, so the new instance is tied to
            // the same origin.
            snmpSensorData = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierSnmp, DataOrigin) as SnmpSensorData;
            // The copy runs before ApplyData, so values parsed from pResult are written after the
            // copied SensorData state and are not overwritten by it.
            Cysaren.DataModel.Utils.DataOperation.ShallowCopyObject<SensorData>(this, snmpSensorData);
            classSpecifierSnmp.ApplyData(snmpSensorData, classSpecifierSnmp.PropertyDefinitionData);
            return snmpSensorData;
        }

        /// <summary>
        /// Generates an instance of the class specified by the class specification stored in sensor data and applies result to it.
        /// </summary>
        /// <returns>Instance of the class specified by the class specification stored in sensor data that represents the result stored in sensor data.</returns>
        public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
        {
            // A null list returns this instance unchanged.
            if (pResult == null) return this;
            Cysaren.ServerSentinel.Sensors.General.ClassSpecifierSnmp classSpecifierSnmp = SnmpSensor.CreateClassSpecifier(pResult);
            SnmpSensorData snmpSensorData = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierSnmp, DataOrigin) as SnmpSensorData;
            // Property data is taken straight from pResult instead of from the specifier built
            // above.
            classSpecifierSnmp.ApplyData(snmpSensorData, Cysaren.ServerSentinel.Sensors.General.ClassSpecifierSnmp.GetPropertyDefinitionData(pResult));
            // Copies every public property of pSensorData that has a writable property of the same
            // name on the new instance; because this runs after ApplyData, copied values replace
            // applied ones wherever names match.
            System.Reflection.PropertyInfo[] properties = pSensorData.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                System.Reflection.PropertyInfo info = properties[i];
                try
                {
                    object value = info.GetValue(pSensorData, null);
                    System.Reflection.PropertyInfo newType = snmpSensorData.GetType().GetProperty(info.Name);
                    if (newType != null)
                        if (newType.CanWrite)
                            newType.SetValue(snmpSensorData, value, null);
                }
                catch (System.Reflection.TargetInvocationException) { }
                catch (System.NotImplementedException) { }
            }

            return snmpSensorData;
        }

        public virtual bool KeyEquals(String pValueA, String pValueB)
        {
            // Both strings are parsed into GeneratedValue and compared with GeneratedValue.Equals,
            // so equality follows that type's rules, not plain string comparison.
            return GeneratedValue.Equals(new GeneratedValue(pValueA), new GeneratedValue(pValueB));
        }

        /// <summary>
        /// Works from pID, not this.Id, and rebuilds only keys and types from stored OID
        /// references; the list carries no values, which is enough for CreateClassSpecifier to
        /// derive the class name.
        /// </summary>
        public virtual GeneratedValueList ResultList(long pID)
        {
            GeneratedValueList list = new GeneratedValueList();
            foreach (SnmpSensor_OIDReference oid in OIDReferenceAccess.GetAllOIDForSensorData(pID))
            {
                GeneratedValue gv = new GeneratedValue();
                gv.Key = oid.ObjectIdentifier;
                gv.Type = oid.ObjectType;
                list.Add(gv);
            }
            return list;
        }
    }
}
