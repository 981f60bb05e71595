/*
 * Turns a DevExpress ButtonEdit into a text box with a leading check box that switches it on and
 * off. The behavior's IsChecked property is the shared state: the check box binds to it two-way,
 * the editor's foreground is dimmed while it is false, and the editor is read-only while it is
 * false. Two focus handlers steer Tab and Shift+Tab so that the check box and the text part act as
 * consecutive stops.
 */
namespace Cysaren.DevExpressComponents.Behaviors {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Interactivity;
    using System.Windows.Media;
    using DevExpress.Xpf.Editors;
    using UI.Converters;

    public class CheckBoxBehavior : Behavior<ButtonEdit>, IValueConverter {
        /// <summary>
        /// Binds two-way by default, so a plain XAML binding on IsChecked writes the user's click
        /// back to its source.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(
                nameof(IsChecked), typeof(bool), typeof(CheckBoxBehavior),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        private Brush mDefaultForeground;
        private Brush mDisabledForeground;
        private CheckEdit mEdit;

        public bool IsChecked {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        protected override void OnAttached() {
            // Must be read before the foreground binding below replaces the editor's Foreground,
            // because both the normal and the dimmed brush come from it.
            mDefaultForeground = AssociatedObject.Foreground;
            var template = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(ContentControl)) };

            FrameworkElementFactory factory = template.VisualTree;
            factory.SetBinding(ContentControl.ContentProperty, new Binding(ContentControl.ContentProperty.Name));
            // The template wraps the button content in a ContentControl that cannot take focus, so
            // keyboard focus goes to the CheckEdit inside it rather than to the wrapper.
            factory.SetValue(UIElement.FocusableProperty, false);

            mEdit = new CheckEdit {
                Margin = new Thickness(1, 0, 1, 0)
            };

            Binding isCheckedBinding = new Binding(IsCheckedProperty.Name) {
                Source = this,
                Mode = BindingMode.TwoWay
            };
            ((FrameworkElement)mEdit).SetBinding(CheckEdit.IsCheckedProperty, isCheckedBinding);

            ButtonInfo buttonInfo = new ButtonInfo {
                IsLeft = true, Content = mEdit, Template = template
            };

            // Index 0 together with IsLeft places the check box before any existing buttons, at
            // the left edge.
            AssociatedObject.Buttons.Insert(0, buttonInfo);

            // The clone can be modified even when the original brush is frozen, so the opacity
            // change dims only the copy used for the unchecked state.
            mDisabledForeground = mDefaultForeground.Clone();
            mDisabledForeground.Opacity = 0.5;

            Binding foregroundBinding = new Binding(IsCheckedProperty.Name) {
                Converter = this,
                Source = this,
                Mode = BindingMode.OneWay
            };
            AssociatedObject.SetBinding(Control.ForegroundProperty, foregroundBinding);

            // Two-way with the value inverted: IsChecked false makes the editor read-only, and
            // setting IsReadOnly true on the editor writes IsChecked false.
            Binding isReadOnlyBinding = new Binding(IsCheckedProperty.Name) {
                Converter = new InverseBooleanConverter(),
                Source = this,
                Mode = BindingMode.TwoWay
            };
            AssociatedObject.SetBinding(BaseEdit.IsReadOnlyProperty, isReadOnlyBinding);

            AssociatedObject.GotKeyboardFocus += AssociatedObject_OnGotKeyboardFocus;
            mEdit.LostKeyboardFocus += EditorOnLostKeyboardFocus;

            base.OnAttached();
        }

        protected override void OnDetaching() {
            AssociatedObject.GotKeyboardFocus -= AssociatedObject_OnGotKeyboardFocus;
            mEdit.LostKeyboardFocus -= EditorOnLostKeyboardFocus;

            base.OnDetaching();
        }

        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) {
            // A boxed bool matches bool?, so only true gives the normal brush; false or null gives
            // the dimmed one.
            if (pValue is bool? && (bool?)pValue == true) {
                return mDefaultForeground;
            } else {
                return mDisabledForeground;
            }
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) {
            return Binding.DoNothing;
        }

        private void AssociatedObject_OnGotKeyboardFocus(object pSender, KeyboardFocusChangedEventArgs pEventArgs) {
            // Focus coming back from the check box goes to the text part. Shift held means
            // Shift+Tab from a later control, so focus also lands on the text part; otherwise the
            // check box gets it first. Marking the event handled keeps the editor from moving
            // focus elsewhere.
            if (Equals(pEventArgs.OldFocus, mEdit.EditCore)) {
                FocusManager.SetFocusedElement(AssociatedObject, AssociatedObject.EditCore);
            } else {
                if (pEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)) {
                    FocusManager.SetFocusedElement(AssociatedObject, AssociatedObject.EditCore);
                } else {
                    FocusManager.SetFocusedElement(AssociatedObject, mEdit.EditCore);
                }
            }
            pEventArgs.Handled = true;
        }

        private void EditorOnLostKeyboardFocus(object pSender, KeyboardFocusChangedEventArgs pEventArgs) {
            // Moving forward out of the check box is redirected to the text part; with Shift held
            // the event is left alone, so focus leaves backwards normally.
            var reverse = pEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift);
            if (!reverse) {
                FocusManager.SetFocusedElement(AssociatedObject, AssociatedObject.EditCore);
                pEventArgs.Handled = true;
            }
        }
    }
}
