/*
 * Drop-down that lists the properties of a sensor data type by localized display name, built from
 * the SensorDataItemFactory for the assigned Type. Setting Type fills the items and two parallel
 * lists, property names and conditional descriptions, sorted together so one index refers to the
 * same property everywhere. SelectedProperty maps between property names and that index, and the
 * selection change handler puts the matching description into the associated tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jam.Collections;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;

namespace Cysaren.DataModel.UserControls
{
    public class TypeComboBox : JamComboBox
    {

        public TypeComboBox()
        {
        }

        private static ILog Logger = LogManager.GetLogger(typeof(TypeComboBox));

        private Type _type = null;

        public Type Type
        {
            get { return _type; }
            set
            {
                _type = value;
                Items.Clear();
                if (_type == null)
                {
                    ItemFactory = null;
                    return;
                }

                ItemFactory = SensorDataItemFactory.GetSensorDataItemFactory(_type);

                // Zips the factory's three lists by index, so both condition lists need at least
                // as many entries as AlwaysVisibleLocalizedNames; sorting whole rows keeps each
                // name with its own property and description, e.g. names Temp and Load become Load
                // at index 0 and Temp at 1, their property names moving along.
                var rows = Enumerable.Range(0, ItemFactory.AlwaysVisibleLocalizedNames.Count).Select(i => new
                                             {
                                                 DisplayName = ItemFactory.AlwaysVisibleLocalizedNames[i],
                                                 ConditionalDescription = ItemFactory.ConditionVisibleLocalizedDescription[i],
                                                 PropertyName = ItemFactory.ConditionVisiblePropertyNames[i],
                                             })
                                             .OrderBy(i => i.DisplayName).ToList();
                Items.AddRange(rows.Select(i => i.DisplayName).ToArray());
                _typeList = rows.Select(i => i.ConditionalDescription).ToList();
                _propertyNameList = rows.Select(i => i.PropertyName).ToList();

                // Runs after both lists are replaced, so the selection change it raises reads the
                // new descriptions for the tooltip.
                if (ItemFactory.AlwaysVisibleLocalizedNames.Count > 0)
                    SelectedIndex = 0;
            }
        }

        List<string> _propertyNameList = new List<string>();
        List<string> _typeList = new List<string>();
        SensorDataItemFactory _itemFactory;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected SensorDataItemFactory ItemFactory
        {
            get { return _itemFactory; }
            set { _itemFactory = value; }
        }

        [Description("Get or set the tooltip control that is associated with the dropdown box, the component needs a reference to the tooltip to set it if the selection changed")]
        public ToolTip ToolTipControl { get; set; }


        // this is for passivation only, the store has to know, if the property was found, 
        // but we dont want to store it in the configuration file, so we use the xml-ignore attribute
        private bool _propertyFound = true;

        [Browsable(false)]
        [XmlIgnore]
        public bool PropertyFound
        {
            get { return _propertyFound; }
            set { _propertyFound = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedProperty
        {
            get
            {
                // No selection yields null rather than an index error.
                if (_propertyNameList == null || SelectedIndex < 0)
                    return null;
                return _propertyNameList.ElementAt(SelectedIndex);
            }
            set
            {
                // Reset first so the flag reflects only the outcome of this assignment.
                PropertyFound = true;
                if (value == null)
                {
                    SelectedItem = null;
                    return;
                }
                // Uses string Equals, which compares case-sensitively and ordinally.
                for (var i = 0; i < _propertyNameList.Count; i++)
                    if (value.Equals(_propertyNameList.ElementAt(i)))
                    {
                        SelectedIndex = i;
                        return;
                    }
                // An unknown name leaves the current selection as it was and only sets
                // PropertyFound to false, which callers can read to notice the missing property.
                Logger.WarnFormat("SelectedProperty, property name {0} was not found in {{{1}}}", value, _propertyNameList.ToString("; ", null));
                PropertyFound = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs pArgs)
        {
            base.OnSelectedIndexChanged(pArgs);
            // Without a tooltip or a factory there is nothing to update.
            if (ToolTipControl == null) return;
            var itemFactory = ItemFactory;
            if (itemFactory == null) return;
            if (SelectedIndex < 0)
            {
                ToolTipControl.SetToolTip(this, string.Empty);
                return;
            }
            var typeName = _typeList[SelectedIndex];
            // The tooltip is switched off while its text changes and then set back to its earlier
            // Active state, so a tooltip that was inactive stays inactive.
            var active = ToolTipControl.Active;
            ToolTipControl.Active = false;
            ToolTipControl.SetToolTip(this, typeName);
            ToolTipControl.Active = active;
        }

    }
}
