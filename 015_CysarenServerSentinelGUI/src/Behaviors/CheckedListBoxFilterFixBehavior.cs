/*
 * Keeps a filtered ListBoxEdit's checked items in its own list, so that filtering does not lose
 * checked items. On each EditValueChanging, the handler works out which items were added and which
 * were removed. Removals count only for items whose text contains the filter value. The handler
 * then updates _selectedItems and writes a copy back as the control's EditValue.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors;
using Cysaren.ExtensionMethods;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class CheckedListBoxFilterFixBehavior
        : Behavior<ListBoxEdit>
    {
        /// <summary>
        /// Running selection that outlives each edit value change; it is rebuilt empty each time
        /// the behavior attaches.
        /// </summary>
        List<object> _selectedItems;

        protected override void OnAttached()
        {
            _selectedItems = new List<object>();
            this.AssociatedObject.EditValueChanging +=
                this.AssociatedObject_EditValueChanging;
        }

        private void AssociatedObject_EditValueChanging
            (object sender, EditValueChangingEventArgs e)
        {
            // The 'as' casts turn any value that is not a List<object>, including null, into null,
            // which selects the branch below.
            List<object> _oldValue = e.OldValue as List<object>;
            List<object> _newValue = e.NewValue as List<object>;

            List<object> _addedValue = null;
            List<object> _removedValue = null;

            if (_oldValue != null
                && _newValue != null)
            {
                // Set differences, for example old [A,B] and new [B,C] give added [C] and removed
                // [A].
                _addedValue =
                    _newValue.Except(_oldValue).ToList();
                _removedValue =
                    _oldValue.Except(_newValue).ToList();
            }
            else if (_newValue != null)
            {
                _addedValue = _newValue;
            }
            else if (_oldValue != null)
            {
                _removedValue = _oldValue;
            }

            // Only a FunctionOperator filter is handled; with no filter every removal counts.
            if (this.AssociatedObject.FilterCriteria is FunctionOperator _filter)
            {
                OperandValue _filterValue = null;

                if (_filter.OperatorType == FunctionOperatorType.Contains)
                {
                    // The second operand of Contains is taken as the filter text; it must be a
                    // constant OperandValue.
                    _filterValue = _filter.Operands[1] as OperandValue;

                    if (_filterValue == null)
                    {
                        throw new NotSupportedException(
                            "Operand type {0} is not supported.".FormatString(
                            _filter.Operands[1].GetType()));
                    }

                    // Example: filter "srv" and removed [srv1, db1] leave only srv1 removed, so
                    // db1 stays in _selectedItems.
                    _removedValue = _removedValue?.Where(x =>
                        x.ToString().Contains(_filterValue.Value.ToString(),
                            StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    // Any function other than Contains throws NotSupportedException.
                    throw new NotSupportedException(
                        "Operator {0} is not supported.".FormatString(
                            _filter.OperatorType));
                }
            }

            if (_addedValue != null)
            {
                this._selectedItems.AddRange(_addedValue);
            }

            if (_removedValue != null)
            {
                foreach (var item in _removedValue)
                {
                    this._selectedItems.Remove(item);
                }
            }

            // Items already in the control's current EditValue but not yet tracked are added,
            // unless they were just removed.
            if (this.AssociatedObject.EditValue as List<object> is IList _editValue)
            {
                foreach (var item in _editValue)
                {
                    if (this._selectedItems.IndexOf(item) == -1
                        && (_removedValue == null || !_removedValue.Contains(item)))
                    {
                        this._selectedItems.Add(item);
                    }
                }
            }

            // Unsubscribing while EditValue is assigned keeps this handler from running again on
            // its own change.
            this.AssociatedObject.EditValueChanging -=
                this.AssociatedObject_EditValueChanging;

            this.AssociatedObject.EditValue =
                this._selectedItems.ToList();

            this.AssociatedObject.EditValueChanging +=
                this.AssociatedObject_EditValueChanging;
        }
    }
}
