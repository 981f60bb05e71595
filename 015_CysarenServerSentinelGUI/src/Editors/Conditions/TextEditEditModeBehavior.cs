/*
 * Switches a DevExpress TextEdit between two looks as keyboard focus enters and leaves it. While
 * focus is inside, it uses InplaceActive mode, a hand cursor, a shifted margin and hidden editor
 * buttons. When focus leaves, it uses Standalone mode with editor buttons shown, MinWidth 80 and
 * the saved cursor and margin. Escape or Return clears focus, and a left click forces focus. A
 * right click keeps the focus that follows it from switching back to InplaceActive.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using DevExpress.Xpf.Editors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.UserControls;
using Jam.Text;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions;

public class TextEditEditModeBehavior : Behavior<TextEdit> {
	/// <summary>
	/// The cursor, margin and MinWidth saved here are restored when the editor switches look, so
	/// neither mode's settings are lost.
	/// </summary>
	private Cursor _prevCursor;
	private Thickness _prevMargin;
	private double _prevMinWidth;
	private bool _wasRightClick;

	protected override void OnAttached() {
		_prevMargin = AssociatedObject.Margin;

		_prevCursor = AssociatedObject.Cursor;

		_prevMinWidth = AssociatedObject.MinWidth;

		// The control starts in the InplaceActive look as soon as the behavior is attached.
		SetEditMode();

		AssociatedObject.IsKeyboardFocusWithinChanged += HANDLE_AssociatedObject_IsKeyboardFocusWithinChanged;

		AssociatedObject.PreviewKeyDown += HANDLE_AssociatedObject_PreviewKeyDown;

		AssociatedObject.PreviewMouseLeftButtonDown += HANDLE_AssociatedObject_PreviewMouseLeftButtonDown;

		//Used in order to indirectly detect a right-click from the user without
		//having to change the current state of the IsReadOnly property or the current
		//behavior of the BaseEdit.CanReceiveMouseInteraction event.
		AssociatedObject.PreviewMouseRightButtonDown += HANDLE_AssociatedObject_PreviewMouseRightButtonDown;

		//See-also: https://github.com/DevExpress-Examples/how-to-restore-default-select-all-action--e3330/issues/1.
		AssociatedObject.SelectAllOnGotFocus = false;

		base.OnAttached();
	}

	protected override void OnDetaching() {
		AssociatedObject.IsKeyboardFocusWithinChanged -= HANDLE_AssociatedObject_IsKeyboardFocusWithinChanged;

		AssociatedObject.PreviewKeyDown -= HANDLE_AssociatedObject_PreviewKeyDown;

		AssociatedObject.PreviewMouseLeftButtonDown -= HANDLE_AssociatedObject_PreviewMouseLeftButtonDown;

		AssociatedObject.PreviewMouseRightButtonDown -= HANDLE_AssociatedObject_PreviewMouseRightButtonDown;

		base.OnDetaching();
	}

	private void HANDLE_AssociatedObject_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs pE) {
		var keyboardFocusWithin = (bool)pE.NewValue;

		// Losing focus always switches to Standalone. Gaining focus switches to InplaceActive only
		// when no right click came just before it.
		if(!keyboardFocusWithin) {
			SetReadOnly();
		} else {
			if(!_wasRightClick) {
				SetEditMode();
			}
		}

		//Make sure it is scoped-to only 1 invokation.
		_wasRightClick = false;
	}

	/// <summary>
	/// Clearing keyboard focus raises IsKeyboardFocusWithinChanged, and the handler for that event
	/// then switches the control to Standalone.
	/// </summary>
	private static void HANDLE_AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs pE) {
		switch(pE.Key) {
			case Key.Escape:
			case Key.Return:
				Keyboard.ClearFocus();
				break;
		}
	}

	private void HANDLE_AssociatedObject_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs pE) {
		//Needed when we are in ReadOnly mode, because the associated BaseEdit blocks the routing
		//of the PreviewMouseLeftButtonDown event.
		AssociatedObject.Focus();
	}

	private void HANDLE_AssociatedObject_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs pE) {
		_wasRightClick = true;
	}

	private void SetEditMode() {
		// Saves the cursor before it is replaced with the hand cursor, so SetReadOnly can put it
		// back.
		_prevCursor = AssociatedObject.Cursor;

		AssociatedObject.EditMode = EditMode.InplaceActive;

		if(AssociatedObject is ButtonEdit edit) {
			edit.ShowEditorButtons = false;
		}

		AssociatedObject.Cursor = Cursors.Hand;

		// Restores the MinWidth that SetReadOnly saved before forcing it to 80.
		AssociatedObject.MinWidth = _prevMinWidth;

		// The margin is always computed from the margin saved at attach time, so switching back
		// and forth many times does not shift the control further each time.
		AssociatedObject.Margin = new Thickness(_prevMargin.Left + 1, _prevMargin.Top, _prevMargin.Right - 2, _prevMargin.Bottom);
	}

	private void SetReadOnly() {
		AssociatedObject.EditMode = EditMode.Standalone;

		if(AssociatedObject is ButtonEdit edit) {
			edit.ShowEditorButtons = true;
		}

		// The current MinWidth is saved before it is overwritten, so the next SetEditMode can
		// bring it back.
		_prevMinWidth = AssociatedObject.MinWidth;

		AssociatedObject.Cursor = _prevCursor;

		AssociatedObject.MinWidth = 80;

		AssociatedObject.Margin = _prevMargin;
	}
}
