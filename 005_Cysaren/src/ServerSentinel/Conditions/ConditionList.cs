/*
 * Combines several child conditions into one through a sentential connective. OR needs any child
 * to match, XOR needs exactly one, and AND needs all of them; AND is also used for any other
 * connective value. The children are persisted as an ordered many-to-many list that is loaded
 * eagerly and saved by cascade. XML serialization goes through a plain copy of that list, because
 * the persisted list is excluded from XML. Equality compares the serializable properties
 * reflectively, with child lists compared element by element in order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Conditions
{
    public class ConditionList : Condition
    {
        private const string CONNECTIVE_PROP = "Connective";
        private const string CONDITIONS_PROP = "Conditions";
        private SententialConnective mConnective;
        /// <summary>
        /// Starts empty, so evaluating a new list gives each connective's empty-list result.
        /// </summary>
        private IList<Condition> mConditions = new ObservableCollection<Condition>();

        [Property(TypeType = typeof (EnumStringType<SententialConnective>))]
        public virtual SententialConnective Connective
        {
            get { return mConnective; }
            set
            {
                // Assigning the current value returns early, so listeners are notified only on a
                // real change.
                if (mConnective == value)
                    return;

                mConnective = value;
                OnPropertyChanged("Connective");
            }
        }

        /// <summary>
        /// Order_Index keeps the children's order. That order matters for the order-sensitive
        /// Equals and for where XOR evaluation stops.
        /// </summary>
        [List(0, Name = CONDITIONS_PROP,
                Table = "MM_ConditionList_Condition",
                Lazy = CollectionLazy.False,
                Cascade = "save-update, replicate",
                CollectionTypeType = typeof (NHibernate.Collection.Observable.ObservableListType<Condition>)
             )]
        [Key(1, Column = "Id_ConditionList")]
        [Index(2, Column = "Order_Index")]
        [ManyToMany(3, Column = "Id_Condition", ClassType = typeof (Condition))]
        [XmlIgnore]
        public virtual IList<Condition> Conditions
        {
            get { return mConditions; }
            protected set
            {
                if (Equals(mConditions, value))
                    return;

                mConditions = value;
                OnPropertyChanged(CONDITIONS_PROP);
            }
        }

        public virtual List<Condition> SerializableConditions
        {
            // Returns a new List on every read, so adding to the result does not change
            // Conditions; assign the property to replace the children.
            get
            {
                var lList = new List<Condition>();
                foreach (var lCondition in Conditions)
                {
                    lList.Add(lCondition);
                }

                return lList;
            }
            set
            {
                // The collection is always replaced first, so assigning null leaves an empty list
                // rather than the old children.
                Conditions = new ObservableCollection<Condition>();
                if (null == value)
                    return;

                foreach (var lCondition in value)
                {
                    Conditions.Add(lCondition);
                }
            }
        }

        /// <summary>
        /// Actions the required for a given condition.
        /// Returns true if the condition matches the ConditionEventArgs instance and an action should be executed.
        /// <c>false</c> if the given action does not match and should not be executed.
        /// </summary>
        /// <param name="pSensor">The sensor.</param>
        /// <param name="pSensorData">The sensor data.</param>
        /// <returns></returns>
        public override bool ActionRequiredInternal(Sensor pSensor, SensorData pSensorData)
        {
            switch (Connective)
            {
                // Stops at the first matching child; an empty list yields false.
                case SententialConnective.OR:
                    // Returns whether any of the conditions match.
                    foreach (var lCondition in Conditions)
                    {
                        if (lCondition.ActionRequired(pSensor, pSensorData))
                            return true;
                    }
                    return false;
                case SententialConnective.XOR:
                    // Returns whether exactly one of the conditions matches.
                    bool lMatches = false;

                    foreach (var lCondition in Conditions)
                    {
                        var lMatch = lCondition.ActionRequired(pSensor, pSensorData);

                        if (!lMatch)
                            continue;

                        // A second match ends evaluation at once. For example, child results true,
                        // false, true return false at the third child, and later children are not
                        // evaluated.
                        if (lMatches)
                            return false;

                        lMatches = true;
                    }
                    return lMatches;
                case SententialConnective.AND:
                // An empty list yields true here, since no child fails.
                default:
                    // Returns whether all conditions match.
                    foreach (var lCondition in Conditions)
                    {
                        if (!lCondition.ActionRequired(pSensor, pSensorData))
                            return false;
                    }
                    return true;
            }
        }
        
        public override string GetHumanReadableDescription(string pMessage, Type pSensorDataType)
        {
            return string.Empty;
        }

        public override bool Equals(object pItem)
        {
            var lProperties = pItem.GetType().GetProperties();

            // Instances of different runtime types are never equal, even when every shared
            // property matches.
            if (GetType() != pItem.GetType())
                return false;

            foreach (var lProperty in lProperties)
            {
                // Only properties that ReflectiveAccess reports as serializable take part in the
                // comparison.
                if (!ReflectiveAccess.IsSerializable(lProperty))
                    continue;

                var lValue = lProperty.GetValue(pItem, null);
                var lValue1 = lProperty.GetValue(this, null);

                if (lValue == null && lValue1 == null)
                    continue;

                var lList = lValue as IList<Condition>;
                var lList1 = lValue1 as IList<Condition>;
                if (lList != null && lList1 != null)
                {
                    // Child lists must hold equal conditions in the same order, so the same
                    // children reordered compare unequal.
                    if (!lList.SequenceEqual(lList1))
                        return false;
                    continue;
                }

                if (!Equals(lValue, lValue1))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
