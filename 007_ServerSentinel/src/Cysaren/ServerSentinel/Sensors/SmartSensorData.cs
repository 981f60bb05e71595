/*
 * Builds sensor data types at run time from a generated result string, and decodes two raw byte
 * buffers into per-attribute values. SmartSensorData keeps its result as UTF-16 bytes.
 * GenerateInterface parses that result into a GeneratedValueList, and
 * ClassSpecifierSmart.CreateClassSpecifier hashes the keys and types into a type name.
 * CodeGenerator then creates an instance of that type, and the specifier's property definitions
 * fill it. Separately, SmartData walks 12-byte records in two parallel buffers and builds one
 * SmartValue per distinct attribute type. It attaches a threshold only when both buffers name the
 * same type at that offset.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    #region usings

	using System;
	using System.Security.Cryptography;
	using System.Runtime.Serialization;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Text;

	using Cysaren.DataModel.CodeGeneration;
	using Cysaren.DataModel.Attributes;
	using Cysaren.DataModel.Utils;
	using Cysaren.ExtensionMethods;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.IO;

    #endregion

	#region SmartSensorDataResources

	/// <summary>
	/// Resource accessor for the SmartSensorData type texts; each property looks up its key on
	/// demand through one lazily created ResourceManager.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class SmartSensorDataResources {

		/// <summary>
		/// Created on the first ResourceManagerInstance read and reused for every later lookup.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// Null until Culture is set; with a null culture, GetString falls back to the current UI
		/// culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal SmartSensorDataResources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManagerInstance {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.SmartSensorDataResources", typeof(SmartSensorDataResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		/// <summary>
		/// GetString returns null when the key is absent from the resources.
		/// </summary>
		internal static string Type_Description {
			get {
				return ResourceManagerInstance.GetString("Type_Description", resourceCulture);
			}
		}

		internal static string Type_DisplayName {
			get {
				return ResourceManagerInstance.GetString("Type_DisplayName", resourceCulture);
			}
		}
	}

	#endregion

    #region ClassSpecifierSmart

    /// <summary>
    /// Describes a generated SmartSensorData subclass: its type name comes from
    /// CreateClassSpecifier and its properties from the stored result string.
    /// </summary>
    public class ClassSpecifierSmart : ClassSpecifierBase
    {
        private readonly string result;
        /// <summary>
        /// Cache for PropertyDefinitionData; null means the result string has not been parsed yet.
        /// </summary>
        private List<PropDef> propertyDefinitions = null;

        public override IEnumerable<PropDef> PropertyDefinitionData
        {
            // Parses the stored result string only on first access; the ?? assignment makes later
            // calls return the cached list instead of reparsing.
            get { return propertyDefinitions ?? (propertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(result))); }
        }

        public ClassSpecifierSmart(string pTypeName, string pResult)
            : base(pTypeName)
        {
            result = pResult;
            // Instances created from this specifier derive from SmartSensorData, which
            // GenerateInterface relies on when it casts the created instance.
            this.BaseType = typeof (SmartSensorData);
        }

        /// <summary>
        /// Copies each generated item's Key, Value and Type into a PropDef in list order; an empty
        /// list gives an empty result.
        /// </summary>
        public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
        {
            var prop_defs = new List<PropDef>();

            foreach (GeneratedValue item in pValue)
            {
                var prop_def = new PropDef();
                prop_def.Name = item.Key;
                prop_def.Value = item.Value;
                prop_def.Type = item.Type;
                prop_defs.Add(prop_def);
            }

            return prop_defs;
        }

        /// <summary>
        /// Looks up the resource key Name + "_Description" in bhe with the current culture, so a
        /// property named Temp reads Temp_Description; DisplayNameOf uses the bare name.
        /// </summary>
        public override string DescriptionOf(PropDef pPropertyDefinition)
        {
            return global::Cysaren.ServerSentinel.Sensors.SmartSensorResources.bhe.GetString(pPropertyDefinition.Name + "_Description", System.Globalization.CultureInfo.CurrentCulture);
        }

        public override string DisplayNameOf(PropDef pPropertyDefinition)
        {
            return global::Cysaren.ServerSentinel.Sensors.SmartSensorResources.bhe.GetString(pPropertyDefinition.Name, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The type name depends only on the sequence of item keys and types, because every value
        /// is replaced by the literal VALUE. Two messages with the same keys and types in the same
        /// order therefore share one type name.
        /// </summary>
        public static ClassSpecifierSmart CreateClassSpecifier(GeneratedValueList pMessage)
        {
            using (SHA256 cpt_alg = SHA256.Create())
            {
                cpt_alg.Initialize();

                var cpt_source = string.Empty;

                foreach (GeneratedValue item in pMessage)
                {
                    // Each item appends Key|Type|VALUE|, so key A with type T gives A|T|VALUE|;
                    // reordering items changes the hash.
                    cpt_source += item.Key + "|" + item.Type + "|VALUE|";
                }

                // ASCIIEncoding turns any non-ASCII character into '?', so keys that differ only
                // in such characters hash alike.
                byte[] cpt_hash = cpt_alg.ComputeHash(new ASCIIEncoding().GetBytes(cpt_source));

                // The capacity is only a hint: bho length plus 1 plus the 32 bytes of a SHA-256
                // hash; the builder grows as needed.
                var typename = new StringBuilder(global::Cysaren.ServerSentinel.Sensors.SmartSensorResources.bho.Length + 1 + (cpt_alg.HashSize >> 3));

                typename.Append(global::Cysaren.ServerSentinel.Sensors.SmartSensorResources.bho);

                foreach (byte cpt_by in cpt_hash)
                {
                    // Each byte is written as lowercase hex without padding, so 0x0A gives a and
                    // 0xFF gives ff.
                    typename.Append(string.Format(CultureInfo.CurrentCulture, "{0:x}", cpt_by));
                }

                var cpt_tmp = new ClassSpecifierSmart(typename.ToString(), pMessage.ToString());

                return cpt_tmp;
            }
        }
    }

    #endregion

	#region SmartSensorData

	/// <summary>
	/// Sensor data whose visible properties come from a generated subclass; the raw result is
	/// serialized as bytes and expanded by GenerateInterface.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class SmartSensorData : SensorData, IGenerateSubClassInterface
	{
		private string codeGeneratorSpecification;
		private byte[] resultBytes;

		[DataMember, VisibilityAttribute(Visibility.None), Browsable(false)]
		public virtual string CodeGeneratorSpecification
		{
            get { return codeGeneratorSpecification; }
            // The stored value is passed through Truncate(1024) before assignment.
            set { codeGeneratorSpecification = value.Truncate(1024); }
		}

		[DataMember, VisibilityAttribute(Visibility.None), Browsable(false)]
		public virtual byte[] ResultBytes
		{
            get { return resultBytes; }
            set { resultBytes = value; }
		}

		[VisibilityAttribute(Visibility.None), Browsable(false), ReadOnly(true), ImportantProperty()]
		public virtual string Result
		{
            // Result is a UTF-16 view over ResultBytes: null bytes read as null, and assigning
            // null makes Encoding.GetBytes throw.
            get { return ResultBytes == null ? null : Encoding.Unicode.GetString(ResultBytes); }
            set { ResultBytes = Encoding.Unicode.GetBytes(value); }
		}

        public virtual SensorData GenerateInterface()
        {
            return GenerateInterface(Result);
        }

        /// <summary>
        /// Returns this unchanged for a null or empty result. Otherwise it builds a specifier from
        /// the parsed result and creates an instance of the generated type for the same DataOrigin.
        /// It then shallow-copies the SensorData members and applies the parsed property values
        /// last.
        /// </summary>
        public virtual SensorData GenerateInterface(string pResult)
        {
            if (string.IsNullOrEmpty(pResult))
                return this;

            ClassSpecifierSmart smart = ClassSpecifierSmart.CreateClassSpecifier(new GeneratedValueList(pResult));
            SmartSensorData tmp = CodeGenerator.Instance.CreateSensorDataInstance(smart, this.DataOrigin) as SmartSensorData;

            DataOperation.ShallowCopyObject<SensorData>(this, tmp);
            smart.ApplyData(tmp, smart.PropertyDefinitionData);

            return tmp;
        }
	}

	#endregion

	#region SmartData

    /// <summary>
    /// Decodes parallel attribute and threshold buffers into at most one SmartValue per attribute
    /// type.
    /// </summary>
    public class SmartData
    {
        private readonly Dictionary<SmartAttributeType, SmartValue> values;

        public SmartData(byte[] pFailurePredictData, byte[] pThresholdData)
        {
            values = new Dictionary<SmartAttributeType, SmartValue>();
            SmartAttribute current = new SmartAttribute();
            SmartThreshold threshold = new SmartThreshold();

            // Records start at offset 2 and are 12 bytes long, read while the offset stays below
            // 360. Offsets 2, 14, …, 350 give at most 30 records; i advances inside ReadStructure.
            for (int i = 2; i < 360 && i < pFailurePredictData.Length; )
            {
                // The threshold record is read at the same offset as the attribute record, pairing
                // slot n of both buffers.
                int thresholdOffset = i;

                current = SmartData.ReadStructure<SmartAttribute>(pFailurePredictData, ref i, 12);
                threshold = SmartData.ReadStructure<SmartThreshold>(pThresholdData, ref thresholdOffset, 12);

                // Skips empty slots, the two ignored types and repeats, so the first record of a
                // type wins.
                if (current.AttributeType != SmartAttributeType.Invalid && // no data
                    current.AttributeType != SmartAttributeType.AttributeToIgnoreS254 &&
                    current.AttributeType != SmartAttributeType.AttributeToIgnoreS255 &&
                    !values.ContainsKey(current.AttributeType))
                {
                    // A threshold is attached only when the threshold slot names the same
                    // attribute type; otherwise the value gets threshold -1.
                    if (current.AttributeType == threshold.AttributeType)
                        values.Add(current.AttributeType, new SmartValue(current.AttributeType, current.Value, current.Worst, threshold.Value));
                    else
                        values.Add(current.AttributeType, new SmartValue(current.AttributeType, current.Value, current.Worst));
                }
            }
        }

        public IEnumerable<SmartValue> Attributes { get { return values.Values; } }

        /// <summary>
        /// Copies pLength bytes from pOffset into unmanaged memory and advances pOffset by pLength
        /// before marshaling. It frees the memory in finally even when copying or marshaling
        /// throws; Marshal.Copy throws if fewer than pLength bytes remain.
        /// </summary>
        private static T0 ReadStructure<T0>(byte[] pBuffer, ref int pOffset, int pLength)
        {
            IntPtr buffer = IntPtr.Zero;
            T0 value = default(T0);
            
            try
            {
                buffer = Marshal.AllocHGlobal(pLength);
                Marshal.Copy(pBuffer, pOffset, buffer, pLength);
                pOffset += pLength;
                value = (T0)Marshal.PtrToStructure(buffer, typeof(T0));
            }
            finally
            {
                if (IntPtr.Zero != buffer)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }

            return value;
        }
    }

	#endregion

    #region SmartValue

    /// <summary>
    /// Immutable snapshot of one attribute's current value, worst value and threshold, with -1
    /// standing for an absent threshold.
    /// </summary>
    public class SmartValue
    {
        private readonly SmartAttributeType attributeType;
        private readonly Int32 threshold;
        private readonly Int32 value;
        private readonly Int32 worst;

        public SmartAttributeType AttributeType { get { return attributeType; } }

        public Int32 Threshold { get { return threshold; } }

        public Int32 Value { get { return value; } }

        public Int32 Worst { get { return worst; } }

        public SmartValue(SmartAttributeType pAttributeType, byte pCurrentValue, byte pWorstValue, Nullable<byte> pThreshold)
        {
            this.attributeType = pAttributeType;

            // A byte always formats to a number from 0 to 255 and parses back, so value and worst
            // end up in that range.
            if (Int32.TryParse(pCurrentValue.ToString(CultureInfo.InvariantCulture), out int current))
                this.value = current;
            else
                this.value = -1;

            if (Int32.TryParse(pWorstValue.ToString(CultureInfo.InvariantCulture), out int worstValue))
                this.worst = worstValue;
            else
                this.worst = -1;

            // Threshold becomes -1 when none was given, as with the three-argument constructor.
            if (pThreshold.HasValue && Int32.TryParse(pThreshold.ToString(), out int thresholdValue))
                this.threshold = thresholdValue;
            else
                this.threshold = -1;
        }

        public SmartValue(SmartAttributeType pAttributeType, byte pCurrentValue, byte pWorstValue) : this(pAttributeType, pCurrentValue, pWorstValue, null)
        {
        }
    }

    #endregion
}
