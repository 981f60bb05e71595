/*
 * Wraps one content object for a combo box list; its ToString gives the text shown for it, which
 * is a group path for sensors and the name otherwise.
 */
using System;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.UserControls
{
    public class BaseComboItem<TContent> where TContent : class, IDescriptive
    {
        private readonly TContent content;
        
        public BaseComboItem(TContent pContent)
        {
            // Rejecting null here lets ToString use content without a check.
            if (pContent == null)
                throw new ArgumentNullException("pContent");

            content = pContent;
        }

        public TContent Item { get { return content; } }

        public override string ToString()
        {
            string item = null;

            var sensor = content as Sensor;

            if (sensor != null)
            {
                string item1, item2;

                item1 = sensor.Name;

                // The loop walks up the parent groups, stopping before the root group, and
                // prefixes each group's name. A sensor "Disk" in group "Web" under group "Servers"
                // under the root gives "Servers/Web/Disk".
                for (var parent = sensor.ParentGroup; parent != null && parent.Guid != SensorGroup.RootGuid; 
                    parent = parent.ParentGroup)
                {
                    item2 = parent.Name + "/" + item1;
                    item1 = item2;
                }
                return item1;
            }
            else
            {       
                item = content.Name; 
            }

            // Only non-sensor items fall back to the default name when Name is null or empty; a
            // sensor path is returned as built.
            return string.IsNullOrEmpty(item) ? Resources.Default_Sentinel : item;
        }
    }
}
