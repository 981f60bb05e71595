/*
 * Builds the property definitions for a generated SNMP sensor data class out of a result string.
 * Each generated value becomes one property: its name is the prefix plus the value's key, its data
 * type follows the SNMP type name, and its tag holds the MIB description of the OID. The key
 * carries the OID with underscores in place of dots, so every MIB lookup first turns underscores
 * back into dots. Definitions are built on first read and then cached, and DescriptionOf and
 * DisplayNameOf later read the tag and the name back.
 */
namespace Cysaren.ServerSentinel.Sensors.General
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Cysaren.DataModel.CodeGeneration;
    using Cysaren.ExtensionMethods;

    public class ClassSpecifierSnmp : ClassSpecifierBase
    {
        public const string cPropertyNamePrefix = "OID_";

        private readonly string mResult;
        private List<PropDef> mPropertyDefinitionData;

        public ClassSpecifierSnmp(string pTypeName, string pResult)
            : base(pTypeName)
        {
            mResult = pResult;
            BaseType = typeof(SnmpSensorData);
        }

        public override IEnumerable<PropDef> PropertyDefinitionData
        {
            get
            {
                // The list is built once per instance, so mResult is parsed only on the first read
                // and later reads return the same list.
                if (mPropertyDefinitionData == null)
                {
                    mPropertyDefinitionData = GetPropertyDefinitionData(new GeneratedValueList(mResult));
                }

                return mPropertyDefinitionData;
            }
        }

        public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
        {
            PropDef tr;
            var rv = new List<PropDef>();

            foreach (var generatedValue in pValue)
             {
                tr = new PropDef
                {
                    Name = cPropertyNamePrefix + generatedValue.Key
                };

                string type = generatedValue.Type;
                // For example, key "1_3_6_1_2_1_1_3_0" gives the property name
                // "OID_1_3_6_1_2_1_1_3_0" and looks up the OID "1.3.6.1.2.1.1.3.0".
                string oid = generatedValue.Key.Replace('_', '.');
                string desc = MIBAccess.Instance.GetDescriptionByOid(oid);

                tr.Tag = desc;

                tr.Value = generatedValue.Value;

                // Comparisons are ordinal, so the type name must match in exact case, and any type
                // not listed below falls back to string.
                if (type.Equals("DisplayString", StringComparison.Ordinal) ||
                     type.Equals("OctetString", StringComparison.Ordinal))
                {
                    tr.Datatype = typeof(string);
                }
                else if (type.Equals("Timeticks", StringComparison.Ordinal) ||
                    type.Equals("Integer", StringComparison.Ordinal) ||
                    type.Equals("Counter32", StringComparison.Ordinal) ||
                    type.Equals("Counter", StringComparison.Ordinal))
                {
                    // Timeticks, Integer, Counter32 and Counter all map to uint, while Integer32
                    // maps to long.
                    tr.Datatype = typeof(uint);
                }
                else if (type.Equals("Integer32", StringComparison.Ordinal))
                {
                    tr.Datatype = typeof(long);
                }
                else
                {
                    tr.Datatype = typeof(string);
                }

                rv.Add(tr);
            }

            return rv;
        }

        public override string DescriptionOf(PropDef pPropertyDefinition)
        {
            string result = default(string);

            // A null tag or a tag that is not a string gives an empty description.
            if (!(pPropertyDefinition.Tag is string))
            {
                return string.Empty;
            }

            result = pPropertyDefinition.Tag as string;
            return result;
        }

        public override string DisplayNameOf(PropDef pPropertyDefinition)
        {
            bool displayFormat = default(bool);
            string desc = default(string);
            string oid = default(string);


            // Replace removes every occurrence of the prefix in the name, not only the leading
            // one.
            string name = pPropertyDefinition.Name.Replace(cPropertyNamePrefix, string.Empty);
            oid = name.Replace('_', '.');
            desc = MIBAccess.Instance.GetNameByOid(oid);

            if (desc.IsNotNullOrEmpty())
            {
                displayFormat = true;
            }
            else
            {
                displayFormat = false;
            }

            // With a MIB name "sysUpTime" and OID "1.3.6.1.2.1.1.3.0" this gives "sysUpTime
            // (1.3.6.1.2.1.1.3.0)", and without a name it gives the bare OID.
            return displayFormat ? string.Format(CultureInfo.CurrentCulture, "{0} ({1})", desc, oid) : oid;
        }
    }
}
