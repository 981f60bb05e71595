/*
 * Hosts one editor element as a row, with the editor set through the EditorControl content
 * property. When the editor changes, it becomes AccessKeyTarget if none is set. When the
 * DataContext is IPropertyMetadata, the editor is also given an automation id. Once loaded, an
 * editor implementing IHasAccessKeyTarget supplies its own target instead.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Markup;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    [ContentProperty("EditorControl")]
    public class RowControl : Control
    {
        public static readonly DependencyProperty AccessKeyTargetProperty = DependencyProperty.Register("AccessKeyTarget", typeof(UIElement), typeof(RowControl), new PropertyMetadata(null));
        public static readonly DependencyProperty EditorControlProperty = DependencyProperty.Register("EditorControl", typeof(FrameworkElement), typeof(RowControl), new PropertyMetadata(null, EditorControlOnChanged));

        public UIElement AccessKeyTarget
        {
            get { return (UIElement) GetValue(AccessKeyTargetProperty); }
            set { SetValue(AccessKeyTargetProperty, value); }
        }

        public FrameworkElement EditorControl
        {
            get { return (FrameworkElement) GetValue(EditorControlProperty); }
            set { SetValue(EditorControlProperty, value); }
        }

        private static void EditorControlOnChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pArgs)
        {
            var control = (RowControl) pSender;
            // SetCurrentValue changes the value without removing any binding or style set on
            // AccessKeyTarget.
            if (control.AccessKeyTarget == null) control.SetCurrentValue(AccessKeyTargetProperty, control.EditorControl);
            // The id is the reflected type name and the property name joined by a dot, for example
            // Settings.Port for a Port property on Settings.
            if (pArgs.NewValue is DependencyObject item && control.DataContext is IPropertyMetadata metadata) item.SetValue(AutomationProperties.AutomationIdProperty, metadata.PropertyInfo.ReflectedType.Name + "." + metadata.PropertyInfo.Name);
        }

        static RowControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RowControl), new FrameworkPropertyMetadata(typeof(RowControl)));
        }

        public RowControl()
        {
            Loaded += OnLoaded;
        }

        private void OnLoaded(object pSender, RoutedEventArgs pArgs)
        {
            // Runs after the editor is in place, so an inner target from the editor replaces the
            // editor itself as the access key target.
            if (EditorControl is IHasAccessKeyTarget target) SetCurrentValue(AccessKeyTargetProperty, target.Target);
        }
    }
}
