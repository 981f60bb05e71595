using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// Provides the creation of SensorDataItem's for the controller.
    /// </summary>
    public class SensorDataItemFactory : IDisposable
    {
        /// <summary>
        /// Typeinformation of the underlying SensorData class.
        /// </summary>
        private readonly Type mSensorDataType;

        /// <summary>
        /// Names of the properties of the SensorData type that should be visible in the corresponding ListView.
        /// </summary>
        private string[] mPropertyNames;

        /// <summary>
        /// Dictionary of all created factories.
        /// </summary>
        private static Dictionary<Type, SensorDataItemFactory> mFactories;

        /// <summary>
        /// Alignment of the columns of the ListView.
        /// </summary>
        private HorizontalAlignment[] mColumnAlignments = new HorizontalAlignment[0];

        /// <summary>
        /// All available properties of the SensorData type.
        /// </summary>
        private List<PropertyInfo> mPropertyList = new List<PropertyInfo>();

        /// <summary>
        /// All available and visible properties of the SensorData type.
        /// </summary>
        private List<PropertyInfo> mPropertyListVisible = new List<PropertyInfo>();

        /// <summary>
        /// All available and visible properties of the SensorData type used in the condition combo.
        /// </summary>
        private List<PropertyInfo> mPropertyListVisibleCondition = new List<PropertyInfo>();

        /// <summary>
        /// All properties that are of numeric type.
        /// </summary>
        private List<PropertyInfo> mPropertyListNumeric = new List<PropertyInfo>();

        /// <summary>
        /// The ListView of the corresponding SensorData type.
        /// </summary>
        private SentinelListViewColumn mListView;

        private bool mIgnoreNullValues = true;

        /// <summary>
        /// Only listed properties are added to the new item.
        /// </summary>
        protected SensorDataItemFactory(Type pSensorDataType)
        {
            if (pSensorDataType != null)
            {
                // The type is checked before it is stored, so the property lists are only ever
                // built from SensorData types.
                if (!typeof(SensorData).IsAssignableFrom(pSensorDataType))
                {
                    throw new ArgumentException(
                        string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            "{0} should be derived from SensorData.", pSensorDataType), "pSensorDataType");
                }

                mSensorDataType = pSensorDataType;

                // This needs mSensorDataType set first, because UpdatePropertyList reads it
                // through SensorDataType.
                this.UpdatePropertyList();
            }
            else
                throw new ArgumentNullException("pSensorDataType",
                    "The value should not be null.");
        }

        /// <summary>
        /// Creates the sensor data notification template.
        /// </summary>
        public string CreateSensorDataNotificationTemplate(SensorData pData)
        {
            // The result is a template, not filled text: each line holds a {PropertyName}
            // placeholder that a later step replaces with the value.
            var vResult = new StringBuilder();

            string vResultEntry = Resources.jcr;
            vResult.Append(string.Format(
                System.Globalization.CultureInfo.CurrentCulture, "{0}:", vResultEntry) +
                Environment.NewLine);

            // Length counts mPropertyNames, which UpdateColumnNames builds from
            // PropertyListVisible in the same order, so i is always a valid index into that list.
            for (int i = 0; i < this.Length; i++)
            {
                PropertyInfo vProperty = this.PropertyListVisible[i];

                bool vIsNull = false;

                // With a null pData nothing is treated as null, so the template lists every
                // visible property.
                if (IgnoreNullValues == true)
                {
                    if (pData != null)
                    {
                        vIsNull = vProperty.GetValue(pData, null) == null;
                    }
                }

                if (vIsNull == false)
                {
                    // The doubled braces print literal braces. For example, display name "CPU
                    // load" and property CpuLoad give "CPU load: {CpuLoad}".
                    vResult.Append(string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, "{0}: {{{1}}}",
                        vProperty.GetDisplayName(), vProperty.Name));
                    vResult.Append(Environment.NewLine);
                }
            }

            return vResult.ToString();
        }

        /// <summary>
        /// Which properties of the SensorData type and its derivatives are visible in the ListView?
        /// </summary>
        public List<PropertyInfo> PropertyList
        {
            get { return mPropertyList; }
        }

        /// <summary>
        /// Which properties of the SensorData type and its derivatives are visible with the associated Attributes in the ListView?
        /// </summary>
        public List<PropertyInfo> PropertyListVisible
        {
            get { return mPropertyListVisible; }
        }

        /// <summary>
        /// Which properties of the SensorData type and its derivatives are visible with the associated Attributes in the ListView?
        /// </summary>
        public List<PropertyInfo> PropertyListVisibleCondition
        {
            get { return mPropertyListVisibleCondition; }
        }

        /// <summary>
        /// Which properties of the SensorData type and its derivatives are of type double (hence they are numeric)?
        /// </summary>
        public List<PropertyInfo> PropertyListNumeric
        {
            get { return mPropertyListNumeric; }
        }

        /// <summary>
        /// Determines wthere to ignore null values when formatting the template string.
        /// </summary>
        [DefaultValue(true)]
        public bool IgnoreNullValues
        {
            get { return mIgnoreNullValues; }
            set { mIgnoreNullValues = value; }
        }

        /// <summary>
        /// Gives a List of Names that are always visible in the ListView.
        /// </summary>
        public List<string> AlwaysVisibleLocalizedNames
        {
            get
            {
                string vName;

                List<string> vResult = new List<string>();
                foreach (PropertyInfo vProperty in this.PropertyListVisibleCondition)
                {
                    VisibilityAttribute vAttribute = vProperty.GetCustomAttribute<VisibilityAttribute>();
                    if (vAttribute != null && vAttribute.Visibility == Visibility.ListViewOnly)
                        continue;

                    // A null or empty display name falls back to the property name, so no entry is
                    // blank.
                    vName = vProperty.GetDisplayName();
                    if (string.IsNullOrEmpty(vName))
                        vName = vProperty.Name;

                    vResult.Add(vName);
                }

                return vResult;
            }
        }

        /// <summary>
        /// Gives a List of Properties that are always visible in the ListView.
        /// </summary>
        public List<string> ConditionVisiblePropertyNames
        {
            get
            {
                List<string> vResult = new List<string>();
                // This getter, AlwaysVisibleLocalizedNames and
                // ConditionVisibleLocalizedDescription use the same list and the same filter.
                // Their results line up by index, so a display name maps back to its property
                // name.
                foreach (PropertyInfo vProperty in this.PropertyListVisibleCondition)
                {
                    VisibilityAttribute vAttribute = vProperty.GetCustomAttribute<VisibilityAttribute>();
                    if (vAttribute != null)
                    {
                        if (vAttribute.Visibility == Visibility.ListViewOnly)
                            continue;

                        vResult.Add(vProperty.Name);
                    }
                    else
                    {
                        vResult.Add(vProperty.Name);
                    }
                }

                return vResult;
            }
        }

        /// <summary>
        /// Gives a List of Localized Descriptions that are always visible in the ListView.
        /// </summary>
        public List<string> ConditionVisibleLocalizedDescription
        {
            get
            {
                string vName;

                List<string> vResult = new List<string>();
                foreach (PropertyInfo vProperty in this.PropertyListVisibleCondition)
                {
                    VisibilityAttribute vAttribute = vProperty.GetCustomAttribute<VisibilityAttribute>();

                    if (vAttribute != null && vAttribute.Visibility == Visibility.ListViewOnly)
                        continue;

                    vName = vProperty.GetDescription();
                    // Only null falls back here. An empty description is added as an empty entry.
                    if (vName != null)
                        vResult.Add(vName);
                    else
                        vResult.Add(vProperty.Name);
                }

                return vResult;
            }
        }

        #region singleton methods

        /// <summary>
        /// Creation only possible from within the singleton methods.
        /// </summary>
        private static Dictionary<Type, SensorDataItemFactory> CollectionFactories
        {
            get
            {
                if (mFactories == null)
                    mFactories = new Dictionary<System.Type, SensorDataItemFactory>();
                return mFactories;
            }
        }

        /// <summary>
        /// Gets a new CollectionDataItemFactory-instance for the specified CollectionData type.
        /// </summary>
        public static SensorDataItemFactory GetSensorDataItemFactory(Type pType)
        {
            var vDictionary = CollectionFactories;
            // The lock makes the check and the add one step, so each type gets exactly one
            // factory. If the constructor throws, nothing is stored and the next call throws
            // again.
            lock (vDictionary)
            {
                if (CollectionFactories.ContainsKey(pType) == false)
                    CollectionFactories.Add(pType, new SensorDataItemFactory(pType));

                return CollectionFactories[pType];
            }
        }

        #endregion

        /// <summary>
        /// Updates and initializes the ColumnHeaders-List of the associated ListView
        /// e.g. requested after: adding/deleting a SensorData.
        /// </summary>
        private void UpdatePropertyList()
        {
            PropertyInfo[] vProperties = this.SensorDataType.GetProperties();

            this.mPropertyList.Clear();
            for (int i = 0; i < vProperties.Length; i++)
            {
                PropertyInfo vProperty = vProperties[i];

                // Write-only properties are skipped because the template and the columns both read
                // values.
                if (vProperty.CanRead == false)
                    continue;

                // Only plain DateTime is matched by full name. A DateTime? property has a
                // different FullName and is kept.
                if (vProperty.PropertyType.FullName.Equals("System.DateTime"))
                {
                    continue;
                }

                this.mPropertyList.Add(vProperty);
            }

            UpdatePropertyList_ColumnHeaders();

            // This must run after the visible list is rebuilt. Length and the column alignments
            // come from that list.
            UpdateColumnNames();
        }

        /// <summary>
        /// Grab Infos from property list.
        /// </summary>
        private void UpdatePropertyList_ColumnHeaders()
        {
            PropertyListVisible.Clear();
            PropertyListNumeric.Clear();

            // initialize new columns
            foreach (PropertyInfo vProperty in this.PropertyList)
            {
                // ListViewOnly properties also go into the condition list. The condition getters
                // filter them out again when they read it.
                if (VisibilityAttribute.CheckForVisibility(vProperty, Visibility.Always)
                    || VisibilityAttribute.CheckForVisibility(vProperty, Visibility.ListViewOnly))
                {
                    PropertyInfo vStringProperty = vProperty;

                    var vAttribute = vProperty.GetCustomAttribute<DualPropertyAttribute>();

                    if (vAttribute == null)
                    {
                        PropertyListVisible.Add(vStringProperty);
                        PropertyListVisibleCondition.Add(vStringProperty);
                    }
                    else
                    {
                        // A dual property puts its numeric partner into the numeric list, even
                        // when only the string form is shown in the list view.
                        PropertyListNumeric.Add(this.SensorDataType.GetProperty(vAttribute.NumericProperty));
                        if (string.IsNullOrEmpty(vAttribute.StringProperty) == false)
                        {
                            // The string partner takes the place of the property in the list view.
                            // The condition list still gets the original property.
                            vStringProperty = this.SensorDataType.GetProperty(vAttribute.StringProperty);
                        }

                        if (vAttribute.StringVisible == true)
                        {
                            PropertyListVisible.Add(vStringProperty);
                        }

                        PropertyListVisibleCondition.Add(vProperty);
                    }

                    // vStringProperty is the partner when one is named, otherwise the property
                    // itself. Whichever is shown is also listed as numeric if its type is numeric.
                    if (vStringProperty.PropertyType.IsNumeric() == true)
                    {
                        PropertyListNumeric.Add(vStringProperty);
                    }
                }
                else if (VisibilityAttribute.CheckForVisibility(vProperty, Visibility.ConditionOnly))
                {
                    PropertyListVisibleCondition.Add(vProperty);
                }
            }
        }

        /// <summary>
        /// Grab Infos from property list.
        /// </summary>
        protected virtual void UpdateColumnNames()
        {
            int i = 0;

            // The arrays are reallocated on every call, so their size always matches the current
            // visible list.
            this.mColumnAlignments = new HorizontalAlignment[PropertyListVisible.Count];

            this.mPropertyNames = new string[PropertyListVisible.Count];
            foreach (PropertyInfo vProperty in this.PropertyListVisible)
            {
                this.mPropertyNames[i] = vProperty.Name;
                // Numeric columns are right-aligned and all others left-aligned.
                this.mColumnAlignments[i] = vProperty.PropertyType.IsNumeric()
                    ? HorizontalAlignment.Right
                    : HorizontalAlignment.Left;

                i++;
            }
        }

        #region IDisposable Member
        /// <summary>
        /// Länge der zu lesenden Spalten der Tabelle
        /// </summary>
        public int Length => this.mPropertyNames.Length;

        /// <summary>
        /// Type of the corresponding sensor data object.
        /// </summary>
        public System.Type SensorDataType => this.mSensorDataType;

        /// <summary>
        /// Returns true after Dispose was called.
        /// </summary>
        public bool IsDisposed => this.mIsDisposed;

        private bool mIsDisposed;

        /// <summary>
        /// Destructor, zumindest in C# korrekt implementiert.
        /// </summary>
        ~SensorDataItemFactory()
        {
            // False keeps the finalizer from touching the managed list view, which may already be
            // finalized.
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose of the nasty things this class uses.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method Dispose()s and sets to null all members of derived types that are based
        /// upon ListView resource.
        /// </summary>
        /// <param name="pDisposing">Should be true if being called by the Dispose()
        /// method, false otherwise.</param>
        protected virtual void Dispose(bool pDisposing)
        {
            // A second Dispose, or the finalizer after Dispose, does nothing.
            if (this.IsDisposed) 
                return;

            {
                bool vDisposing = pDisposing;
                if (vDisposing == true)
                {
                    SentinelListViewColumn vListView = this.mListView;
                    if (vListView != null)
                    {
                        vListView.Dispose();

                        this.mListView = null;
                    }
                }

                this.mIsDisposed = true;
            }
        }
        #endregion
    }
}
