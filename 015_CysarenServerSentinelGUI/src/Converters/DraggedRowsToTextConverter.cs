/*
 * Builds the text for a drag operation from the list of dragged rows. Tree-list nodes are first
 * unwrapped to their content. Sensors and groups are then counted separately, and each nonzero
 * count is formatted with its singular or plural resource string. One or two of these phrases are
 * then placed into a combining resource string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.Resources;
using Cysaren.ServerSentinel.GUI.SensorsOverview;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(IList), typeof(string))]
    public class DraggedRowsToTextConverter : IValueConverter
    {
        #region Implementation for IValueConverter

        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // Anything that is not an IList is returned unchanged.
            var lValues = pValue as IList;
            if (lValues == null)
            {
                return pValue;
            }
            
            // The first element decides the unwrapping. If it is a TreeListNode, every element
            // must be one, or Cast throws.
            var lFirst = lValues.First() as TreeListNode;
            if (lFirst != null)
            {
                lValues = lValues.Cast<TreeListNode>().Select(f=>f.Content).ToList();
            }
            
            // Items that are neither a SensorViewModel nor a GroupViewModel are ignored in the
            // counts, but they still count toward the size check further down.
            var lSensorsCount = lValues.OfType<SensorViewModel>().Count();
            var lGroupsCount = lValues.OfType<GroupViewModel>().Count();

            var lDescriptions = new List<String>();

            // The singular resource is used only for exactly one item. For example, 3 sensors and
            // 1 group produce the Sensors phrase followed by the Group phrase.
            if (lSensorsCount==1)
            {
                lDescriptions.Add( Resources.DraggingRowsToTextConverter.Sensor.FormatStringInv(lSensorsCount) );
            }
            else if (lSensorsCount > 1)
            {
                lDescriptions.Add(Resources.DraggingRowsToTextConverter.Sensors.FormatStringInv(lSensorsCount));
            }

            if (lGroupsCount == 1)
            {
                lDescriptions.Add(Resources.DraggingRowsToTextConverter.Group.FormatStringInv(lGroupsCount));
            }
            else if (lGroupsCount > 1)
            {
                lDescriptions.Add(Resources.DraggingRowsToTextConverter.Groups.FormatStringInv(lGroupsCount));
            }
            
            String lResult;

            // With no sensors and no groups, the text is empty.
            if (lDescriptions.Count == 0)
            {
                return String.Empty;
            }
            // One phrase goes into XOf. Two phrases, always sensors first and then groups, go into
            // XAndYOf.
            if (lDescriptions.Count == 1)
            {
                lResult = Resources.DraggingRowsToTextConverter.XOf.FormatStringInv(lDescriptions[0]);
            }
            else
            {
                lResult = Resources.DraggingRowsToTextConverter.XAndYOf.FormatStringInv(lDescriptions[0], lDescriptions[1]);
            }

            // When more than 20 rows are dragged, the last character of the combined text is
            // dropped.
            if (lValues.Count > 20)
                lResult = lResult.Substring(0, lResult.Length - 1);

            return lResult;
        }


        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }

        #endregion
     }
}
