/*
 * Decides whether a grid row's detail button is shown. The first value is either a bool flag or a
 * detail count, and the second is the DevExpress RowData of the row. A true flag or a count above
 * zero shows the button. Otherwise the converter collapses the row's master-detail expansion if it
 * is open, and returns false. For example, a count of 0 on an expanded row collapses it and hides
 * the button.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    public class IsDetailButtonVisibleBindingConverter : IMultiValueConverter
    {
        public object Convert(object[] pValues, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // While the first binding is unresolved, Binding.DoNothing leaves the target as it is,
            // and RowData is not touched.
            if (pValues[0] != DependencyProperty.UnsetValue)
            {
                RowData lRowData = (RowData)pValues[1];
                TableView lView = (TableView)lRowData.View;
                var lRowHandle = lRowData.RowHandle.Value;
                
                if (pValues[0] is bool)
                {
                    if ((bool)pValues[0] == true)
                    {
                        return true;
                    }
                    // Collapsing here keeps a detail view from staying open once the button that
                    // controls it is hidden.
                    if (lView.Grid.IsMasterRowExpanded(lRowHandle, null))
                    {
                        lView.Grid.CollapseMasterRow(lRowHandle, null);
                    }
                    return false;
                }

                if (pValues[0] is int)
                {
                    var lDetailCount = (int)pValues[0];
                    if (lDetailCount > 0)
                    {
                        return true;
                    }

                    if (lView.Grid.IsMasterRowExpanded(lRowHandle, null))
                    {
                        lView.Grid.CollapseMasterRow(lRowHandle, null);
                    }

                    return false;
                }

                // Any other type for the first value is treated as a binding error.
                throw new ArgumentException("The first value was neither a boolean nor an integer.", "pValues");
            }
            return Binding.DoNothing;
        }

        public object[] ConvertBack(object pValue, Type[] pTargetTypes, object pParameter, CultureInfo pCulture)
        {
            throw new NotImplementedException();
        }
    }
}
