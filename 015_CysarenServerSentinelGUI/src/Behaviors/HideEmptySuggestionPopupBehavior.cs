/*
 * Keeps a ComboBoxEdit's suggestion popup from showing when it has nothing to list. It watches
 * both the Text dependency property, through a DependencyPropertyDescriptor, and the PopupOpened
 * event. On each, it looks up the popup's PopupListBox and cancels the popup if its item count is
 * zero.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Native;
using DevExpress.Xpf.Editors.Popups;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class HideEmptySuggestionPopupBehavior : Behavior<ComboBoxEdit>
    {
        protected override void OnAttached()
        {
            // A descriptor value-changed hook keeps a reference to the handler on the editor, so
            // the matching RemoveValueChanged in OnDetaching is needed.
            DependencyPropertyDescriptor.FromProperty(TextEditBase.TextProperty, typeof (ComboBoxEdit))
                                        .AddValueChanged(AssociatedObject, OnAssociatedObjectTextChanged);
            AssociatedObject.PopupOpened += OnAssociatedObjectPopupOpened;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            DependencyPropertyDescriptor.FromProperty(TextEditBase.TextProperty, typeof (ComboBoxEdit))
                                        .RemoveValueChanged(AssociatedObject, OnAssociatedObjectTextChanged);
            AssociatedObject.PopupOpened -= OnAssociatedObjectPopupOpened;
            base.OnDetaching();
        }

        private void OnAssociatedObjectTextChanged(object pSender, System.EventArgs pEventArgs)
        {
            // Returns early when the popup's inner editor is not a PopupListBox, leaving the popup
            // as it is.
            var lPopupListBox = LookUpEditHelper.GetVisualClient(AssociatedObject).InnerEditor as PopupListBox;
            if (lPopupListBox == null) return;
            if (lPopupListBox.Items.Count == 0)
                AssociatedObject.CancelPopup(); // Close popup when it is empty.
        }

        private void OnAssociatedObjectPopupOpened(object pSender, RoutedEventArgs pEventArgs)
        {
            var lPopupListBox = LookUpEditHelper.GetVisualClient(AssociatedObject).InnerEditor as PopupListBox;
            if (lPopupListBox == null) return;
            if (lPopupListBox.Items.Count == 0)
            {
                AssociatedObject.CancelPopup();
                // Cancelling the popup can leave focus off the text part, so the template's
                // PART_Editor text box is found and refocused. This lets typing continue.
                var lTextBox = LayoutTreeHelper.GetVisualChildren(AssociatedObject).OfType<TextBox>().FirstOrDefault(pTextBox => pTextBox.Name == "PART_Editor");
                if (lTextBox != null && !lTextBox.IsKeyboardFocusWithin)
                    lTextBox.Focus();
            }
        }
    }
}
