/*
 * Lets a DevExpress ComboBoxEdit that hosts a TokenEditor finish the token being typed when the
 * user presses Tab, comma or Oem1, not only the usual commit keys. The key-down handler is
 * attached and detached with the behavior.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class AcceptTokenOnAdditionalKeysBehavior : Behavior<ComboBoxEdit>
    {
        protected override void OnAttached()
        {
            this.AssociatedObject.PreviewKeyDown +=
                AssociatedObject_PreviewKeyDown;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.PreviewKeyDown -=
                AssociatedObject_PreviewKeyDown;

            base.OnDetaching();
        }

        private static void AssociatedObject_PreviewKeyDown
            (object sender, KeyEventArgs e)
        {
            // Both casts assume the control is a ComboBoxEdit whose EditCore is a TokenEditor; any
            // other setup throws InvalidCastException.
            var _sender = (ComboBoxEdit)sender;

            var _token = (TokenEditor)_sender.EditCore;

            // With no focused token, _item stays null, so the condition below fails and the key
            // passes through untouched.
            var _item = _token.FocusedToken?.Item;

            if ((
                    e.Key == Key.Tab
                  ||
                    e.Key == Key.OemComma
                  ||
                    e.Key == Key.Oem1
                )
              &&
                _sender.IsEditorActive
              &&
                _item?.EditValue != null)
            {
                // Marking the key handled after the commit stops the comma or Oem1 character from
                // being typed and stops Tab from moving focus.
                _token.CommitActiveEditor();
                e.Handled = true;
            }
        }
    }
}
