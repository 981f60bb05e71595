/*
 * Shows a drop-down list of content objects, each wrapped in a BaseComboItem, and keeps the shown
 * selection in step with those objects. Assigning AvailableObjects passes a collection-changed
 * handler to CollectionEvent.Registration and rebuilds the list, and later collection changes and
 * each opening of the drop-down rebuild it again. UpdateItems remembers the selected object,
 * clears the items, calls the overridable AddAllItems and then selects the object again. While
 * ignoreSelectedIndexChangedEvent is set, OnSelectedIndexChanged does not pass the change on, so
 * selections made by code during a rebuild raise no event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Utils;
using Jam.Forms;
using Cysaren.ServerSentinel;

namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// Shows all entries defined for a certain TContent via the 
    /// AvailableContent property.
    /// </summary>
    public class BaseComboBox<TContent> : 
                                        JamComboBox, 
                                        ISupportInitialize 
                                      where TContent : class, IDescriptive, IIdentifiable
    {
        private readonly NotifyCollectionChangedEventHandler collectionChangedEventHandler;
        private bool ignoreSelectedIndexChangedEvent;
        private IList<TContent> availableObjects;
        private bool initializing;

        protected virtual int PrependDelta { get { return 0; } }

        // This holds all the content from which one can be selected
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected IList<TContent> AvailableObjects
        {
            get
            {
                return availableObjects;
            }
            set
            {
                if (availableObjects == value)
                    return;

                availableObjects = CollectionEvent.Registration(availableObjects, value, collectionChangedEventHandler);

                // The rebuild restores the selection by code, and that must not reach listeners as
                // a user change.
                ignoreSelectedIndexChangedEvent = true;

                UpdateAvailableItemsInList();

                ignoreSelectedIndexChangedEvent = false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TContent SelectedObject
        {
            get
            {
                // No selection, or an item that is not a BaseComboItem<TContent>, gives null.
                var item = base.SelectedItem as BaseComboItem<TContent>;
                return item == null ? null : item.Item;
            }
            set
            {
                var items = AvailableObjects;
                // Without available objects the call is ignored and the current selection stays.
                if (items == null)
                    return;

                // deselect, if no item is given
                if (value == null)
                {
                    base.SelectedItem = null;
                    return;
                }

                for (int i = 0; i < base.Items.Count; ++i)
                {
                    var comboBoxItem = base.Items[i] as BaseComboItem<TContent>;

                    if (comboBoxItem == null || ItemIsExcludedFromList(comboBoxItem.Item))
                        continue;

                    // When value.Id is -1, an item must also have an equal Name and Description,
                    // so items sharing that Id are told apart; any other Id is matched on Id
                    // alone. If no item matches, the selection is left unchanged.
                    if (value.Id == -1)
                    {
                        if (comboBoxItem.Item.Id != value.Id)
                            continue;

                        if (!comboBoxItem.Item.Name.Equals(value.Name))
                            continue;

                        if (!comboBoxItem.Item.Description.Equals(value.Description))
                            continue;

                        // SelectedIndex is set with the flag on so that the match raises no
                        // SelectedIndexChanged event.
                        ignoreSelectedIndexChangedEvent = true;

                        SelectedIndex = i;

                        ignoreSelectedIndexChangedEvent = false;

                        return;
                    }

                    if (comboBoxItem.Item.Id != value.Id)
                        continue;

                    ignoreSelectedIndexChangedEvent = true;

                    SelectedIndex = i;

                    ignoreSelectedIndexChangedEvent = false;

                    return;
                }
            }
        }

        public BaseComboBox()
        {
            // DropDownList lets the user pick only listed items, not type free text.
            base.DropDownStyle = ComboBoxStyle.DropDownList;

            collectionChangedEventHandler = CollectionChangedHandler;
        }

        protected virtual bool ItemIsExcludedFromList(TContent pItem) { return false; }

        private void CollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateAvailableItemsInList();
        }

        private void UpdateAvailableItemsInList()
        {
            // There is nothing to show until AvailableObjects has been assigned.
            if (availableObjects == null)
                return;

            // Suspend UI while updating
            this.SuspendLayout();

            UpdateItems();

            // Resume UI
            this.ResumeLayout(true);
        }

        protected override void OnDropDown(System.EventArgs pArgs)
        {
            BaseComboBox<TContent> cbItem = this;
            // Rebuilding before opening makes the list show the current objects.
            cbItem.UpdateItems();

            // Calculate the dropdown width
            if (DropDownWidthAutoAdjust)
            {
                // The width starts at the current DropDownWidth and only grows. For example, if
                // the widest item measures 120 px and 10 items exceed a MaxDropDownItems of 8, a
                // 17 px scroll bar is added, so a width of 100 becomes 137.
                int width = DropDownWidth;
                Graphics g;
                Font font;
                int vertScrollBarWidth;
                int newWidth;

                {
                    g = this.CreateGraphics();
                    font = this.Font;

                    if (Items.Count > MaxDropDownItems)
                    {
                        vertScrollBarWidth =
                            SystemInformation.VerticalScrollBarWidth;
                    }
                    else
                    {
                        vertScrollBarWidth = 0;
                    }

                    foreach (var s in Items)
                    {
                        // Entries that are neither strings nor BaseComboItem<TContent> are left
                        // out of the measurement.
                        string item = s as string;
                        if (item == null)
                        {
                            BaseComboItem<TContent> combo = s as BaseComboItem<TContent>;
                            if (combo == null)
                                continue;
                            item = combo.ToString();
                        }
                        SizeF itemSize = g.MeasureString(item, font);
                        newWidth = (int)itemSize.Width + vertScrollBarWidth;

                        if (width < newWidth)
                        {
                            width = newWidth;
                        }
                    }
                    g.Dispose();
                }
                DropDownWidth = width;
            }
            base.OnDropDown(pArgs);
        }

        protected override void OnSelectedIndexChanged(System.EventArgs pArgs)
        {
            if (ignoreSelectedIndexChangedEvent)
                return;

            base.OnSelectedIndexChanged(pArgs);
        }

        public virtual void UpdateItems()
        {
            // Set to object again, since it might have 
            // entered a zombie state, due to the change.
            var selected = SelectedObject;

            // Clear list and re-add all items
            Items.Clear();

            AddAllItems();

            // With an empty list the previous selection is not restored.
            if (Items.Count > 0)
            {
                ignoreSelectedIndexChangedEvent = true;

                SelectedObject = selected;

                ignoreSelectedIndexChangedEvent = false;
            }
        }

        protected virtual void AddAllItems()
        {
            // Check if our available objects has been initialized
            if (availableObjects == null)
                return;

            // The method returns with nothing added before AvailableObjects is set, and excluded
            // objects get no entry.
            foreach (var obj in availableObjects)
            {
                if (ItemIsExcludedFromList(obj))
                    continue;

                base.Items.Add(new BaseComboItem<TContent>(obj));
            }
        }

        protected void InsertItems(int pIndex, System.Collections.IList pList)
        {
            foreach (TContent obj in pList)
            {
                if (ItemIsExcludedFromList(obj))
                    continue;

                // pIndex advances only for inserted items, so they keep pList's order in one block
                // starting at pIndex. The foreach cast throws InvalidCastException for an element
                // that is not a TContent.
                base.Items.Insert(pIndex++, new BaseComboItem<TContent>(obj));
            }
        }

        /// <summary>
        /// True between BeginInit and EndInit; subclasses read it to ignore selection changes while
        /// the control is being set up.
        /// </summary>
        protected bool Initializing { get { return initializing; } }
        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
        }
    }
}
