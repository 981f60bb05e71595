/*
 * Adds a trailing "define new" entry to an action combo box and splits its selection event in two.
 * Picking that last entry raises DefineNewAction, while any other pick goes out through a
 * replacement SelectedIndexChanged event. AddAllItems rebuilds the list from ActionsAvailable,
 * loading and name-sorting the action repository on first use, then appends the special entry,
 * which the selection handler finds by its being at the last index.
 */
using System;
using System.Linq;
using Cysaren.DataModel.Service;

namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// In addition to the actions, ActionComboBoxExtended shows "(Define new)" that 
    /// raises DefineNewAction when it is selected.    
    /// </summary>
    public class ActionComboBoxExtended : ActionComboBox
    {
        public event EventHandler DefineNewAction;
        public new event EventHandler SelectedIndexChanged;
        private string defineNewString = "(Define new...)";

        [System.ComponentModel.Description("Set this property to the display name of the special entry " +
                                           "'Define new...'")]
        [System.ComponentModel.Localizable(true)]
        public string DefineNewString
        {
            get { return defineNewString; }
            // Rebuilding the items makes a new label appear at once in the last entry.
            set { defineNewString = value; UpdateItems(); }
        }

        public ActionComboBoxExtended()
        {
            base.SelectedIndexChanged += ((sender, e) =>
            {
                // Selection changes during BeginInit/EndInit are dropped and raise neither event.
                if (Initializing) return;

                var activeIndex = base.SelectedIndex;
                var lastIndex = base.Items.Count - 1;

                // The special entry is always appended last, so with three actions Items.Count is
                // 4 and selecting index 3 raises DefineNewAction instead of the forwarded event.
                if (activeIndex == lastIndex)
                {
                    if (DefineNewAction != null) DefineNewAction(this, new EventArgs());
                    return;
                }

                if (SelectedIndexChanged != null) SelectedIndexChanged(sender, e);
            });
        }

        // This is overriden here, because we need to add an additional entry
        protected override void AddAllItems()
        {
            base.AddAllItems();
            base.Items.Clear();
            if (ActionsAvailable == null)
            {
                ActionsAvailable = WatchConfig.Instance.ActionRepository.OrderBy(action => action.Name).ToList();
            }

            foreach (var action in ActionsAvailable)
            {
                base.Items.Add(new ActionComboxItem(action));
            }

            base.Items.Add(new Jam.Forms.ImageComboBoxItem(DefineNewString, null));
        }
    }
}
