/*
 * Shows or hides a DXWindow from a bool attached property; the change callback does the work,
 * while the getter and setter only pass the value.
 */
using DevExpress.Xpf.Core;
using System.Windows;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
    public static class DxRibbonWindowVisibilityHandling
    {
        /// <summary>
        /// BindsTwoWayByDefault makes a plain binding push values back to its source. The callback
        /// fires only when the value changes, so setting true twice shows the window once.
        /// </summary>
        public static readonly DependencyProperty DxRibbonWindowVisibilityProperty = DependencyProperty.RegisterAttached(
            "DxRibbonWindowVisibilityProperty", typeof (bool), typeof (DxRibbonWindowVisibilityHandling),
            new FrameworkPropertyMetadata()
            {
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = (pDependencyObject, pArgs) =>
                {
                    var Host = pDependencyObject as DXWindow;
                    // Elements other than DXWindow ignore the value.
                    if (Host == null)
                    {
                        return;
                    }
                    if((bool)pArgs.NewValue)
                    {
                        Host.Show();
                        // Going to Minimized and then Normal leaves the window in Normal state,
                        // even if it was minimized or maximized before.
                        Host.WindowState = WindowState.Minimized;
                        Host.WindowState = WindowState.Normal;
                    }
                    else
                    {
                        Host.Hide();
                    }
                }
            });

        [AttachedPropertyBrowsableForType(typeof(bool))]
        public static bool GetDxRibbonWindowVisibilityProperty(DependencyObject pDependencyObject)
        {
            return (bool)pDependencyObject.GetValue(DxRibbonWindowVisibilityProperty);
        }

        public static void SetDxRibbonWindowVisibilityProperty(DependencyObject pDependencyObject, bool pWindowVisibility)
        {
            pDependencyObject.SetValue(DxRibbonWindowVisibilityProperty, pWindowVisibility);
        }
    }
}
