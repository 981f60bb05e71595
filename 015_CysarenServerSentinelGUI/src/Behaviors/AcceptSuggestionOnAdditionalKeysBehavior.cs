/*
 * Lets a ComboBoxEdit accept the open suggestion with comma, semicolon or Tab as well: a preview
 * key handler closes the popup and swallows the key.
 */
using System.Windows.Input;
using System.Windows.Interactivity;
using DevExpress.Xpf.Editors;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class AcceptSuggestionOnAdditionalKeysBehavior : Behavior<ComboBoxEdit>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewKeyDown += OnAssociatedObjectPreviewKeyDown;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= OnAssociatedObjectPreviewKeyDown;
            base.OnDetaching();
        }

        private static void OnAssociatedObjectPreviewKeyDown(object pSender, KeyEventArgs pKeyEventArgs)
        {
            var lComboBoxEdit = (ComboBoxEdit)pSender;
            // The keys act only while the popup is open, so otherwise they type or move focus
            // normally; marking the event handled keeps the comma or semicolon out of the text.
            if ((pKeyEventArgs.Key == Key.OemComma || pKeyEventArgs.Key == Key.Tab || pKeyEventArgs.Key == Key.OemSemicolon) && lComboBoxEdit.IsPopupOpen)
            {
                lComboBoxEdit.ClosePopup();
                pKeyEventArgs.Handled = true;
            }
        }
    }
}
