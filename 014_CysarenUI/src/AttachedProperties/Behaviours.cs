/*
 * Lets markup attach an ICommand to a DataGridRow so that double-clicking the row runs the command
 * on the row's data item. Setting the attached property fires the change callback, which adds or
 * removes a MouseDoubleClick handler on the row. The handler reads the command back from the row
 * when the click happens, so it always uses the value stored at that moment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cysaren.UI.AttachedProperties
{
    public static class Behaviours
    {
        public static readonly DependencyProperty DoubleClickCommandProperty =
            DependencyProperty.RegisterAttached("DoubleClickCommand",
                typeof(ICommand),
                typeof(Behaviours),
                new PropertyMetadata(OnDoubleClickCommandPropertyChanged));

        public static void SetDoubleClickCommand(DependencyObject pDependencyObject, ICommand pValue)
        {
            pDependencyObject.SetValue(DoubleClickCommandProperty, pValue);
        }

        public static ICommand GetDoubleClickCommand(DependencyObject pDependencyObject)
        {
            return (ICommand) pDependencyObject.GetValue(DoubleClickCommandProperty);
        }

        private static void OnDoubleClickCommandPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Only a DataGridRow gets a handler; on any other element the value is stored but
            // double-clicks do nothing.
            if (d is DataGridRow dataGridRow)
            {
                if (e.NewValue != null)
                {
                    // Any existing handler is detached first so the row keeps a single handler
                    // and one double-click runs the command once.
                    dataGridRow.RemoveHandler(Control.MouseDoubleClickEvent,
                        new RoutedEventHandler(OnDoubleClickEventRaised));
                    dataGridRow.AddHandler(Control.MouseDoubleClickEvent,
                        new RoutedEventHandler(OnDoubleClickEventRaised));
                }
                else
                {
                    // Setting the property to null detaches the handler, so later double-clicks on
                    // the row no longer reach the command lookup.
                    dataGridRow.RemoveHandler(Control.MouseDoubleClickEvent,
                        new RoutedEventHandler(OnDoubleClickEventRaised));
                    return;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The sender is the row the handler was added to, which is where the command is read from.
        /// </summary>
        private static void OnDoubleClickEventRaised(object d, RoutedEventArgs e)
        {
            if (d is DataGridRow dataGridRow)
            {
                var executeCommand = GetDoubleClickCommand(dataGridRow);

                // The row's Item, its bound data object, is the parameter to both CanExecute and
                // Execute; when CanExecute returns false the click is ignored.
                if (executeCommand.CanExecute(dataGridRow.Item))
                {
                    executeCommand.Execute(dataGridRow.Item);
                }
            }
        }
    }
}
