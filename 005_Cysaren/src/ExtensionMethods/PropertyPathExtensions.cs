using System.Windows;
using System.Windows.Data;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to WPF property paths.
    /// </summary>
    public static class PropertyPathExtensions
    {
        private static readonly DependencyProperty cValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(object), typeof(PropertyPathExtensions));

        /// <summary>
        /// The value the path reaches on pSource, as a binding with this path would read it.
        /// </summary>
        public static object GetValue(this PropertyPath pPath, object pSource)
        {
            var lTarget = new DependencyObject();
            BindingOperations.SetBinding(lTarget, cValueProperty, new Binding { Path = pPath, Source = pSource, Mode = BindingMode.OneTime });
            object lValue = lTarget.GetValue(cValueProperty);
            BindingOperations.ClearBinding(lTarget, cValueProperty);
            return lValue;
        }
    }
}
