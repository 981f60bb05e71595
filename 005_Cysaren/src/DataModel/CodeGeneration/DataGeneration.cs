/*
 * Holds the string-encoded values of generated classes and the property definitions those classes
 * are built from. GeneratedValue is a key, value and type triple; it writes itself as one string
 * joined by its separator and reads such a string back through AssignValue. GeneratedValueList
 * keeps these triples keyed by Key and joins their strings with a second separator. Its string
 * constructor splits that text back into values, so ToString output can rebuild a list. PropDef
 * describes one property by name and type name, with its runtime value and tag kept out of XML
 * serialization.
 */
namespace Cysaren.DataModel.CodeGeneration
{
    using System.Collections.Generic;

    #region Value Classes

    #region GeneratedValueList Class

    public sealed class GeneratedValueList
    {
        #region Constants

        /// <summary>
        /// Differs from GeneratedValue.cSeparator, so whole values and the fields inside them can
        /// be split apart at two levels.
        /// </summary>
        public const string cSeparator = @"|NEWVALUE|";

        #endregion //Constants

        #region Dictionary<string, GeneratedValue> DictValues

        /// <summary>
        /// Created on first access as well as in the parameterless constructor, so the string
        /// constructor, which skips that assignment, still gets a dictionary.
        /// </summary>
        private Dictionary<string, GeneratedValue> DictValues
        {
            get
            {
                if (maDictValues == null)
                {
                    maDictValues = new Dictionary<string, GeneratedValue>();
                }
                return maDictValues;
            }
        }

        private Dictionary<string, GeneratedValue> maDictValues;

        #endregion //Dictionary<string, GeneratedValue> DictValues

        #region Public | Count

        /// <summary>
        /// Reads DictValues, which creates the dictionary when the string constructor found no
        /// values.
        /// </summary>
        public int Count { get { return DictValues.Count; } }

        #endregion //Public | Count

        #region IEnumerator<GeneratedValue> GetEnumerator()

        /// <summary>
        /// Yields values in dictionary order, which ToString and AddRange follow as well.
        /// </summary>
        public IEnumerator<GeneratedValue> GetEnumerator()
        {
            foreach (GeneratedValue value in DictValues.Values)
                yield return value;
        }

        #endregion //IEnumerator<GeneratedValue> GetEnumerator()

        #region ToString()

        public string ToString()
        {
            string result = string.Empty;

            if (DictValues != null)
            {
                result = "";
                // Example: values whose strings are A and B build A|NEWVALUE|B|NEWVALUE|, and the
                // trailing separator is cut off to leave A|NEWVALUE|B; an empty list gives the
                // empty string because nothing is appended.
                foreach (GeneratedValue value in DictValues.Values)
                    result += value.ToString() + cSeparator;

                if (result.EndsWith(cSeparator, System.StringComparison.OrdinalIgnoreCase))
                    result = result.Substring(0, result.Length - cSeparator.Length);
            }
            return result;
        }

        #endregion //ToString()

        #region Methods

        public void Add(GeneratedValue pNewItem)
        {
            // Keys are normalised by turning underscores into dots, so cpu_load and cpu.load count
            // as the same entry; a later duplicate is ignored and the first value is kept.
            if (this.DictValues.ContainsKey(pNewItem.Key.Replace('_', '.')))
                return;

            this.DictValues.Add(pNewItem.Key.Replace('_', '.'), pNewItem);
        }

        public void AddRange(GeneratedValueList pList)
        {
            foreach (GeneratedValue obj in pList)
                this.Add(obj);
        }

        #endregion //Methods

        #region Constructor

        public GeneratedValueList()
        {
            this.maDictValues = new Dictionary<string, GeneratedValue>();
        }

        public GeneratedValueList(string pValue)
        {
            GeneratedValue xItem = null;
            Jam.Utils.StringCollectionEx list = new Jam.Utils.StringCollectionEx(pValue, new string[] { cSeparator });
            foreach (string valueString in list)
            {
                xItem = new GeneratedValue();
                xItem.AssignValue(valueString);
                // Keys read here are stored without the underscore replacement that Add applies,
                // and Dictionary.Add throws ArgumentException when the text holds two values with
                // the same key.
                this.DictValues.Add(xItem.Key, xItem);
            }
        }

        #endregion //Constructor
    }
    #endregion //GeneratedValueList Class

    #region GeneratedValue Class

    public sealed class GeneratedValue : IGenerateValues
    {
        #region Constants

        public const string cSeparator = @"|VALUE|";

        #endregion //Constants

        #region Property

        #region string Key

        public string Key
        {
            get
            {
                return msKey;
            }
            set
            {
                this.msKey = value;
            }
        }

        private string msKey;

        #endregion //string Key

        #region string Value

        public string Value
        {
            get
            {
                return msValue;
            }
            set
            {
                this.msValue = value;
            }
        }

        private string msValue;

        #endregion //string Value

        #region string Type

        public string Type
        {
            get
            {
                return msType;
            }
            set
            {
                this.msType = value;
            }
        }

        private string msType;

        #endregion //string Type
        #endregion //Property

        #region Method

        #region ToString()

        public string ToString()
        {
            Jam.Utils.StringCollectionEx list = new Jam.Utils.StringCollectionEx();
            list.TextStringSplitOptions = System.StringSplitOptions.None;
            list.Add(this.Key);
            list.Add(this.Value);
            list.Add(this.Type);
            // Fields are written in the fixed order Key, Value, Type that AssignValue reads back;
            // for example Key cpu, Value 5 and Type System.Int32 give
            // cpu|VALUE|5|VALUE|System.Int32.
            return list.ToString(cSeparator);
        }

        #endregion //ToString()

        #region Static

        /// <summary>
        /// Only Key is compared, using the ordinal, case-sensitive string comparison; Value and
        /// Type are ignored.
        /// </summary>
        public static bool Equals(GeneratedValue pValueA, GeneratedValue pValueB)
        {
            if (pValueA.Key.Equals(pValueB.Key))
            {
                return true;
            }
            return false;
        }

        #endregion //Static
        #endregion //Method

        #region Constructor

        public GeneratedValue()
        {
            // Every field starts as an empty string, so a value built from text with fewer than
            // three fields keeps empty strings for the missing ones.
            this.Key = string.Empty;
            this.Value = string.Empty;
            this.Type = string.Empty;
        }

        public GeneratedValue(string pOID, string pValue, string pType)
            : this()
        {
            this.Key = pOID;
            this.Value = pValue;
            this.Type = pType;
        }

        public void AssignValue(string pValue)
        {
            // StringSplitOptions.None keeps empty fields, so an empty Value between two separators
            // still leaves Type in the third position.
            Jam.Utils.StringCollectionEx list2 = new Jam.Utils.StringCollectionEx(pValue, new string[] { cSeparator }, System.StringSplitOptions.None);
            try
            {
                // Each field is assigned only when present: k|VALUE|v sets Key and Value and
                // leaves Type unchanged, and any exception while reading is swallowed, keeping
                // what was assigned so far.
                int iCount = list2.Count;
                if (iCount >= 1)
                {
                    string sKey = list2[0];
                    this.Key = sKey;
                }
                if (list2.Count >= 2)
                {
                    string iValue = list2[1];
                    this.Value = iValue;
                }
                if (list2.Count >= 3)
                {
                    string iType = list2[2];
                    this.Type = iType;
                }
            }
            catch (System.Exception)
            {
            }
        }

        public GeneratedValue(string pValue)
            : this()
        {
            this.AssignValue(pValue);
        }

        #endregion //Constructor
    }
    #endregion //GeneratedValue Class

    #endregion //Value Classes

    #region PropDef Class

    public sealed class PropDef
    {
        #region Properties

        #region string Name

        public string Name
        {
            get
            {
                return msName;
            }
            set
            {
                // The stored name is the result of ClassSpecifierBase.CleanupTypeString, so
                // reading Name can give a different string than was set; CodeGenerator looks up
                // generated properties by this stored name.
                this.msName = ClassSpecifierBase.CleanupTypeString(value);
            }
        }

        private string msName;

        #endregion //string Name

        #region string Type

        public string Type
        {
            get
            {
                return msType;
            }
            set
            {
                this.msType = value;
            }
        }

        private string msType;

        #endregion //string Type

        #region System.Type Datatype

        /// <summary>
        /// Datatype, Value and Tag are marked XmlIgnore, which leaves Name and Type as the
        /// serialized state; Datatype is always derived from Type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Type Datatype
        {
            get
            {
                // An empty Type means object; otherwise Type.GetType resolves the name and returns
                // null when the type cannot be found.
                return (string.IsNullOrEmpty(Type) ? typeof(object) : System.Type.GetType(Type));
            }
            set
            {
                // Stores FullName without an assembly name, which Type.GetType resolves only for
                // types in the calling assembly or mscorlib.
                Type = value.FullName;
            }
        }

        #endregion //System.Type Datatype

        #region object Value

        [System.Xml.Serialization.XmlIgnore]
        public object Value
        {
            get
            {
                return moValue;
            }
            // Holds any object as given; nothing checks it against Datatype.
            set
            {
                this.moValue = value;
            }
        }

        private object moValue;

        #endregion //object Value

        #region object Tag

        [System.Xml.Serialization.XmlIgnore]
        public object Tag
        {
            get
            {
                return moTag;
            }
            set
            {
                this.moTag = value;
            }
        }

        private object moTag;

        #endregion //object Tag
        #endregion //Properties
    }
    #endregion //PropDef Class
}
